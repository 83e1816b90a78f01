/*
 * Runs Program.Main on the test's thread, with a WinForms timer ticking every 100 ms inside Main's
 * message loops to stand in for the user. The timer cancels the network dialog once its trade grid
 * has rows. It then clicks button1 on the announcements once their first page shows. Finally it
 * closes Form1 once it is the only open form. The three captured values show that every step was
 * reached.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SysFrame.Tests
{
    public class ProgramTests : UiTest
    {
        [Fact]
        public void Main_ShowsTheNetworkDialog_ThenTheAnnouncementsAndForm1()
        {
            Ui.StandIn(1);
            string[] vServers = null;
            string szPage = null;
            bool bForm1 = false;
            // A System.Windows.Forms.Timer ticks only while a message loop runs on this thread, so
            // its ticks come from the loops started inside Main.
            using (Timer oTimer = new Timer())
            {
                oTimer.Interval = 100;
                oTimer.Tick += delegate
                {
                    SetNetWork dlg = Application.OpenForms.OfType<SetNetWork>().FirstOrDefault(f => f.Visible);
                    if (dlg != null && Ui.Get<DataGridView>(dlg, "dv_testspeed").Rows.Count > 0)
                    {
                        vServers = Ui.Column(Ui.Get<DataGridView>(dlg, "dv_testspeed"), "ServerName");
                        Ui.Get<Button>(dlg, "btCancel").PerformClick();
                    }
                    // The announcements come up on a thread of their own; their page is filled
                    // once the dialog is opaque.
                    EmergencyProclamationForm form = Application.OpenForms.OfType<EmergencyProclamationForm>().FirstOrDefault(f => f.Visible && f.Opacity == 1);
                    if (form != null && szPage == null)
                    {
                        szPage = Ui.Get<Label>(form, "lb_page").Text;
                        EmergencyProclamationTests.Click(form, "button1");
                    }
                    Form1 main = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
                    // Count == 1 waits until the announcement form has gone, so Form1 is closed
                    // only after the announcements were dismissed.
                    if (main != null && szPage != null && Application.OpenForms.Count == 1)
                    {
                        bForm1 = true;
                        main.Close();
                    }
                };
                oTimer.Start();
                Ui.Call(typeof(Global).Assembly.GetType("SysFrame.Program"), "Main");
            }
            Assert.Equal(new[] { "交易一线", "交易二线", "交易三线", "交易备用线" }, vServers);
            Assert.Equal("1/3", szPage);
            Assert.True(bForm1);
        }
    }
}
