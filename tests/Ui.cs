using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("SysFrame.Tests.AsyncPostLast", "SysFrame.Tests")]

namespace SysFrame.Tests
{
    /// <summary>
    /// Runs the fire-and-forget post last of all: after it, Mono's HttpWebRequest was seen to
    /// stall a later post now and then.
    /// </summary>
    public class AsyncPostLast : ITestCollectionOrderer, ITestCaseOrderer
    {
        public AsyncPostLast()
        {
        }

        public AsyncPostLast(IMessageSink sink)
        {
        }

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName.Contains("CSendHttpPostTests"));
        }

        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name.StartsWith("Async"));
        }
    }

    /// <summary>
    /// Each test ends with no form or message box open and no Proxy.ini, whether it passed or
    /// not.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        public void Dispose()
        {
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToArray())
            {
                oForm.BeginInvoke(new MethodInvoker(oForm.Close));
            }
            Ui.WaitUntil(() => Application.OpenForms.Count == 0, 5000);
            File.Delete("Proxy.ini");
        }
    }

    /// <summary>
    /// Runs forms as a user would: their message loop, their private controls, the mouse on a grid
    /// row, message boxes; loads the shipped settings and plugin configs; runs the stand-in server.
    /// </summary>
    static class Ui
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static HashSet<Form> s_closedBoxes = new HashSet<Form>();

        /// <summary>
        /// Runs this thread's message loop until the condition holds; false when the time is up.
        /// </summary>
        public static bool WaitUntil(Func<bool> cond, int iMs = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(iMs);
            while (!cond())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Runs the action on a thread of its own, as the program makes its posts, not on the
        /// test runner's thread.
        /// </summary>
        public static void OnOwnThread(Action action)
        {
            Exception error = null;
            Thread oThread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            oThread.Start();
            oThread.Join();
            if (error != null)
            {
                throw error;
            }
        }

        public static T Get<T>(object o, string szName)
        {
            return (T)o.GetType().GetField(szName, ANY).GetValue(o);
        }

        public static object Call(object o, string szName, params object[] args)
        {
            Type type = o as Type ?? o.GetType();
            return type.GetMethod(szName, ANY).Invoke(o is Type ? null : o, args);
        }

        /// <summary>
        /// A press and release of the mouse button on the server name of the row.
        /// </summary>
        public static void Press(DataGridView dgv, int iRow, MouseButtons button = MouseButtons.Left)
        {
            System.Drawing.Rectangle rect = dgv.GetCellDisplayRectangle(dgv.Columns["ServerName"].Index, iRow, false);
            MouseEventArgs e = new MouseEventArgs(button, 1, rect.X + 5, rect.Y + 5, 0);
            Call(dgv, "OnMouseDown", e);
            Call(dgv, "OnMouseUp", e);
        }

        public static void DoubleClick(DataGridView dgv, int iRow)
        {
            Call(dgv, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, iRow));
        }

        public static string[] Column(DataGridView dgv, string szColumn)
        {
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[szColumn].Value)).ToArray();
        }

        public static bool[] Checks(DataGridView dgv)
        {
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => (bool)r.Cells["select"].Value).ToArray();
        }

        /// <summary>
        /// Loads a copy of the shipped Settings.xml, with the entries given as key, value pairs
        /// (null drops one), and the shipped plugin configs, as the start does. Returns the copy.
        /// </summary>
        public static string LoadSettings(params string[] vEntries)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(Path.Combine(Dir, "Settings.xml"));
            XmlNode xSystems = xDoc.SelectSingleNode("Configuration/Systems");
            for (int i = 0; i < vEntries.Length; i += 2)
            {
                XmlElement elm = (XmlElement)xSystems.SelectSingleNode("add[@key='" + vEntries[i] + "']");
                if (vEntries[i + 1] == null)
                {
                    xSystems.RemoveChild(elm);
                }
                else
                {
                    elm.SetAttribute("value", vEntries[i + 1]);
                }
            }
            string szFile = Path.Combine(Path.GetTempPath(), "SysFrame-" + Guid.NewGuid().ToString("N") + ".xml");
            xDoc.Save(szFile);
            Global.cProperties.Load(szFile);
            Global.Plugins.LoadConfigInfo(Path.Combine(Dir, "Plugins"));
            GlobalInfo.g_oServerVersion.enumVersion = emServerProtocolVersion.error;
            GlobalInfo.g_oWebProxy = null;
            return szFile;
        }

        private static StandInServer.StandInServer s_oServer;

        /// <summary>
        /// The stand-in trade and announcement server on the ports of the shipped configs, one
        /// for the whole run, answering with this version and these announcements from now on.
        /// Nothing listens on port 17009.
        /// </summary>
        public static void StandIn(int iVersion, string szDataFile = "announcements.xml")
        {
            if (s_oServer == null)
            {
                s_oServer = new StandInServer.StandInServer();
                s_oServer.Start(new int[] { 17001, 17002, 17003, 17004, 17080 });
            }
            s_oServer.Version = iVersion;
            s_oServer.DataFile = Path.Combine(Dir, szDataFile);
        }

        /// <summary>
        /// The message boxes open now, of any thread, as "caption|text"; each is closed.
        /// </summary>
        public static List<string> CloseMessageBoxes()
        {
            List<string> listBoxes = new List<string>();
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (oForm.GetType().Name == "MessageBoxForm" && s_closedBoxes.Add(oForm))
                {
                    listBoxes.Add(oForm.Text + "|" + Get<string>(oForm, "msgbox_text"));
                    oForm.BeginInvoke(new MethodInvoker(oForm.Close));
                }
            }
            return listBoxes;
        }

        /// <summary>
        /// Runs the action while a timer of this thread closes each message box it opens;
        /// returns those boxes.
        /// </summary>
        public static List<string> WithBoxesClosed(Action action)
        {
            List<string> listBoxes = new List<string>();
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer())
            {
                oTimer.Interval = 50;
                oTimer.Tick += delegate { listBoxes.AddRange(CloseMessageBoxes()); };
                oTimer.Start();
                action();
            }
            return listBoxes;
        }

        /// <summary>
        /// Runs the action while a timer of this thread handles each form of type T that opens.
        /// </summary>
        public static void WhenShown<T>(Action<T> handle, Action action) where T : Form
        {
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer())
            {
                oTimer.Interval = 50;
                oTimer.Tick += delegate
                {
                    T oForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (oForm != null)
                    {
                        oTimer.Stop();
                        handle(oForm);
                    }
                };
                oTimer.Start();
                action();
            }
        }
    }
}
