/*
 * Drives the announcement dialog against a local URL. When there are announcements, it shows one
 * page each and the paging buttons move between them. When there are none, or no server answers,
 * it stays hidden and the failed post is logged to SysFrame.log. Controls are read with Invoke and
 * clicked with BeginInvoke, so each call runs on the thread that owns the form. The tests wait for
 * the form's m_thSendData thread to end with Join, and check the static
 * s_bShowEmergencyProclamation flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SysFrame.Tests
{
    public class EmergencyProclamationTests : UiTest
    {
        /// <summary>
        /// The second test uses port 17009 instead, where no server answers.
        /// </summary>
        private const string URL = "http://127.0.0.1:17080/announce";

        /// <summary>
        /// Invoke blocks until the form's thread has read the text, so the value reflects every
        /// click posted before it.
        /// </summary>
        private static string Text(EmergencyProclamationForm form, string szControl)
        {
            return (string)form.Invoke(new Func<string>(() => Ui.Get<Control>(form, szControl).Text));
        }

        /// <summary>
        /// A click takes the focus to the button, as the mouse does, then presses it.
        /// </summary>
        public static void Click(EmergencyProclamationForm form, string szButton)
        {
            Button oButton = Ui.Get<Button>(form, szButton);
            // BeginInvoke returns at once, and the Invoke in Text is queued behind it. That is why
            // a test can assert right after Click without waiting.
            form.BeginInvoke(new MethodInvoker(() =>
            {
                oButton.Focus();
                oButton.PerformClick();
            }));
        }

        [Fact]
        public void Announcements_ShowOnePageEach_WithPreviousNextAndClose()
        {
            Ui.LoadSettings();
            Ui.StandIn(1);
            EmergencyProclamationForm form = new EmergencyProclamationForm(URL, true);
            form.Instance();
            // Load has filled the page once the timer has made the dialog opaque.
            Assert.True(Ui.WaitUntil(() => form.Visible && form.Opacity == 1));
            // The flag is true while the dialog shows and false once it has closed, as the end of
            // this test checks.
            Assert.True(EmergencyProclamationForm.s_bShowEmergencyProclamation);
            Assert.Equal("1/3", Text(form, "lb_page"));
            Assert.Equal("系统升级通知", Text(form, "lb_text_title"));
            Assert.Equal("系统管理员", Text(form, "lb_Text_operator"));
            Assert.Equal("2026-12-13 09:00:00", Text(form, "lb_starttime"));
            Assert.Equal("2026-12-14 09:00:00", Text(form, "lb_endtime"));
            Assert.StartsWith("本系统将于今晚22:00", Text(form, "rtb_content"));

            // 下一页 goes on to the last page and no further; 上一页 goes back.
            Click(form, "bt_pagenext");
            Click(form, "bt_pagenext");
            Assert.Equal("3/3", Text(form, "lb_page"));
            Assert.Equal("风险提示", Text(form, "lb_text_title"));
            Click(form, "bt_pagenext");
            Assert.Equal("3/3", Text(form, "lb_page"));
            Click(form, "bt_pageprevious");
            Assert.Equal("2/3", Text(form, "lb_page"));
            Assert.Equal("出入金时间调整", Text(form, "lb_text_title"));

            // button1 closes the dialog. The flag is checked only after m_thSendData has ended,
            // which must happen within 10 seconds.
            Click(form, "button1");
            Assert.True(Ui.Get<Thread>(form, "m_thSendData").Join(10000));
            Assert.False(EmergencyProclamationForm.s_bShowEmergencyProclamation);
        }

        [Fact]
        public void NoAnnouncements_OrTheServerDown_ShowNothing_AndTheFailedPostIsLogged()
        {
            Ui.LoadSettings();
            // The file holds an empty announcements element and is handed to StandIn as its second
            // argument; with no pages, the dialog must never become visible.
            string szNone = Path.Combine(Path.GetTempPath(), "SysFrame-none.xml");
            File.WriteAllText(szNone, "<announcements />");
            Ui.StandIn(1, szNone);
            EmergencyProclamationForm form = new EmergencyProclamationForm(URL, true);
            form.Instance();
            Assert.True(Ui.Get<Thread>(form, "m_thSendData").Join(10000));
            Assert.False(form.Visible);

            // Only the log text written after this point is searched, so an ERROR from an earlier
            // test can't satisfy the check; a missing log counts as length 0.
            long lLog = File.Exists("SysFrame.log") ? new FileInfo("SysFrame.log").Length : 0;
            form = new EmergencyProclamationForm("http://127.0.0.1:17009/announce", true);
            form.Instance();
            Assert.True(Ui.Get<Thread>(form, "m_thSendData").Join(10000));
            Assert.False(form.Visible);
            Assert.Contains("ERROR", File.ReadAllText("SysFrame.log").Substring((int)lLog));
        }
    }
}
