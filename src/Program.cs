/*
 * Starts the program: loads Settings.xml and the Plugins configs from the program folder, builds
 * the web proxy from Proxy.ini, shows the network dialog and the emergency announcement, then runs
 * Form1 as the main window.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SysFrame
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            // 加载配置文件和插件配置
            Global.cProperties.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"));
            Global.Plugins.LoadConfigInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"));
            GlobalInfo.g_oWebProxy = GlobalInfo.GetWebProxy();
            new SetNetWork().ShowDialog();
            new EmergencyProclamationForm((string)Global.Plugins.ConfigurationInfo.getSection("Systems")["EmergencyProclamationUrl"], true).Instance();
            Application.Run(new Form1());
        }
    }
}
