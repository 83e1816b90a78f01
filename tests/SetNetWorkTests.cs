/*
 * Drives the network settings dialog. Opening it fills the trade grid from the settings. 测速 times
 * each server and shows 失败 for dead ones. A press on a trade server runs the protocol version
 * check, which fills or empties the money, message and report tabs. Apply and OK write the choices
 * to the settings file, Cancel writes nothing, and the proxy dialog writes or deletes Proxy.ini.
 * Most tests load settings and start the local servers through Ui first, open the dialog with
 * Open, and wait with WaitUntil wherever the dialog works in the background. Results are read by
 * column name, so the grids' column names are part of what these tests fix.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ToolsLibrary;
using Xunit;

namespace SysFrame.Tests
{
    public class SetNetWorkTests : UiTest
    {
        /// <summary>
        /// Showing the dialog must raise no message box. The trade grid may fill after Show
        /// returns, so Open waits for at least one row before handing the dialog over.
        /// </summary>
        private static SetNetWork Open()
        {
            SetNetWork dlg = new SetNetWork();
            Assert.Empty(Ui.WithBoxesClosed(dlg.Show));
            Assert.True(Ui.WaitUntil(() => Grid(dlg, "dv_testspeed").Rows.Count > 0));
            return dlg;
        }

        /// <summary>
        /// Grids are looked up by control name, the same names the assertions use.
        /// </summary>
        private static DataGridView Grid(SetNetWork dlg, string szName)
        {
            return Ui.Get<DataGridView>(dlg, szName);
        }

        private static void ShowTab(SetNetWork dlg, string szPage)
        {
            // DoEvents handles whatever the tab change queued, before the test goes on to the
            // controls of the new tab.
            TabControl tc = Ui.Get<TabControl>(dlg, "tbTestSpeed");
            tc.SelectedTab = tc.TabPages[szPage];
            Application.DoEvents();
        }

        /// <summary>
        /// A press on a trade server, and the version check it starts.
        /// </summary>
        private static void PressTrade(SetNetWork dlg, int iRow)
        {
            Ui.Press(Grid(dlg, "dv_testspeed"), iRow);
            // The tab control is disabled while the check runs and enabled again when it ends,
            // whether or not the server answered, as the dead-server test shows.
            Assert.True(Ui.WaitUntil(() => Ui.Get<TabControl>(dlg, "tbTestSpeed").Enabled));
        }

        /// <summary>
        /// 测速 on the tab shown, until the spinner stops.
        /// </summary>
        private static string[] SpeedTest(SetNetWork dlg, string szGrid, string szSpinner)
        {
            DataGridView dgv = Grid(dlg, szGrid);
            Ui.Get<Button>(dlg, "bttest").PerformClick();
            // The test is finished only when the tab's spinner has stopped and no cell still reads
            // 测试中...; both must hold.
            Assert.True(Ui.WaitUntil(() => !Ui.Get<LoadingCircle>(dlg, szSpinner).Active && !Ui.Column(dgv, "NetSpeed").Contains("测试中...")));
            return Ui.Column(dgv, "NetSpeed");
        }

        [Fact]
        public void Open_ShowsCaptionsTradeServersStoredServerAndRunMode()
        {
            // LoadSettings takes key and value pairs. Here the stored trade server is 2 and
            // RunMode is 1, which the grid and the combo box must show.
            Ui.LoadSettings("CurTelComServerNo_DefaultEnvironment", "2", "RunMode", "1");
            using (SetNetWork dlg = Open())
            {
                DataGridView dgv = Grid(dlg, "dv_testspeed");
                Assert.Equal("网络设置", dlg.Text);
                Assert.Equal("代理服务器设置", Ui.Get<Button>(dlg, "btSetProxy").Text);
                Assert.Equal("交易", Ui.Get<TabControl>(dlg, "tbTestSpeed").TabPages[0].Text);
                // Setup.ico, a blank placeholder, not the default icon.
                Assert.Equal(0, dlg.Icon.ToBitmap().GetPixel(8, 8).A);
                Assert.Equal(new[] { "交易一线", "交易二线", "交易三线", "交易备用线" }, Ui.Column(dgv, "ServerName"));
                // Only row 2 is checked, matching CurTelComServerNo_DefaultEnvironment = 2, and
                // that same row is the selected one.
                Assert.Equal(new[] { false, false, true, false }, Ui.Checks(dgv));
                Assert.True(dgv.Rows[2].Selected);
                Assert.Equal(1, Ui.Get<ComboBox>(dlg, "cbRunMode").SelectedIndex);
                // The protocol version is not known yet: the other tabs stay empty.
                Assert.Equal(0, Grid(dlg, "dv_testspeedmoney").Rows.Count);
                Assert.Equal(0, Grid(dlg, "dv_testspeedmessage").Rows.Count);
                Assert.Equal(0, Grid(dlg, "dv_testspeedreport").Rows.Count);
            }
        }

        [Fact]
        public void SpeedTest_TimesListeningServers_FailsDeadOnes_CompatibilityModeProbesPortOnly()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                // Rows 0 and 1 answer with a time in ms; row 0's rating text is 很快.
                string[] vSpeed = SpeedTest(dlg, "dv_testspeed", "lc_loadtrade");
                Assert.Matches(@"^\d+ms$", vSpeed[0]);
                Assert.Matches(@"^\d+ms$", vSpeed[1]);
                Assert.Equal("很快", Ui.Column(Grid(dlg, "dv_testspeed"), "SpeedInfo")[0]);
                // 交易三线 listens on Port but not on SafePort; 交易备用线 on neither.
                Assert.Equal(new[] { "失败", "失败" }, vSpeed.Skip(2));

                // RunMode 1 probes Port only, so 交易三线 now answers, while 交易备用线 still fails.
                Ui.Get<ComboBox>(dlg, "cbRunMode").SelectedIndex = 1;
                vSpeed = SpeedTest(dlg, "dv_testspeed", "lc_loadtrade");
                Assert.Matches(@"^\d+ms$", vSpeed[2]);
                Assert.Equal("失败", vSpeed[3]);

                // A connect of a second or more counts in full. The backlog of this listener on
                // 17008 holds one connection, which is queued, so the first probe waits until its
                // connect is sent again a second later; by then the backlog is emptied.
                TcpListener oSlow = new TcpListener(IPAddress.Loopback, 17008);
                oSlow.Start(0);
                try
                {
                    // This client fills the one-place backlog, so the next connect to 17008 gets
                    // no answer at first.
                    TcpClient oQueued = new TcpClient("127.0.0.1", 17008);
                    new Thread(() =>
                    {
                        // The listener starts accepting only after 800 ms, by which time the first
                        // probe has been kept waiting. The loop ends through the exception that
                        // Stop causes, which is swallowed.
                        Thread.Sleep(800);
                        try
                        {
                            while (true)
                            {
                                oSlow.AcceptTcpClient().Close();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }) { IsBackground = true }.Start();
                    SpeedTest(dlg, "dv_testspeed", "lc_loadtrade");
                    // Closed once the speed test is done; by then the accept loop has taken it off
                    // the backlog.
                    oQueued.Close();
                }
                finally
                {
                    oSlow.Stop();
                }
                // 3 rounds, the first over 1000 ms.
                Assert.InRange(int.Parse(Ui.Column(Grid(dlg, "dv_testspeed"), "time")[3]), 333, 3000);
                // With that averaged time, this row's rating reads 慢.
                Assert.Equal("慢", Ui.Column(Grid(dlg, "dv_testspeed"), "SpeedInfo")[3]);
            }
        }

        [Fact]
        public void SpeedTest_OnTheTabsFilledByTheVersionCheck()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                // The other tabs stay empty until a version check has run, so a press on trade
                // server 0 fills them first.
                PressTrade(dlg, 0);
                // Each entry names a tab page, its grid and its spinner. In every tab, rows 0 and
                // 1 answer and row 2 fails.
                foreach (string[] vTab in new[] {
                    new[] { "tp_moneysetup", "dv_testspeedmoney", "lc_loadmoney" },
                    new[] { "tp_messagesetup", "dv_testspeedmessage", "lc_loadmessage" },
                    new[] { "tp_reportsetup", "dv_testspeedreport", "lc_loadreport" } })
                {
                    ShowTab(dlg, vTab[0]);
                    string[] vSpeed = SpeedTest(dlg, vTab[1], vTab[2]);
                    Assert.Matches(@"^\d+ms$", vSpeed[0]);
                    Assert.Matches(@"^\d+ms$", vSpeed[1]);
                    Assert.Equal("失败", vSpeed[2]);
                    Assert.Equal("响应", Grid(dlg, vTab[1]).Columns["NetSpeed"].HeaderText);
                    // ID is kept as a column but not shown.
                    Assert.False(Grid(dlg, vTab[1]).Columns["ID"].Visible);
                }
            }
        }

        [Fact]
        public void SortByResponse_OrdersByMeasuredTime_AndKeepsTheCheckedRowHighlighted()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                DataGridView dgv = Grid(dlg, "dv_testspeed");
                SpeedTest(dlg, "dv_testspeed", "lc_loadtrade");
                // The sort goes by the numeric time column, not by the NetSpeed text.
                dgv.Sort(dgv.Columns["NetSpeed"], System.ComponentModel.ListSortDirection.Ascending);
                int[] vTime = Ui.Column(dgv, "time").Select(int.Parse).ToArray();
                // By text "0ms" would come before "失败"; by time the failures (-1) come first.
                Assert.Equal(vTime.OrderBy(t => t), vTime);
                Assert.Equal("失败", Ui.Column(dgv, "NetSpeed")[0]);
                // Sorting moves rows, yet the one checked row is still the one highlighted.
                Assert.True(dgv.Rows.Cast<DataGridViewRow>().Single(r => (bool)r.Cells["select"].Value).Selected);

                // An ascending sort on SpeedInfo orders the times from highest to lowest, so the
                // failures (-1) come last.
                dgv.Sort(dgv.Columns["SpeedInfo"], System.ComponentModel.ListSortDirection.Ascending);
                vTime = Ui.Column(dgv, "time").Select(int.Parse).ToArray();
                Assert.Equal(vTime.OrderByDescending(t => t), vTime);
            }
        }

        [Fact]
        public void PressOnTradeServer_LoadsTheOtherTabsForItsProtocolVersion()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                // Pressing row 1 checks it alone. Its server answers version1, which loads the
                // first set of money, message and report servers.
                PressTrade(dlg, 1);
                Assert.Equal(new[] { false, true, false, false }, Ui.Checks(Grid(dlg, "dv_testspeed")));
                Assert.Equal(emServerProtocolVersion.version1, GlobalInfo.g_oServerVersion.enumVersion);
                Assert.Equal(new[] { "出入金一线", "出入金二线", "出入金备用线" }, Ui.Column(Grid(dlg, "dv_testspeedmoney"), "ServerName"));
                Assert.Equal(new[] { "公告一线", "公告二线", "公告备用线" }, Ui.Column(Grid(dlg, "dv_testspeedmessage"), "ServerName"));
                Assert.Equal(new[] { "报表一线", "报表二线", "报表备用线" }, Ui.Column(Grid(dlg, "dv_testspeedreport"), "ServerName"));

                // After StandIn(2), the check answers version2, and a press on row 0 reloads all
                // three tabs with the servers listed for that version.
                Ui.StandIn(2);
                PressTrade(dlg, 0);
                Assert.Equal(new[] { "出入金新一线", "出入金新二线", "出入金新备用线" }, Ui.Column(Grid(dlg, "dv_testspeedmoney"), "ServerName"));
                Assert.Equal(new[] { "公告新一线", "公告新二线", "公告新备用线" }, Ui.Column(Grid(dlg, "dv_testspeedmessage"), "ServerName"));
                Assert.Equal(new[] { "报表新一线", "报表新二线", "报表新备用线" }, Ui.Column(Grid(dlg, "dv_testspeedreport"), "ServerName"));
            }
        }

        [Fact]
        public void PressOnDeadTradeServer_ShowsTheReason_EmptiesTheTabs_AndEnablesTheControls()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                // A first, successful check fills the tabs, so that the emptying below can be
                // seen.
                PressTrade(dlg, 1);
                // Row 3 has no server listening, so the check fails with a box whose caption is 错误
                // and whose text carries the reason.
                Ui.Press(Grid(dlg, "dv_testspeed"), 3);
                string szBox = null;
                Assert.True(Ui.WaitUntil(() => (szBox = Ui.CloseMessageBoxes().FirstOrDefault()) != null));
                Assert.StartsWith("错误|", szBox);
                Assert.True(szBox.Length > 3);
                Assert.True(Ui.WaitUntil(() => Ui.Get<TabControl>(dlg, "tbTestSpeed").Enabled));
                // GetProtocolVersion leaves the version unchanged when it fails, so error here,
                // after version1, is set by the dialog.
                Assert.Equal(emServerProtocolVersion.error, GlobalInfo.g_oServerVersion.enumVersion);
                Assert.Equal(0, Grid(dlg, "dv_testspeedmoney").Rows.Count);
                Assert.Equal(0, Grid(dlg, "dv_testspeedmessage").Rows.Count);
                Assert.Equal(0, Grid(dlg, "dv_testspeedreport").Rows.Count);
                // The buttons, the run mode and the proxy button are enabled again and the trade
                // spinner is hidden, as after a check that succeeds.
                Assert.True(Ui.Get<Button>(dlg, "bttest").Enabled && Ui.Get<ComboBox>(dlg, "cbRunMode").Enabled && Ui.Get<Button>(dlg, "btSetProxy").Enabled);
                Assert.False(Ui.Get<LoadingCircle>(dlg, "lc_loadtrade").Visible);
            }
        }

        [Fact]
        public void ClickOrDoubleClick_ChecksTheServerAlone_AndTheTabShownHighlightsIt()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                PressTrade(dlg, 0);
                ShowTab(dlg, "tp_messagesetup");
                DataGridView dgv = Grid(dlg, "dv_testspeedmessage");
                // A left press checks row 2 and unchecks every other row of that grid; a double
                // click does the same for row 1.
                Ui.Press(dgv, 2);
                Assert.Equal(new[] { false, false, true }, Ui.Checks(dgv));
                Ui.DoubleClick(dgv, 1);
                Assert.Equal(new[] { false, true, false }, Ui.Checks(dgv));
                // Only the left button chooses.
                Ui.Press(dgv, 0, MouseButtons.Right);
                Assert.Equal(new[] { false, true, false }, Ui.Checks(dgv));

                // Switching away and back highlights the checked row 1 as the only selected row of
                // the tab shown.
                ShowTab(dlg, "tp_tradesetup");
                ShowTab(dlg, "tp_messagesetup");
                Assert.Equal(new[] { 1 }, dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            }
        }

        [Fact]
        public void Apply_WritesTheChoices_WhichTheNextOpeningAndTheNextRunShow()
        {
            // LoadSettings returns the settings file's path, read back below. Both keys are given
            // null values so that only Apply can supply them.
            string szFile = Ui.LoadSettings("CurTelComServerNo_DefaultEnvironment", null, "CurTelComServerNoMessage_DefaultEnvironment", null);
            Ui.StandIn(1);
            using (SetNetWork dlg = Open())
            {
                PressTrade(dlg, 1);
                ShowTab(dlg, "tp_messagesetup");
                Ui.Press(Grid(dlg, "dv_testspeedmessage"), 2);
                Ui.Get<ComboBox>(dlg, "cbRunMode").SelectedIndex = 1;
                Ui.Get<Button>(dlg, "btApply").PerformClick();
                // isApply is true after Apply. The dialog is then disposed, and the choices are
                // read back from the file on disk.
                Assert.True(dlg.isApply);
            }
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(szFile);
            // Each choice is an add element whose key attribute names it and whose value attribute
            // holds it.
            Func<string, string> value = szKey => ((XmlElement)xDoc.SelectSingleNode("//add[@key='" + szKey + "']")).GetAttribute("value");
            Assert.Equal("1", value("CurTelComServerNo_DefaultEnvironment"));
            Assert.Equal("2", value("CurTelComServerNoMessage_DefaultEnvironment"));
            Assert.Equal("1", value("RunMode"));

            // The next run loads the file anew.
            Global.cProperties.Load(szFile);
            // With the version reset to error, the message tab fills only after a new check, which
            // PressTrade(dlg, 1) makes.
            GlobalInfo.g_oServerVersion.enumVersion = emServerProtocolVersion.error;
            using (SetNetWork dlg = Open())
            {
                Assert.Equal(new[] { false, true, false, false }, Ui.Checks(Grid(dlg, "dv_testspeed")));
                Assert.Equal(1, Ui.Get<ComboBox>(dlg, "cbRunMode").SelectedIndex);
                PressTrade(dlg, 1);
                // The message server chosen before, row 2, is checked again once the tab reloads.
                Assert.Equal(new[] { false, false, true }, Ui.Checks(Grid(dlg, "dv_testspeedmessage")));
            }
        }

        [Fact]
        public void Ok_SavesAndCloses_Cancel_ClosesWithoutSaving()
        {
            string szFile = Ui.LoadSettings();
            Ui.StandIn(1);
            SetNetWork dlg = Open();
            PressTrade(dlg, 1);
            // Cancel hides the dialog with DialogResult.Cancel and leaves the stored trade server
            // at 0, even though row 1 was pressed.
            Ui.Get<Button>(dlg, "btCancel").PerformClick();
            Assert.Equal(DialogResult.Cancel, dlg.DialogResult);
            Assert.False(dlg.Visible);
            Assert.Contains("<add key=\"CurTelComServerNo_DefaultEnvironment\" value=\"0\" />", File.ReadAllText(szFile));

            dlg = Open();
            PressTrade(dlg, 1);
            // OK hides the dialog with DialogResult.OK and writes row 1 as the stored trade
            // server.
            Ui.Get<Button>(dlg, "BtOK").PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.False(dlg.Visible);
            Assert.Contains("<add key=\"CurTelComServerNo_DefaultEnvironment\" value=\"1\" />", File.ReadAllText(szFile));
            // The check on row 1 had set a version, yet after OK the version reads error.
            Assert.Equal(emServerProtocolVersion.error, GlobalInfo.g_oServerVersion.enumVersion);
        }

        [Fact]
        public void ProxyButton_AChangeRebuildsTheProxyAndRechecksTheVersion_CancelChangesNothing()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            StringWriter oRequests = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(oRequests));
            using (SetNetWork dlg = Open())
            {
                ShowTab(dlg, "tp_moneysetup");
                // WhenShown fills in the proxy dialog once it appears; the second delegate clicks
                // btSetProxy, which opens it.
                Ui.WhenShown<SetProxyServer>(sps =>
                {
                    Ui.Get<CheckBox>(sps, "cbUseProxy").Checked = true;
                    Ui.Get<TextBox>(sps, "tb_address").Text = "127.0.0.1";
                    Ui.Get<TextBox>(sps, "tb_port").Text = "17080";
                    Ui.Get<TextBox>(sps, "tb_user").Text = "user";
                    Ui.Get<TextBox>(sps, "tb_password").Text = "secret";
                    Ui.Get<Button>(sps, "BtOK").PerformClick();
                }, () => Ui.Get<Button>(dlg, "btSetProxy").PerformClick());
                Assert.True(dlg.isUpdate);
                WebProxy oProxy = (WebProxy)GlobalInfo.g_oWebProxy;
                Assert.Equal(new Uri("http://127.0.0.1:17080/"), oProxy.Address);
                Assert.Equal("user", ((NetworkCredential)oProxy.Credentials).UserName);
                // The version check runs again, on the checked trade server.
                Assert.Equal(0, Ui.Get<TabControl>(dlg, "tbTestSpeed").SelectedIndex);
                Assert.True(Ui.WaitUntil(() => Ui.Get<TabControl>(dlg, "tbTestSpeed").Enabled));
                Assert.Equal(emServerProtocolVersion.version1, GlobalInfo.g_oServerVersion.enumVersion);

                // The next post goes to the proxy, which the stand-in server is.
                string szReply, szError;
                bool bSent = false;
                // The host name need not resolve: the request reaches the proxy, whose request
                // line carries the full URL.
                Ui.OnOwnThread(() => bSent = CSendHttpPost.GetInstance().SendHttpWebPost("http://announce.sysframe.test/announce", "via proxy", out szReply, out szError));
                Assert.True(bSent);
                Assert.Contains("POST http://announce.sysframe.test/announce via proxy", oRequests.ToString());

                // Cleared by hand so that the Cancel below can be seen to leave it false.
                dlg.isUpdate = false;
                string szIni = File.ReadAllText("Proxy.ini");
                Ui.WhenShown<SetProxyServer>(sps =>
                {
                    Ui.Get<TextBox>(sps, "tb_port").Text = "1";
                    Ui.Get<Button>(sps, "btCancel").PerformClick();
                }, () => Ui.Get<Button>(dlg, "btSetProxy").PerformClick());
                // Cancel leaves Proxy.ini exactly as it was, even though a different port was
                // typed.
                Assert.Equal(szIni, File.ReadAllText("Proxy.ini"));
                Assert.False(dlg.isUpdate);
                Assert.True(Ui.Get<TabControl>(dlg, "tbTestSpeed").Enabled);

                // Turning the proxy off deletes Proxy.ini, and GetWebProxy returns null. This
                // still counts as a change, so the version check runs again and the tabs are
                // re-enabled.
                Ui.WhenShown<SetProxyServer>(sps =>
                {
                    Ui.Get<CheckBox>(sps, "cbUseProxy").Checked = false;
                    Ui.Get<Button>(sps, "BtOK").PerformClick();
                }, () => Ui.Get<Button>(dlg, "btSetProxy").PerformClick());
                Assert.False(File.Exists("Proxy.ini"));
                Assert.Null(GlobalInfo.GetWebProxy());
                Assert.True(dlg.isUpdate);
                Assert.True(Ui.WaitUntil(() => Ui.Get<TabControl>(dlg, "tbTestSpeed").Enabled));
            }
        }

        [Fact]
        public void ProxyDialog_PortThatIsNoNumber_ShowsTheErrorAndWritesNothing()
        {
            using (SetProxyServer sps = new SetProxyServer())
            {
                sps.Show();
                Ui.Get<CheckBox>(sps, "cbUseProxy").Checked = true;
                Ui.Get<TextBox>(sps, "tb_address").Text = "127.0.0.1";
                // abc is no port number, so OK shows a single 系统错误 box, writes no Proxy.ini and
                // keeps the dialog open.
                Ui.Get<TextBox>(sps, "tb_port").Text = "abc";
                var listBoxes = Ui.WithBoxesClosed(() => Ui.Get<Button>(sps, "BtOK").PerformClick());
                Assert.Single(listBoxes);
                Assert.StartsWith("系统错误|", listBoxes[0]);
                Assert.False(File.Exists("Proxy.ini"));
                Assert.True(sps.Visible);
            }
        }
    }
}
