using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SysFrame.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Main_ShowsTheNetworkDialog_ThenTheAnnouncementsAndForm1()
        {
            StandInServer.StandInServer oServer = Ui.StartStandIn(1);
            string[] vServers = null;
            string szPage = null;
            bool bForm1 = false;
            try
            {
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
                        EmergencyProclamationForm form = Application.OpenForms.OfType<EmergencyProclamationForm>().FirstOrDefault(f => f.Visible);
                        if (form != null)
                        {
                            szPage = (string)form.Invoke(new System.Func<string>(() => Ui.Get<Label>(form, "lb_page").Text));
                            form.BeginInvoke(new MethodInvoker(form.Close));
                        }
                        Form1 main = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
                        if (main != null && szPage != null)
                        {
                            bForm1 = true;
                            main.Close();
                        }
                    };
                    oTimer.Start();
                    Ui.Call(typeof(Global).Assembly.GetType("SysFrame.Program"), "Main");
                }
            }
            finally
            {
                oServer.Stop();
            }
            Assert.Equal(new[] { "交易一线", "交易二线", "交易三线", "交易备用线" }, vServers);
            Assert.Equal("1/3", szPage);
            Assert.True(bForm1);
        }
    }
}
