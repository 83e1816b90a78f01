using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using HttpTrade.Zenvovel.MEBS.Lib;
using PluginInterface;
using ToolsLibrary;

namespace SysFrame
{
    /// <summary>
    /// 服务器列表
    /// </summary>
    public partial class SetNetWork : Form
    {
        /// <summary>
        /// 用户连接服务器的编号
        /// </summary>
        private int m_iLinkMessage;
        /// <summary>
        /// Saved server positions for the money and report tabs. LoadDataGridOther and
        /// LoadDataGridReport fill them the same way m_iLinkMessage is filled, from the
        /// configuration, and clamp them to 0 when they fall outside the server list.
        /// </summary>
        private int m_iLinkMoney;
        private int m_iLinkReport;

        /// <summary>
        /// Backing table of the message grid. LoadDataGridMessage rebuilds its columns and rows
        /// each time it runs, and InvokeTestSpeedMessage writes each worker's result into the row
        /// whose ID column matches.
        /// </summary>
        private DataTable m_dtTestSpeedMessage = new DataTable();
        /// <summary>
        /// One event per message server queued in the current test run. testSpeedMessage_Click
        /// clears and refills it, and LoadingMessage waits on each entry in list order.
        /// </summary>
        private ArrayList m_ltSemaphoresMessage = new ArrayList();
        /// <summary>
        /// Speed bands for the message tab, parsed from the SpeedRange setting.
        /// InvokeTestSpeedMessage searches them front to back for the first band whose Range is not
        /// below the measured time.
        /// </summary>
        private ArrayList m_ltSpeedRangeListMessage = new ArrayList();
        bool isActiveMessage = true;
        /// <summary>
        /// One band of the SpeedRange setting, parsed from an 'Info:Range' pair: Info is the label
        /// shown in the SpeedInfo column and Range the upper bound in milliseconds for that label.
        /// </summary>
        private class SpeedRange
        {
            public string Info;
            public int Range;
        }
        /// <summary>
        /// Message servers keyed by position in the XML list, 0 for the first child node.
        /// testSpeedMessage_Click passes the key as the ID of the row that the result updates.
        /// </summary>
        private Dictionary<int, ServerInfo> m_drIpAddressListMessage = new Dictionary<int, ServerInfo>();
        private object speedMessageLock = new object();
        /// <summary>
        /// Taken by InvokeTestSpeedMessage around each update of the message table.
        /// </summary>
        private object lockreturnMessage = new object();

      
        /// <summary>
        /// Money tab counterparts of the message fields above: table, events per run, speed bands
        /// and servers, filled from the BankInterface plugin XML by LoadIPListMoney or
        /// LoadIPListMoney_1_0.
        /// </summary>
        private DataTable m_dtTestSpeedMoney = new DataTable();
        private ArrayList m_ltSemaphoresMoney = new ArrayList();
        private ArrayList m_ltSpeedRangeListMoney = new ArrayList();
        bool isActiveMoney = true;
       
        private Dictionary<int, ServerInfo> m_drIpAddressListMoney = new Dictionary<int, ServerInfo>();
        private object speedOtherLock = new object();
        /// <summary>
        /// Taken by InvokeTestSpeedOther around each update of the money table.
        /// </summary>
        private object lockreturnOther = new object();

        /// <summary>
        /// Report tab counterparts of the message fields: table, events per run, speed bands and
        /// servers, filled from the Report plugin XML by LoadIPListReport or LoadIPListReport_1_0.
        /// </summary>
        private DataTable m_dtTestSpeedReport = new DataTable();
        private ArrayList m_ltSemaphoresReport = new ArrayList();
        private ArrayList m_ltSpeedRangeListReport = new ArrayList();
        bool isActiveReport = true;
        private Dictionary<int, ServerInfo> m_drIpAddressListReport = new Dictionary<int, ServerInfo>();
        private object speedReportLock = new object();
        /// <summary>
        /// Taken by InvokeTestSpeedReport around each update of the report table.
        /// </summary>
        private object lockreturnReport = new object();
        /// <summary>
        /// 交易表数据
        /// </summary>
        private DataTable m_dtTestSpeed = new DataTable();
        /// <summary>
        /// 线程堵塞信号量
        /// </summary>
        private ArrayList m_ltSemaphores = new ArrayList();
        /// <summary>
        /// Number of probe rounds every tab's worker runs per server. LoadIPList sets it from
        /// TestNetSpeedRetryCount, or 1 when that key is absent. With 0 or a negative value the
        /// probe loops never run and every server is reported as failed.
        /// </summary>
        private int m_iTestSpeedcount = 1;
        /// <summary>
        /// One server entry from a plugin XML list. Port is probed in every run mode, SafePort only
        /// in normal mode. Both start at -1; loaders that do not read SafePort leave it there, and
        /// workMessage and workReport then skip the SafePort probe because they test SafePort &gt;
        /// 0.
        /// </summary>
        private class ServerInfo
        {
            public string serverName = string.Empty;
            public string serveraddress = string.Empty;
            public int Port = -1;
            public int SafePort = -1;
        }
        /// <summary>
        /// 速度范围
        /// </summary>
        private ArrayList m_aSpeedRangeList = new ArrayList();
        bool isActive = true;
        /// <summary>
        /// Replaced in SetNetWork_Load by a new event created signaled and handed to LoadDataGrid;
        /// because it starts signaled, the WaitOne in Load returns without waiting for the grid.
        /// </summary>
        private AutoResetEvent m_oSemaphores = new AutoResetEvent(true);
        /// <summary>
        /// 用户连接服务器的编号
        /// </summary>
        private int m_iLink;
        /// <summary>
        /// 服务器地址列表 字典:数组编号，服务器信息
        /// </summary>
        private Dictionary<int, ServerInfo> m_drIpAddressList = new Dictionary<int, ServerInfo>();
        /// <summary>
        /// Returned by EnvironmentKey. The loaders and saveXml resolve their own local key from
        /// CurEnvironmentKey instead of reading this field.
        /// </summary>
        private String m_szEnvironmentKey = "DefaultEnvironment";
        #region 私有变量
        private object speedLock = new object();
        /// <summary>
        /// Held by work while it posts a result through TestSpeedFun, so trade workers post their
        /// results one at a time.
        /// </summary>
        private object lockreturn = new object();
        #endregion
        #region 公有变量
        /// <summary>
        /// isUpdate is raised after the proxy settings change and by the server type radio
        /// handlers; isApply is raised once Apply has run saveXml.
        /// </summary>
        public bool isUpdate;
        public bool isApply;

        /// <summary>
        /// Written by dv_testspeed_CellMouseDown with the clicked row's position in the grid, which
        /// after a sort is not the same as its ID.
        /// </summary>
        private int m_iSelect;//用于记录用户选择的go服务器
        /// <summary>
        /// Direction for the next sort by time. One field serves all four Sorted handlers, so the
        /// toggle alternates across grids rather than per grid.
        /// </summary>
        private SortOrder timeSortorder = SortOrder.Ascending;

      
        /// <summary>
        /// 链路编号
        /// </summary>
        public int Link
        {
            get
            {
                return m_iLink;
            }
            // m_iLink is overwritten from the configuration when InvokeLoadDataGrid runs during
            // Load, so a value set here before that does not survive.
            set
            {
                m_iLink = value;
            }
        }
        /// <summary>
        /// 环境编号
        /// </summary>
        public string EnvironmentKey
        {
            get
            {
                return m_szEnvironmentKey;
            }
        }
        /// <summary>
        /// 服务协议版本信息
        /// </summary>
        private ServerProtocolVersion m_oServerProtocolVersion = new ServerProtocolVersion();
        #endregion

        /// <summary>
        /// 响应服务属性定义 包括:0普通连接;1专线连接
        /// </summary>
        private int m_iServerType;

        /// <summary>
        /// Delegates for moving pool-thread work onto the UI thread through Control.BeginInvoke:
        /// binding the trade grid, turning a spinner on or off, and showing one server's result.
        /// </summary>
        private delegate void CallbackLoadDataGrid();
        private delegate void CallbackLoading(bool obj);
        private delegate void CallbackTestSpeed(returnParameter obj);

        /// <summary>
        /// 加载交易IP列表
        /// </summary>
        /// <returns>是否加载成功</returns>
        private void LoadIPList()
        {
            // Any failure here, a missing key, a bad number or a missing XML node, lands in the
            // catch, which shows a warning and closes the form with DialogResult.OK.
            try
            {
                // The Systems section is the flat key/value store that saveXml writes back to;
                // every key read below without a null check must be present, since ToString on a
                // missing entry throws.
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";
                // TestNetSpeedRetryCount sets how many rounds each worker runs; a non-numeric
                // value throws and ends the load through the catch.
                if (hashSection.ContainsKey("TestNetSpeedRetryCount"))
                {
                    m_iTestSpeedcount = int.Parse(hashSection["TestNetSpeedRetryCount"].ToString());
                }
                else
                {
                    m_iTestSpeedcount = 1;
                }
                // CurEnvironmentKey selects the XML branch, but it is kept only if it appears in
                // the Envrionment list checked below.
                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // SpeedRange is required. For example 'fast:50|slow:500' yields two bands, fast up
                // to 50 ms and slow up to 500 ms.
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                // Empty pieces from doubled or trailing '|' are dropped; a piece without ':'
                // throws in the Split index below and ends the load.
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    // Bands are appended in setting order and the list is not cleared first;
                    // InvokeTestSpeed stops at the first match, so that order decides the label.
                    m_aSpeedRangeList.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                // Each entry is 'label:key', for example 'Test:Env2'; only the piece after the
                // first ':' is compared with the current key.
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                // An unlisted key falls back to DefaultEnvironment: with only Env1 and Env2
                // listed, a current key of Env9 reads the DefaultEnvironment branch.
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                // Without the plugin table, xDoc stays null and the SelectSingleNode call below
                // throws into the catch.
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["Trade"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                // The path is Root/<environment>/ConfigInfo; m_iServerType then picks
                // AllTelecomServer for 0 and AllNetcomServer for any other value.
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo", szEnvironmentKey));
                if (m_iServerType == 0)
                {
                    xNode = envNode.SelectSingleNode("AllTelecomServer");
                }
                else
                {
                    xNode = envNode.SelectSingleNode("AllNetcomServer");
                }
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                // Rebuilt from scratch with keys 0..n-1 in XML child order; InvokeLoadDataGrid
                // walks the same entries to number the grid rows.
                m_drIpAddressList.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    // Every child must carry ServerName, IPAddress, Port and SafePort; a missing
                    // element gives a null node and a NullReferenceException, a non-numeric port a
                    // FormatException, both caught below.
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    info1.SafePort = int.Parse(xn.SelectSingleNode("SafePort").InnerText);
                    m_drIpAddressList[iIndex] = info1;
                    iIndex++;
                }
                Icon = (Icon)GlobalInfo.g_oMELNOTORResourceManager.GetObject("Setup.ico");
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                // DialogResult OK plus Close ends the dialog as if it were confirmed, after the
                // warning box and the log entry.
                DialogResult = DialogResult.OK;
                Logger.wirte(ex);
                this.Close();
            }
        }

        /// <summary>
        /// 加载公告IP列表
        /// </summary>
        /// <returns>是否加载成功</returns>
        private void LoadIPListMessage()
        {
            // Same environment and SpeedRange handling as LoadIPList but without the retry count,
            // reading the Message plugin XML. Errors are logged and shown while the form stays
            // open; an error before the Clear below leaves the previous servers in place.
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    // Appended to the message band list on every call; InitPage can run this
                    // loader more than once per form, so later calls add their bands after the
                    // earlier ones.
                    m_ltSpeedRangeListMessage.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["Message"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo", szEnvironmentKey));
                XmlElement cNode = null;
                // The Client element sits under Root/<env>/ConfigInfo; a missing Client throws
                // here, and a missing ConfigInfo leaves envNode null so this call throws, both
                // into the catch.
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListMessage.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    // SafePort is not read here, so it stays -1 and workMessage probes only Port
                    // whichever run mode is chosen.
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    m_drIpAddressListMessage[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// Variant of LoadIPListMessage used by InitPage for protocol versions 2 and 3. It reads
        /// Root/&lt;env&gt;/ConfigInfo_1_0/Client/AllTelecomServer and also parses SafePort, so in
        /// normal mode workMessage probes both ports.
        /// </summary>
        private void LoadIPListMessage_1_0()
        {
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    m_ltSpeedRangeListMessage.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["Message"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                // Only this branch name and the SafePort read below differ from LoadIPListMessage.
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo_1_0", szEnvironmentKey));
                XmlElement cNode = null;
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListMessage.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    // SafePort is required here; a value of 0 or below still makes workMessage
                    // skip that probe and count it as passed.
                    info1.SafePort = int.Parse(xn.SelectSingleNode("SafePort").InnerText);
                    m_drIpAddressListMessage[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }
        #region "公告IP线程测试"

        /// <summary>
        /// 开始测试
        /// </summary>
        private void BeginTestMessage()
        {
            DataRow[] rows;
            // The filter ID > '-1' matches every row since IDs start at 0; each row shows the
            // testing text until its result arrives, and rows that get no worker keep it.
            rows = m_dtTestSpeedMessage.Select("ID>'-1'");
            foreach (DataRow row in rows)
            {
                row["NetSpeed"] = "测试中...";
                row["SpeedInfo"] = "测试中...";
            }
        }

        // 回调函数 当工作线程计算结果准备完毕 调用该函数 显示值
        private void InvokeTestSpeedMessage(returnParameter returnobj)
        {
            try
            {
                DataRow[] rows;
                // Runs on the UI thread, posted by TestSpeedFunMessage; each result callback
                // updates the table under lockreturnMessage.
                lock (lockreturnMessage)
                {
                    // ID is the row number assigned by LoadDataGridMessage; the quoted number is
                    // converted to the int column, so ID 3 selects the fourth row built.
                    rows = m_dtTestSpeedMessage.Select(string.Format("ID='{0}'", returnobj.ID));
                    foreach (DataRow row in rows)
                    {
                        if (returnobj.IsSuccess)
                        {
                            row["NetSpeed"] = string.Format("{0}ms", returnobj.time.ToString());
                            // The hidden time column gets the numeric average so sorting is
                            // numeric; failures store -1, which sorts ahead of untested rows at 0
                            // and every measured row.
                            row["time"] = int.Parse(returnobj.time.ToString());
                            // The first band whose Range is at least the time wins: with bands 50
                            // then 500, 120 ms gets the 500 band's label. Above every band,
                            // SpeedInfo keeps the testing text set by BeginTestMessage.
                            foreach (SpeedRange o in m_ltSpeedRangeListMessage)
                            {
                                if (returnobj.time <= o.Range)
                                {
                                    row["SpeedInfo"] = o.Info;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            row["NetSpeed"] = "失败";
                            row["time"] = -1;
                            row["SpeedInfo"] = "";
                        }
                    }
                }
                // Set after the row update, on the success and the error path alike, so
                // LoadingMessage's wait on this event ends once the callback has run.
                returnobj.Semaphores.Set();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.Semaphores.Set();
            }

        }

        /// <summary>
        /// 加载完毕
        /// </summary>
        /// <param name="bloading"></param>
        private void InvokeLoadingMessage(bool bloading)
        {
            try
            {
                // Called with true directly by testSpeedMessage_Click and with false through
                // LoadingMessage once every worker has reported; besides the spinner it selects
                // each row whose select box is ticked.
                lc_loadmessage.Active = bloading;
                lc_loadmessage.Visible = bloading;
                lock (dv_testspeedmessage)
                {
                    for (int i = 0; i < dv_testspeedmessage.Rows.Count; i++)
                    {
                        // The select cell holds a bool; its text 'True' or 'False' is parsed back
                        // to decide the highlight.
                        if (bool.Parse(dv_testspeedmessage.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedmessage.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 开始测试下载
        /// </summary>
        private void testSpeedMessage_Click()
        {
            try
            {
                // Order matters: rows are marked, the spinner shown and the event list cleared on
                // the UI thread before any worker is queued.
                this.BeginTestMessage();

                this.InvokeLoadingMessage(true);
                m_ltSemaphoresMessage.Clear();
                foreach (KeyValuePair<int, ServerInfo> keyValuePair in m_drIpAddressListMessage)
                {
                    // Servers with an empty address get no worker and no event, so LoadingMessage
                    // does not wait for them and their rows keep the testing text.
                    if (!keyValuePair.Value.serveraddress.Equals(""))
                    {
                        returnParameter obj = new returnParameter();
                        // The event is added before its worker is queued, and the whole list is
                        // filled before LoadingMessage is queued, so the waiter sees every event
                        // of this run.
                        m_ltSemaphoresMessage.Add(obj.Semaphores);
                        obj.ID = keyValuePair.Key;
                        obj.IP = keyValuePair.Value.serveraddress;
                        obj.Port = keyValuePair.Value.Port;
                        obj.SafePort = keyValuePair.Value.SafePort;
                        // The run mode is read from the combo once per server on this UI thread;
                        // its Key is the numeric text of a RunMode value set by BindRunMode.
                        EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[cbRunMode.SelectedIndex];
                        obj.RunMode = item.Key;
                        // Each worker runs on its own pool thread, so probes to different servers
                        // overlap and a slow server does not delay the others' rows.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(workMessage), obj);
                    }

                }
                // false is carried through LoadingMessage to InvokeLoadingMessage, where it turns
                // the spinner off.
                ThreadPool.QueueUserWorkItem(new WaitCallback(LoadingMessage), false);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }

        /// <summary>
        /// Pool-thread waiter for a message test run: it blocks on each worker's event in list
        /// order, then posts InvokeLoadingMessage(false). The total wait is that of the slowest
        /// worker, since each event is set only after its row has been written.
        /// </summary>
        private void LoadingMessage(object obj)
        {
            try
            {
                foreach (AutoResetEvent row in m_ltSemaphoresMessage)
                {
                    // An AutoResetEvent stays signaled until a wait consumes it, so a worker that
                    // finished before its turn here is not missed.
                    row.WaitOne();
                }
                // Waits while the form is visible without a handle, because BeginInvoke throws
                // when the form has no window handle.
                HandleCreated();
                CallbackLoading sobj = InvokeLoadingMessage;
                this.BeginInvoke(sobj, obj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Hands one worker's result to the UI thread: after waiting for a handle it posts
        /// InvokeTestSpeedMessage, which writes the row and sets the worker's event.
        /// </summary>
        private void TestSpeedFunMessage(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                HandleCreated();
                CallbackTestSpeed invokeObj = new CallbackTestSpeed(InvokeTestSpeedMessage);
                this.BeginInvoke(invokeObj, returnobj);

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // With the form closed no result is shown; the wait in Loading is let go.
                returnobj.Semaphores.Set();
            }
        }

        /// <summary>
        /// 加载数据表并显示
        /// </summary>
        private void LoadDataGridMessage()
        {
            try
            {
                // Rows and columns are both cleared, so repeated calls from InitPage rebuild the
                // same seven columns instead of adding a duplicate name, which a DataTable
                // rejects.
                m_dtTestSpeedMessage.Rows.Clear();
                m_dtTestSpeedMessage.Columns.Clear();

                m_dtTestSpeedMessage.Columns.Add("select", typeof(bool));//规定选中列的数据类型Bool
                m_dtTestSpeedMessage.Columns.Add("ID", typeof(int));
                m_dtTestSpeedMessage.Columns.Add("ServerName", typeof(string));
                m_dtTestSpeedMessage.Columns.Add("IPAddress", typeof(string));
                m_dtTestSpeedMessage.Columns.Add("NetSpeed", typeof(string));
                // time holds the numeric milliseconds behind NetSpeed's text; it is hidden in the
                // grid and drives sorting.
                m_dtTestSpeedMessage.Columns.Add("time", typeof(int));
                m_dtTestSpeedMessage.Columns.Add("SpeedInfo", typeof(string));
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                // 将数据列表信息添加到分离连接内存表中
                int iRow = 0;
                bool checkEnvKey = false;
                string szEnvironmentKey = "";
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                string[] strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);


                // The key starts empty here rather than as DefaultEnvironment; an empty key
                // matches only an entry with nothing after its ':', otherwise it falls back to
                // DefaultEnvironment below.
                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // 将合法的环境编号放到列表中

                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }

                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }

                // Reads CurTelComServerNoMessage_<environment>, the key saveXml writes for this
                // tab; for example CurTelComServerNoMessage_DefaultEnvironment = 1 ticks the
                // second row.
                string key = string.Format("{0}_{1}", "CurTelComServerNoMessage", szEnvironmentKey);
                if (hashSection.ContainsKey(key))
                {
                    m_iLinkMessage = int.Parse(hashSection[key].ToString());
                }
                else
                {
                    m_iLinkMessage = 0;
                }
                // Clamped to 0 when outside 0..count-1: with 3 servers a stored 3 or -1 both
                // become 0. With no servers it also becomes 0, and the RowCount check below keeps
                // the select from indexing an empty grid.
                if ((m_iLinkMessage + 1) > this.m_drIpAddressListMessage.Count || m_iLinkMessage < 0)
                {
                    m_iLinkMessage = 0;
                }


                foreach (KeyValuePair<int, ServerInfo> kv in m_drIpAddressListMessage)
                {
                    DataRow dr = m_dtTestSpeedMessage.NewRow();
                    // Only the linked row gets select = true, so the grid starts with exactly one
                    // tick when servers exist.
                    if (this.m_iLinkMessage == iRow)
                    {
                        dr["select"] = true;
                    }
                    else
                    {
                        dr["select"] = false;
                    }
                    // ID is the running row number, which lines up with the dictionary key while
                    // entries enumerate in the 0..n-1 order the loader added them.
                    dr["ID"] = iRow;
                    dr["ServerName"] = kv.Value.serverName.ToString();
                    dr["IPAddress"] = kv.Value.serveraddress.ToString();
                    // Untested rows hold time 0, so a time sort puts them between failures at -1
                    // and measured rows.
                    dr["time"] = 0;
                    dr["NetSpeed"] = "";
                    dr["SpeedInfo"] = "";
                    m_dtTestSpeedMessage.Rows.Add(dr);
                    iRow++;

                }
                // The grid takes its rows from the table; SetTestSpeedMessageColText then sets the
                // header texts, widths and hidden columns.
                dv_testspeedmessage.DataSource = m_dtTestSpeedMessage;
                if (dv_testspeedmessage.RowCount > 0)
                {
                    // Row index equals ID here because the freshly built table is still in build
                    // order.
                    dv_testspeedmessage.Rows[m_iLinkMessage].Selected = true;
                }

                this.SetTestSpeedMessageColText();

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 设置表格列显示文本并美化表格
        /// </summary>
        private void SetTestSpeedMessageColText()
        {
            try
            {
                DataGridViewCellStyle dgvStyle;
                // Columns are found by the DataTable column names; a missing column makes the
                // indexer return null and the catch logs the resulting exception.
                dgvStyle = dv_testspeedmessage.Columns["select"].DefaultCellStyle;
                dv_testspeedmessage.Columns["select"].HeaderText = "";
                // Only the select column is taken out of automatic sizing; the other columns get
                // their widths set directly below.
                dv_testspeedmessage.Columns["select"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dv_testspeedmessage.Columns["select"].Width = 20;

                dgvStyle = dv_testspeedmessage.Columns["ID"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // ID and time stay bound but hidden: ID identifies the row for results and saving,
                // time drives sorting.
                dv_testspeedmessage.Columns["ID"].Visible = false;
                dgvStyle = dv_testspeedmessage.Columns["ServerName"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmessage.Columns["ServerName"].HeaderText = "名称";
                dv_testspeedmessage.Columns["ServerName"].Width = 90;
                dgvStyle = dv_testspeedmessage.Columns["IPAddress"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmessage.Columns["IPAddress"].HeaderText = "地址";
                dv_testspeedmessage.Columns["IPAddress"].Width = 155;
                dgvStyle = dv_testspeedmessage.Columns["NetSpeed"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmessage.Columns["NetSpeed"].HeaderText = "响应";
                // Widths scale with the grid font: with a 12-pixel font height NetSpeed is 48
                // pixels wide and SpeedInfo 60.
                dv_testspeedmessage.Columns["NetSpeed"].Width = dv_testspeedmessage.Font.Height * 4;
                dgvStyle = dv_testspeedmessage.Columns["time"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmessage.Columns["time"].Visible = false;
                dgvStyle = dv_testspeedmessage.Columns["SpeedInfo"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmessage.Columns["SpeedInfo"].HeaderText = "速度";
                dv_testspeedmessage.Columns["SpeedInfo"].Width = dv_testspeedmessage.Font.Height * 5;

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// teg:工作线程
        /// </summary>
        /// <param name="obj"></param>
        private void workMessage(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                // Collects one millisecond sample per connect attempt, failed attempts included,
                // for Calculate to average.
                ArrayList array = new ArrayList();
                bool issuccess = false;
                // Runs m_iTestSpeedcount rounds; success, once set in any round, is never cleared,
                // so one good round marks the server reachable.
                for (int i = 0; i < m_iTestSpeedcount; i++)
                {
                    DateTime now = DateTime.Now;
                    // Interrupt mode, labelled as the compatibility mode in BindRunMode, probes
                    // only Port; every other run mode probes SafePort when positive and then Port.
                    if (returnobj.RunMode == RunMode.Interrupt.ToString("d"))
                    {
                        TcpClient client = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            // A blocking connect; its duration, including a failure's time to
                            // error, becomes the sample. DateTime.Now limits the sample's
                            // precision to the system clock's tick.
                            client.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                // GetStream throws when the client never connected; that is caught
                                // and logged, and Close still runs in its own try.
                                client.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                    }
                    else
                    {
                        bool issuccess1 = false;
                        bool issuccess2 = false;
                        // A SafePort of 0 or below, such as the -1 default when the loader skipped
                        // it, counts as passed with no probe and no sample.
                        if (returnobj.SafePort > 0)
                        {
                            TcpClient client1 = new TcpClient();
                            try
                            {
                                now = DateTime.Now;
                                client1.Connect(returnobj.IP, returnobj.SafePort);
                                TimeSpan ts = DateTime.Now - now;
                                issuccess1 = true;
                                array.Add((int)ts.TotalMilliseconds);
                            }
                            catch (Exception)
                            {
                                TimeSpan ts = DateTime.Now - now;
                                array.Add((int)ts.TotalMilliseconds);
                            }
                            finally
                            {
                                try
                                {
                                    client1.GetStream().Close();
                                }
                                catch (Exception exx)
                                {
                                    Logger.wirte(exx);
                                }
                                try
                                {
                                    client1.Close();
                                }
                                catch (Exception exx)
                                {
                                    Logger.wirte(exx);
                                }
                            }
                        }
                        else
                        {
                            issuccess1 = true;
                        }
                        // Port is probed in every round whatever happened on SafePort.
                        TcpClient client2 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client2.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess2 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client2.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client2.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                        // In normal mode a round counts only when both probes passed; SafePort
                        // refused with Port connected leaves the round failed, though both samples
                        // are kept.
                        if (issuccess1)
                        {
                            if (issuccess2)
                            {
                                issuccess = true;
                            }
                        }
                    }
                }
                // Calculate averages every sample: three Interrupt rounds giving 40, 60 and a
                // failed 1000 ms report (40+60+1000)/3 = 366 ms.
                if (issuccess)
                {
                    returnobj.time = this.Calculate(array);
                    returnobj.IsSuccess = issuccess;
                }
                else
                {
                    returnobj.IsSuccess = false;
                }
                // Reported whether or not any round succeeded, so a result is handed on for every
                // queued worker and its row leaves the testing state.
                TestSpeedFunMessage(returnobj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // An unexpected error still reports a failure, so the row shows the failure text
                // and the worker's event is set.
                returnobj.IsSuccess = false;
                TestSpeedFunMessage(returnobj);
            }
        }
        /// <summary>
        /// A left click on a data row ticks that row and clears all others, so the select column
        /// acts as a single choice; RowIndex -1 is the header. Unlike the trade grid's handler it
        /// starts no version query.
        /// </summary>
        private void dv_testspeedmessage_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.Button == MouseButtons.Left)
                {
                    lock (dv_testspeedmessage)
                    {
                        for (int i = 0; i < dv_testspeedmessage.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedmessage.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeedmessage.Rows[i].Cells["select"].Value = true;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// A double-click with any mouse button applies the same single tick; a header double-click
        /// (RowIndex -1) changes nothing.
        /// </summary>
        private void dv_testspeedmessage_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    lock (dv_testspeedmessage)
                    {
                        for (int i = 0; i < dv_testspeedmessage.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedmessage.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeedmessage.Rows[i].Cells["select"].Value = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Runs after the grid sorts on a header click. NetSpeed and SpeedInfo hold text, so a sort
        /// on either is replaced by a numeric sort on the hidden time column; that second Sort
        /// raises Sorted again with time as the sorted column, which skips this branch and ends the
        /// chain.
        /// </summary>
        private void dv_testspeedmessage_Sorted(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            ListSortDirection ascending = ListSortDirection.Ascending;
            try
            {
                if (dgv.SortedColumn.Name.Equals("NetSpeed") || dgv.SortedColumn.Name.Equals("SpeedInfo"))
                {
                    // Direction comes from the shared toggle, not the header glyph: the first such
                    // click sorts ascending with failures at -1 first, the next one descending.
                    if (timeSortorder.Equals(SortOrder.Ascending))
                    {
                        ascending = ListSortDirection.Ascending;
                        timeSortorder = SortOrder.Descending;
                    }
                    else
                    {
                        ascending = ListSortDirection.Descending;
                        timeSortorder = SortOrder.Ascending;
                    }
                    dgv.Sort(dgv.Columns["time"], ascending);
                }
                // Sorting moves rows, so ticked rows are selected again to keep the highlight on
                // the chosen server.
                lock (dv_testspeedmessage)
                {
                    for (int i = 0; i < dv_testspeedmessage.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeedmessage.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedmessage.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }
        #endregion

        #region "其他IP线程测试"

        /// <summary>
        /// 加载IP列表
        /// </summary>
        /// <returns></returns>
        private void LoadIPListMoney()
        {
            // Money tab loader: the message loader's steps against the BankInterface plugin XML,
            // and it also reads SafePort, so workOther gets both ports.
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    // Bands go to m_ltSpeedRangeListMoney, appended on each call like the other
                    // tabs' band lists.
                    m_ltSpeedRangeListMoney.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    // The money servers come from Root/<env>/ConfigInfo/Client/AllTelecomServer in
                    // the BankInterface plugin XML.
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["BankInterface"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo", szEnvironmentKey));

                XmlElement cNode = null;
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListMoney.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    // SafePort must be present and numeric here; workOther probes it in normal
                    // mode whatever its value.
                    info1.SafePort = int.Parse(xn.SelectSingleNode("SafePort").InnerText);
                    m_drIpAddressListMoney[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Variant of LoadIPListMoney used by InitPage for protocol versions 2 and 3: the same
        /// BankInterface XML, read from the ConfigInfo_1_0 branch instead of ConfigInfo.
        /// </summary>
        private void LoadIPListMoney_1_0()
        {
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    m_ltSpeedRangeListMoney.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["BankInterface"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                // Only this branch name differs from LoadIPListMoney.
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo_1_0", szEnvironmentKey));
                XmlElement cNode = null;
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListMoney.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    info1.SafePort = int.Parse(xn.SelectSingleNode("SafePort").InnerText);
                    m_drIpAddressListMoney[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// 开始测试
        /// </summary>
        private void BeginTestOther()
        {
            DataRow[] rows;
            // Marks every money row as testing; the ID filter matches all rows since IDs start at
            // 0.
            rows = m_dtTestSpeedMoney.Select("ID>'-1'");
            foreach (DataRow row in rows)
            {
                row["NetSpeed"] = "测试中...";
                row["SpeedInfo"] = "测试中...";
            }
        }

        // 回调函数 当工作线程计算结果准备完毕 调用该函数 显示值
        private void InvokeTestSpeedOther(returnParameter returnobj)
        {
            try
            {

                DataRow[] rows;
                lock (lockreturnOther)
                {

                    // Same row update as InvokeTestSpeedMessage, against the money table and
                    // m_ltSpeedRangeListMoney.
                    rows = m_dtTestSpeedMoney.Select(string.Format("ID='{0}'", returnobj.ID));
                    foreach (DataRow row in rows)
                    {
                        if (returnobj.IsSuccess)
                        {
                            row["NetSpeed"] = string.Format("{0}ms", returnobj.time.ToString());
                            row["time"] = int.Parse(returnobj.time.ToString());
                            // The first band at or above the time wins; with bands 50 then 200, 30
                            // ms gets the first label and 120 ms the second.
                            foreach (SpeedRange o in m_ltSpeedRangeListMoney)
                            {
                                if (returnobj.time <= o.Range)
                                {
                                    row["SpeedInfo"] = o.Info;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            row["NetSpeed"] = "失败";
                            row["time"] = -1;
                            row["SpeedInfo"] = "";
                        }
                    }
                }
                // Set on both paths so LoadingOther can move past this worker.
                returnobj.Semaphores.Set();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.Semaphores.Set();
            }

        }

        /// <summary>
        /// 加载完毕
        /// </summary>
        /// <param name="bloading"></param>
        private void InvokeLoadingOther(bool bloading)
        {
            try
            {
                // Shows or hides the money spinner and selects ticked rows again; true comes from
                // testSpeedOther_Click, false from LoadingOther once all workers are done.
                lc_loadmoney.Active = bloading;
                lc_loadmoney.Visible = bloading;
                lock (dv_testspeedmoney)
                {
                    for (int i = 0; i < dv_testspeedmoney.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeedmoney.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedmoney.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 开始测试下载
        /// </summary>
        private void testSpeedOther_Click()
        {
            try
            {
                this.BeginTestOther();

                this.InvokeLoadingOther(true);
                // Clearing before queuing keeps events from an earlier run out of this run's wait
                // list.
                m_ltSemaphoresMoney.Clear();
                foreach (KeyValuePair<int, ServerInfo> keyValuePair in m_drIpAddressListMoney)
                {
                    if (!keyValuePair.Value.serveraddress.Equals(""))
                    {
                        // The event is registered before its worker is queued, and every worker is
                        // queued before LoadingOther, so the wait covers the whole run.
                        returnParameter obj = new returnParameter();
                        m_ltSemaphoresMoney.Add(obj.Semaphores);
                        obj.ID = keyValuePair.Key;
                        obj.IP = keyValuePair.Value.serveraddress;
                        obj.Port = keyValuePair.Value.Port;
                        obj.SafePort = keyValuePair.Value.SafePort;
                        EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[cbRunMode.SelectedIndex];
                        obj.RunMode = item.Key;
                        // Workers read m_iTestSpeedcount, the retry count LoadIPList read for the
                        // trade tab; the money loaders do not set one of their own.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(workOther), obj);
                    }

                }
                // LoadingOther receives false, the value it later passes to InvokeLoadingOther to
                // stop the spinner.
                ThreadPool.QueueUserWorkItem(new WaitCallback(LoadingOther), false);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }

        /// <summary>
        /// Waits on every money worker's event in list order, then posts InvokeLoadingOther(false)
        /// to the UI thread.
        /// </summary>
        private void LoadingOther(object obj)
        {
            try
            {
                foreach (AutoResetEvent row in m_ltSemaphoresMoney)
                {
                    row.WaitOne();
                }
                HandleCreated();
                CallbackLoading sobj = InvokeLoadingOther;
                this.BeginInvoke(sobj, obj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Posts one money result to InvokeTestSpeedOther on the UI thread once the form has a
        /// handle.
        /// </summary>
        private void TestSpeedFunOther(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                HandleCreated();
                CallbackTestSpeed invokeObj = new CallbackTestSpeed(InvokeTestSpeedOther);
                this.BeginInvoke(invokeObj, returnobj);

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // With the form closed no result is shown; the wait in Loading is let go.
                returnobj.Semaphores.Set();
            }
        }

        /// <summary>
        /// 加载数据表并显示
        /// </summary>
        private void LoadDataGridOther()
        {
            try
            {
                // Full rebuild of the money table, so InitPage may call it repeatedly, including
                // after it empties m_drIpAddressListMoney to show an empty grid.
                m_dtTestSpeedMoney.Rows.Clear();
                m_dtTestSpeedMoney.Columns.Clear();

                m_dtTestSpeedMoney.Columns.Add("select", typeof(bool));//规定选中列的数据类型Bool
                m_dtTestSpeedMoney.Columns.Add("ID", typeof(int));
                m_dtTestSpeedMoney.Columns.Add("ServerName", typeof(string));
                m_dtTestSpeedMoney.Columns.Add("IPAddress", typeof(string));
                m_dtTestSpeedMoney.Columns.Add("NetSpeed", typeof(string));
                m_dtTestSpeedMoney.Columns.Add("time", typeof(int));
                m_dtTestSpeedMoney.Columns.Add("SpeedInfo", typeof(string));
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                // 将数据列表信息添加到分离连接内存表中
                int iRow = 0;
                bool checkEnvKey = false;
                string szEnvironmentKey = "";
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                string[] strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);


                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // 将合法的环境编号放到列表中

                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }

                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }

                // Restores the saved money choice from CurTelComServerNoMoney_<environment>, the
                // key saveXml writes from the money grid's selected row.
                string key = string.Format("{0}_{1}", "CurTelComServerNoMoney", szEnvironmentKey);
                if (hashSection.ContainsKey(key))
                {
                    m_iLinkMoney = int.Parse(hashSection[key].ToString());
                }
                else
                {
                    m_iLinkMoney = 0;
                }
                // Out-of-range values fall back to the first row: with 4 servers a stored 4
                // becomes 0 while 3 is kept.
                if ((m_iLinkMoney + 1) > this.m_drIpAddressListMoney.Count || m_iLinkMoney < 0)
                {
                    m_iLinkMoney = 0;
                }


                foreach (KeyValuePair<int, ServerInfo> kv in m_drIpAddressListMoney)
                {
                    DataRow dr = m_dtTestSpeedMoney.NewRow();
                    if (this.m_iLinkMoney == iRow)
                    {
                        dr["select"] = true;
                    }
                    else
                    {
                        dr["select"] = false;
                    }
                    dr["ID"] = iRow;
                    dr["ServerName"] = kv.Value.serverName.ToString();
                    dr["IPAddress"] = kv.Value.serveraddress.ToString();
                    dr["time"] = 0;
                    dr["NetSpeed"] = "";
                    dr["SpeedInfo"] = "";
                    m_dtTestSpeedMoney.Rows.Add(dr);
                    iRow++;

                }
                // The grid takes its rows from the table; header texts and widths are applied
                // afterwards by SetTestSpeedOtherColText.
                dv_testspeedmoney.DataSource = m_dtTestSpeedMoney;
                if (dv_testspeedmoney.RowCount > 0)
                {
                    // Highlights the restored choice so saveXml finds it in SelectedRows even if
                    // the user changes nothing; the clamp keeps m_iLinkMoney below RowCount.
                    dv_testspeedmoney.Rows[m_iLinkMoney].Selected = true;
                }

                this.SetTestSpeedOtherColText();

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 设置表格列显示文本并美化表格
        /// </summary>
        private void SetTestSpeedOtherColText()
        {
            try
            {
                DataGridViewCellStyle dgvStyle;
                dgvStyle = dv_testspeedmoney.Columns["select"].DefaultCellStyle;
                // The designer sets the money grid to fill its width, so every column is switched
                // to AutoSizeMode None here; under fill sizing the widths below would be
                // recomputed.
                dv_testspeedmoney.Columns["select"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dv_testspeedmoney.Columns["select"].HeaderText = "";
                dv_testspeedmoney.Columns["select"].Width = 20;
                dv_testspeedmoney.Columns["ID"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["ID"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["ID"].Visible = false;
                dv_testspeedmoney.Columns["ServerName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["ServerName"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["ServerName"].HeaderText = "名称";
                dv_testspeedmoney.Columns["ServerName"].Width = 90;
                dv_testspeedmoney.Columns["IPAddress"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["IPAddress"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["IPAddress"].HeaderText = "地址";
                dv_testspeedmoney.Columns["IPAddress"].Width = 155;
                dv_testspeedmoney.Columns["NetSpeed"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["NetSpeed"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["NetSpeed"].HeaderText = "响应";
                // Font-based widths: a 12-pixel font height gives NetSpeed 48 and SpeedInfo 60
                // pixels.
                dv_testspeedmoney.Columns["NetSpeed"].Width = dv_testspeedmoney.Font.Height * 4;
                dv_testspeedmoney.Columns["time"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["time"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["time"].Visible = false;
                dv_testspeedmoney.Columns["SpeedInfo"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgvStyle = dv_testspeedmoney.Columns["SpeedInfo"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedmoney.Columns["SpeedInfo"].HeaderText = "速度";
                dv_testspeedmoney.Columns["SpeedInfo"].Width = dv_testspeedmoney.Font.Height * 5;

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// teg:工作线程
        /// </summary>
        /// <param name="obj"></param>
        private void workOther(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                // Same probe loop as workMessage, with one difference: in normal mode SafePort is
                // always probed, even when it is 0 or negative.
                ArrayList array = new ArrayList();
                bool issuccess = false;
                for (int i = 0; i < m_iTestSpeedcount; i++)
                {
                    DateTime now = DateTime.Now;
                    // Interrupt mode: one connect to Port per round.
                    if (returnobj.RunMode == RunMode.Interrupt.ToString("d"))
                    {
                        TcpClient client = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                    }
                    else
                    {
                        bool issuccess1 = false;
                        bool issuccess2 = false;
                        TcpClient client1 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            // A SafePort of -1 makes Connect throw ArgumentOutOfRangeException,
                            // which the catch records as a failed sample like any refused connect.
                            client1.Connect(returnobj.IP, returnobj.SafePort);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess1 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client1.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client1.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }

                        TcpClient client2 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client2.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess2 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client2.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client2.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                        // A normal-mode round counts only when both connects succeeded.
                        if (issuccess1)
                        {
                            if (issuccess2)
                            {
                                issuccess = true;
                            }
                        }
                    }
                }
                if (issuccess)
                {
                    // Average over all samples, failed ones included; one round with samples 20
                    // and 30 gives 25.
                    returnobj.time = this.Calculate(array);
                    returnobj.IsSuccess = issuccess;
                }
                else
                {
                    returnobj.IsSuccess = false;
                }
                // Hands the result to TestSpeedFunOther without a lock, unlike work, which posts
                // under lockreturn.
                TestSpeedFunOther(returnobj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // Reports a failure so the row shows the failure text and the event is still set.
                returnobj.IsSuccess = false;
                TestSpeedFunOther(returnobj);
            }
        }
        /// <summary>
        /// A left-button press on a money row ticks only that row; header clicks (RowIndex -1) and
        /// other buttons change nothing.
        /// </summary>
        private void dv_testspeedmoney_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.Button == MouseButtons.Left)
                {
                    lock (dv_testspeedmoney)
                    {
                        for (int i = 0; i < dv_testspeedmoney.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedmoney.Rows[i].Cells["select"].Value = false;
                            }

                            else
                            {
                                dv_testspeedmoney.Rows[i].Cells["select"].Value = true;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// A double-click ticks the clicked money row and unticks the rest.
        /// </summary>
        private void TestSpeedGridViewOther_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    lock (dv_testspeedmoney)
                    {
                        for (int i = 0; i < dv_testspeedmoney.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedmoney.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeedmoney.Rows[i].Cells["select"].Value = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Turns a sort on the text columns NetSpeed or SpeedInfo into a numeric sort on time,
        /// using and flipping the shared timeSortorder; the nested Sort re-enters with time as the
        /// sorted column and skips the branch.
        /// </summary>
        private void TestSpeedGridViewOther_Sorted(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            ListSortDirection ascending = ListSortDirection.Ascending;
            try
            {
                if (dgv.SortedColumn.Name.Equals("NetSpeed") || dgv.SortedColumn.Name.Equals("SpeedInfo"))
                {
                    if (timeSortorder.Equals(SortOrder.Ascending))
                    {
                        ascending = ListSortDirection.Ascending;
                        timeSortorder = SortOrder.Descending;
                    }
                    else
                    {
                        ascending = ListSortDirection.Descending;
                        timeSortorder = SortOrder.Ascending;
                    }
                    dgv.Sort(dgv.Columns["time"], ascending);
                }
                // Restores the highlight on the ticked row after the rows moved.
                lock (dv_testspeedmoney)
                {
                    for (int i = 0; i < dv_testspeedmoney.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeedmoney.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedmoney.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }
        #endregion

        #region "报表IP线程测试"

        /// <summary>
        /// 加载IP列表
        /// </summary>
        /// <returns></returns>
        private void LoadIPListReport()
        {
            // Report tab loader: the message loader's steps against the Report plugin XML at
            // Root/<env>/ConfigInfo/Client/AllTelecomServer.
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    m_ltSpeedRangeListReport.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["Report"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo", szEnvironmentKey));

                XmlElement cNode = null;
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListReport.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    // SafePort is not read, so it stays -1 and workReport probes only Port.
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    m_drIpAddressListReport[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Variant of LoadIPListReport used by InitPage for protocol versions 2 and 3: reads the
        /// ConfigInfo_1_0 branch of the Report XML and parses SafePort as well.
        /// </summary>
        private void LoadIPListReport_1_0()
        {
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                string szEnvironmentKey = "DefaultEnvironment";

                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                if (null == hashSection["SpeedRange"])
                {
                    throw new Exception("配置文件加载错误");
                }
                string sRange = hashSection["SpeedRange"].ToString();
                string[] strlist = sRange.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                SpeedRange oSpeedRange;
                foreach (string s in strlist)
                {
                    oSpeedRange = new SpeedRange();
                    oSpeedRange.Info = s.Split(':')[0];
                    oSpeedRange.Range = int.Parse(s.Split(':')[1]);
                    m_ltSpeedRangeListReport.Add(oSpeedRange);
                }
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                bool checkEnvKey = false;
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = null;
                if (Global.Plugins != null && Global.Plugins.HtConfigInfo != null)
                {
                    PluginConfigInfo info = (PluginConfigInfo)Global.Plugins.HtConfigInfo["Report"];
                    xDoc = info.XmlDoc;
                }
                XmlNode xNode = null;
                XmlElement root = null;
                root = (XmlElement)xDoc.SelectSingleNode("Root");
                XmlElement envNode = null;
                envNode = (XmlElement)root.SelectSingleNode(string.Format("{0}/ConfigInfo_1_0", szEnvironmentKey));

                XmlElement cNode = null;
                cNode = (XmlElement)envNode.SelectSingleNode("Client");
                if (null == cNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                xNode = cNode.SelectSingleNode("AllTelecomServer");
                if (null == xNode)
                {
                    throw new Exception("配置文件加载错误");
                }
                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }
                m_drIpAddressListReport.Clear();
                int iIndex = 0;
                ServerInfo info1;
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    info1 = new ServerInfo();
                    info1.serverName = xn.SelectSingleNode("ServerName").InnerText;
                    info1.serveraddress = xn.SelectSingleNode("IPAddress").InnerText;
                    info1.Port = int.Parse(xn.SelectSingleNode("Port").InnerText);
                    // With SafePort parsed, workReport probes it in normal mode when it is
                    // positive.
                    info1.SafePort = int.Parse(xn.SelectSingleNode("SafePort").InnerText);
                    m_drIpAddressListReport[iIndex] = info1;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("配置文件加载错误",
                                 "警告",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// 开始测试
        /// </summary>
        private void BeginTestReport()
        {
            DataRow[] rows;
            // Marks every report row as testing until its result arrives.
            rows = m_dtTestSpeedReport.Select("ID>'-1'");
            foreach (DataRow row in rows)
            {
                row["NetSpeed"] = "测试中...";
                row["SpeedInfo"] = "测试中...";
            }
        }

        // 回调函数 当工作线程计算结果准备完毕 调用该函数 显示值
        private void InvokeTestSpeedReport(returnParameter returnobj)
        {
            try
            {

                DataRow[] rows;
                lock (lockreturnReport)
                {

                    // Finds the report row whose ID matches the worker's dictionary key.
                    rows = m_dtTestSpeedReport.Select(string.Format("ID='{0}'", returnobj.ID));
                    foreach (DataRow row in rows)
                    {
                        if (returnobj.IsSuccess)
                        {
                            row["NetSpeed"] = string.Format("{0}ms", returnobj.time.ToString());
                            // Numeric copy of the average for sorting; -1 in the failure branch
                            // marks a failed server.
                            row["time"] = int.Parse(returnobj.time.ToString());
                            foreach (SpeedRange o in m_ltSpeedRangeListReport)
                            {
                                if (returnobj.time <= o.Range)
                                {
                                    row["SpeedInfo"] = o.Info;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            row["NetSpeed"] = "失败";
                            row["time"] = -1;
                            row["SpeedInfo"] = "";
                        }
                    }
                }
                // Set after the update attempt, and in the catch too, so LoadingReport is
                // released.
                returnobj.Semaphores.Set();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.Semaphores.Set();
            }

        }

        /// <summary>
        /// 加载完毕
        /// </summary>
        /// <param name="bloading"></param>
        private void InvokeLoadingReport(bool bloading)
        {
            try
            {
                // Spinner on at the start of testSpeedReport_Click and off when LoadingReport
                // posts false; ticked rows are selected again either way.
                lc_loadreport.Active = bloading;
                lc_loadreport.Visible = bloading;
                lock (dv_testspeedreport)
                {
                    for (int i = 0; i < dv_testspeedreport.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeedreport.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedreport.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 开始测试下载
        /// </summary>
        private void testSpeedReport_Click()
        {
            try
            {
                this.BeginTestReport();

                this.InvokeLoadingReport(true);
                // A new run starts with an empty event list; one event per report server with an
                // address is added below.
                m_ltSemaphoresReport.Clear();
                foreach (KeyValuePair<int, ServerInfo> keyValuePair in m_drIpAddressListReport)
                {
                    if (!keyValuePair.Value.serveraddress.Equals(""))
                    {
                        returnParameter obj = new returnParameter();
                        m_ltSemaphoresReport.Add(obj.Semaphores);
                        obj.ID = keyValuePair.Key;
                        obj.IP = keyValuePair.Value.serveraddress;
                        obj.Port = keyValuePair.Value.Port;
                        obj.SafePort = keyValuePair.Value.SafePort;
                        // The run mode key decides whether workReport probes only Port (Interrupt)
                        // or SafePort and Port.
                        EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[cbRunMode.SelectedIndex];
                        obj.RunMode = item.Key;
                        ThreadPool.QueueUserWorkItem(new WaitCallback(workReport), obj);
                    }

                }
                // Queued last so it waits on a complete list.
                ThreadPool.QueueUserWorkItem(new WaitCallback(LoadingReport), false);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }

        /// <summary>
        /// Waits for every report worker's event in list order, then posts
        /// InvokeLoadingReport(false).
        /// </summary>
        private void LoadingReport(object obj)
        {
            try
            {
                foreach (AutoResetEvent row in m_ltSemaphoresReport)
                {
                    row.WaitOne();
                }
                HandleCreated();
                CallbackLoading sobj = InvokeLoadingReport;
                this.BeginInvoke(sobj, obj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Posts one report result to InvokeTestSpeedReport on the UI thread once the form has a
        /// handle.
        /// </summary>
        private void TestSpeedFunReport(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                HandleCreated();
                CallbackTestSpeed invokeObj = new CallbackTestSpeed(InvokeTestSpeedReport);
                this.BeginInvoke(invokeObj, returnobj);

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // With the form closed no result is shown; the wait in Loading is let go.
                returnobj.Semaphores.Set();
            }
        }

        /// <summary>
        /// 加载数据表并显示
        /// </summary>
        private void LoadDataGridReport()
        {
            try
            {
                // Rebuilds the report table's seven columns and its rows from
                // m_drIpAddressListReport, so InitPage may call it repeatedly.
                m_dtTestSpeedReport.Rows.Clear();
                m_dtTestSpeedReport.Columns.Clear();

                m_dtTestSpeedReport.Columns.Add("select", typeof(bool));//规定选中列的数据类型Bool
                m_dtTestSpeedReport.Columns.Add("ID", typeof(int));
                m_dtTestSpeedReport.Columns.Add("ServerName", typeof(string));
                m_dtTestSpeedReport.Columns.Add("IPAddress", typeof(string));

                m_dtTestSpeedReport.Columns.Add("NetSpeed", typeof(string));
                m_dtTestSpeedReport.Columns.Add("time", typeof(int));
                m_dtTestSpeedReport.Columns.Add("SpeedInfo", typeof(string));
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                // 将数据列表信息添加到分离连接内存表中
                int iRow = 0;
                bool checkEnvKey = false;
                string szEnvironmentKey = "";
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                string[] strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);


                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // 将合法的环境编号放到列表中

                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }

                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }

                // The saved report choice comes from CurTelComServerNoReport_<environment>, the
                // key saveXml writes from this grid.
                string key = string.Format("{0}_{1}", "CurTelComServerNoReport", szEnvironmentKey);
                if (hashSection.ContainsKey(key))
                {
                    m_iLinkReport = int.Parse(hashSection[key].ToString());
                }
                else
                {
                    m_iLinkReport = 0;
                }
                // A stored position outside 0..count-1 becomes 0; with two servers a stored 2
                // becomes 0.
                if ((m_iLinkReport + 1) > this.m_drIpAddressListReport.Count || m_iLinkReport < 0)
                {
                    m_iLinkReport = 0;
                }


                foreach (KeyValuePair<int, ServerInfo> kv in m_drIpAddressListReport)
                {
                    DataRow dr = m_dtTestSpeedReport.NewRow();
                    if (this.m_iLinkReport == iRow)
                    {
                        dr["select"] = true;
                    }
                    else
                    {
                        dr["select"] = false;
                    }
                    dr["ID"] = iRow;
                    dr["ServerName"] = kv.Value.serverName.ToString();
                    dr["IPAddress"] = kv.Value.serveraddress.ToString();
                    dr["time"] = 0;
                    dr["NetSpeed"] = "";
                    dr["SpeedInfo"] = "";
                    m_dtTestSpeedReport.Rows.Add(dr);
                    iRow++;

                }
                dv_testspeedreport.DataSource = m_dtTestSpeedReport;
                if (dv_testspeedreport.RowCount > 0)
                {
                    // Highlights the restored row so saveXml finds it in SelectedRows even if the
                    // user changes nothing.
                    dv_testspeedreport.Rows[m_iLinkReport].Selected = true;
                }

                this.SetTestSpeedReportColText();

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 设置表格列显示文本并美化表格
        /// </summary>
        private void SetTestSpeedReportColText()
        {
            try
            {
                DataGridViewCellStyle dgvStyle;
                dgvStyle = dv_testspeedreport.Columns["select"].DefaultCellStyle;
                // As with the message grid, only select leaves automatic sizing; the other columns
                // take the widths set below.
                dv_testspeedreport.Columns["select"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dv_testspeedreport.Columns["select"].HeaderText = "";
                dv_testspeedreport.Columns["select"].Width = 20;
                dgvStyle = dv_testspeedreport.Columns["ID"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["ID"].Visible = false;
                dgvStyle = dv_testspeedreport.Columns["ServerName"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["ServerName"].HeaderText = "名称";
                dv_testspeedreport.Columns["ServerName"].Width = 90;
                dgvStyle = dv_testspeedreport.Columns["IPAddress"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["IPAddress"].HeaderText = "地址";
                dv_testspeedreport.Columns["IPAddress"].Width = 155;

                dgvStyle = dv_testspeedreport.Columns["NetSpeed"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["NetSpeed"].HeaderText = "响应";
                dv_testspeedreport.Columns["NetSpeed"].Width = dv_testspeedreport.Font.Height * 4;
                dgvStyle = dv_testspeedreport.Columns["time"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["time"].Visible = false;
                dgvStyle = dv_testspeedreport.Columns["SpeedInfo"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeedreport.Columns["SpeedInfo"].HeaderText = "速度";
                dv_testspeedreport.Columns["SpeedInfo"].Width = dv_testspeedreport.Font.Height * 5;

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// teg:工作线程
        /// </summary>
        /// <param name="obj"></param>
        private void workReport(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                // Same probe loop as workMessage: normal mode skips the SafePort probe when
                // SafePort is not positive and counts that half as passed.
                ArrayList array = new ArrayList();
                bool issuccess = false;
                for (int i = 0; i < m_iTestSpeedcount; i++)
                {
                    DateTime now = DateTime.Now;
                    if (returnobj.RunMode == RunMode.Interrupt.ToString("d"))
                    {
                        TcpClient client = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                    }
                    else
                    {
                        bool issuccess1 = false;
                        bool issuccess2 = false;
                        // With SafePort at -1, as LoadIPListReport leaves it, only Port is probed
                        // and one sample per round is kept.
                        if (returnobj.SafePort > 0)
                        {
                            TcpClient client1 = new TcpClient();
                            try
                            {
                                now = DateTime.Now;
                                client1.Connect(returnobj.IP, returnobj.SafePort);
                                TimeSpan ts = DateTime.Now - now;
                                issuccess1 = true;
                                array.Add((int)ts.TotalMilliseconds);
                            }
                            catch (Exception)
                            {
                                TimeSpan ts = DateTime.Now - now;
                                array.Add((int)ts.TotalMilliseconds);
                            }
                            finally
                            {
                                try
                                {
                                    client1.GetStream().Close();
                                }
                                catch (Exception exx)
                                {
                                    Logger.wirte(exx);
                                }
                                try
                                {
                                    client1.Close();
                                }
                                catch (Exception exx)
                                {
                                    Logger.wirte(exx);
                                }
                            }
                        }
                        else
                        {
                            issuccess1 = true;
                        }
                        TcpClient client2 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client2.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess2 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client2.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client2.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                        // Both halves must pass for a normal-mode round to count.
                        if (issuccess1)
                        {
                            if (issuccess2)
                            {
                                issuccess = true;
                            }
                        }
                    }
                }
                if (issuccess)
                {
                    // Two normal rounds with samples 10, 14, 12 and 16 average to 13.
                    returnobj.time = this.Calculate(array);
                    returnobj.IsSuccess = issuccess;
                }
                else
                {
                    returnobj.IsSuccess = false;
                }
                // Passed to TestSpeedFunReport, which posts it to the UI thread.
                TestSpeedFunReport(returnobj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.IsSuccess = false;
                TestSpeedFunReport(returnobj);
            }
        }
        /// <summary>
        /// Ticks the left-clicked report row and unticks the others; the header row is ignored.
        /// </summary>
        private void dv_testspeedreport_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.Button == MouseButtons.Left)
                {
                    lock (dv_testspeedreport)
                    {
                        for (int i = 0; i < dv_testspeedreport.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedreport.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeedreport.Rows[i].Cells["select"].Value = true;

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// Same single-tick rule on double-click.
        /// </summary>
        private void dv_testspeedreport_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    lock (dv_testspeedreport)
                    {
                        for (int i = 0; i < dv_testspeedreport.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeedreport.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeedreport.Rows[i].Cells["select"].Value = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Replaces a sort on NetSpeed or SpeedInfo with a sort on the numeric time column,
        /// flipping the shared direction; the nested Sort re-enters with time as the sorted column
        /// and goes no further.
        /// </summary>
        private void dv_testspeedreport_Sorted(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            ListSortDirection ascending = ListSortDirection.Ascending;
            try
            {
                if (dgv.SortedColumn.Name.Equals("NetSpeed") || dgv.SortedColumn.Name.Equals("SpeedInfo"))
                {
                    if (timeSortorder.Equals(SortOrder.Ascending))
                    {
                        ascending = ListSortDirection.Ascending;
                        timeSortorder = SortOrder.Descending;
                    }
                    else
                    {
                        ascending = ListSortDirection.Descending;
                        timeSortorder = SortOrder.Ascending;
                    }
                    dgv.Sort(dgv.Columns["time"], ascending);
                }
                // Selects the ticked row again after sorting.
                lock (dv_testspeedreport)
                {
                    for (int i = 0; i < dv_testspeedreport.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeedreport.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeedreport.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }
        #endregion

        /// <summary>
        /// 加载数据表并显示
        /// </summary>
        private void InvokeLoadDataGrid()
        {
            // Runs on the UI thread, posted by LoadDataGrid during Load. Columns are added without
            // clearing the table first, so it builds the trade table once per form.
            try
            {
                m_dtTestSpeed.Columns.Add("select", typeof(bool));//规定选中列的数据类型Bool
                m_dtTestSpeed.Columns.Add("ID", typeof(int));
                m_dtTestSpeed.Columns.Add("ServerName", typeof(string));
                m_dtTestSpeed.Columns.Add("IPAddress", typeof(string));
                m_dtTestSpeed.Columns.Add("NetSpeed", typeof(string));
                m_dtTestSpeed.Columns.Add("time", typeof(int));
                m_dtTestSpeed.Columns.Add("SpeedInfo", typeof(string));
                // 将数据列表信息添加到分离连接内存表中
                int iRow = 0;
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                bool checkEnvKey = false;
                string szEnvironmentKey = "";
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                string[] strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);


                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // 将合法的环境编号放到列表中

                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }

                string temp = string.Empty;
                string serverList = hashSection["ServerList"].ToString();
                if (hashSection["ServerList"].ToString().IndexOf('|') != -1)
                {
                    string[] vServerList = hashSection["ServerList"].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    temp = vServerList[0];
                }
                else
                {
                    temp = hashSection["ServerList"].ToString();
                }

                // The saved trade choice is read from CurTelComServerNo_<environment>, the key
                // saveXml writes from the trade grid.
                string key = string.Format("{0}_{1}", "CurTelComServerNo", szEnvironmentKey);
                if (hashSection.ContainsKey(key))
                {
                    m_iLink = int.Parse(hashSection[key].ToString());
                }
                else
                {
                    m_iLink = 0;
                }
                // Clamped to 0 when negative or past the last server; with 5 servers a stored 7
                // becomes 0.
                if ((m_iLink + 1) > this.m_drIpAddressList.Count || m_iLink < 0)
                {
                    m_iLink = 0;
                }


                foreach (KeyValuePair<int, ServerInfo> kv in m_drIpAddressList)
                {
                    DataRow dr = m_dtTestSpeed.NewRow();
                    if (this.m_iLink == iRow)
                    {
                        dr["select"] = true;
                    }
                    else
                    {
                        dr["select"] = false;
                    }
                    // Row ID is the dictionary key testSpeed_Click sends with each worker, and the
                    // value saveXml and Del_GetVersionMethod read back.
                    dr["ID"] = iRow;
                    dr["ServerName"] = kv.Value.serverName.ToString();
                    dr["IPAddress"] = kv.Value.serveraddress.ToString();
                    dr["time"] = 0;
                    dr["NetSpeed"] = "";
                    dr["SpeedInfo"] = "";
                    m_dtTestSpeed.Rows.Add(dr);
                    iRow++;

                }
                dv_testspeed.DataSource = m_dtTestSpeed;
                if (dv_testspeed.RowCount > 0)
                {
                    // Selects the linked row so saveXml has a selected row to save even if the
                    // user never clicks.
                    dv_testspeed.Rows[m_iLink].Selected = true;
                }

                this.SetTestSpeedColText();

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 等待窗口句柄创建 线程通过 Control 的 BeginInvoke方法开始运行 如果句柄未创建 则抛出异常
        /// </summary>
        private void HandleCreated()
        {
            // Polls every 100 ms while the form is shown. All callers in this class run on pool
            // threads, so the UI thread is never blocked here. Once the form is closed its handle
            // does not come back, so it returns and the caller's BeginInvoke fails.
            while (!this.IsHandleCreated && this.Visible)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Pool-thread step of the Load sequence: waits for a handle, posts InvokeLoadDataGrid,
        /// then sets the event passed as obj. The event is set once the post is queued, not when
        /// the grid is built.
        /// </summary>
        private void LoadDataGrid(object obj)
        {
            AutoResetEvent sem = null;
            try
            {
                HandleCreated();
                CallbackLoadDataGrid dlg = new CallbackLoadDataGrid(InvokeLoadDataGrid);
                this.BeginInvoke(dlg);
                sem = (AutoResetEvent)obj;
                sem.Set();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                sem.Set();
            }

        }

        /// <summary>
        /// 设置表格列显示文本并美化表格
        /// </summary>
        private void SetTestSpeedColText()
        {
            try
            {
                DataGridViewCellStyle dgvStyle;
                // The trade grid has no fill sizing in the designer, so the widths below apply as
                // set; ID and time are hidden.
                dgvStyle = dv_testspeed.Columns["select"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;//设置选中列的单元格显示角度
                dv_testspeed.Columns["select"].HeaderText = "";
                dv_testspeed.Columns["select"].Width = 20;
                dgvStyle = dv_testspeed.Columns["ID"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["ID"].Visible = false;
                dgvStyle = dv_testspeed.Columns["ServerName"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["ServerName"].HeaderText = "名称";
                dv_testspeed.Columns["ServerName"].Width = 90;
                dgvStyle = dv_testspeed.Columns["IPAddress"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["IPAddress"].HeaderText = "地址";
                dv_testspeed.Columns["IPAddress"].Width = 155;
                dgvStyle = dv_testspeed.Columns["NetSpeed"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["NetSpeed"].HeaderText = "响应";
                // A 12-pixel font height gives 48 and 60 pixels for NetSpeed and SpeedInfo.
                dv_testspeed.Columns["NetSpeed"].Width = dv_testspeed.Font.Height * 4;
                dgvStyle = dv_testspeed.Columns["time"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["time"].Visible = false;
                dgvStyle = dv_testspeed.Columns["SpeedInfo"].DefaultCellStyle;
                dgvStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dv_testspeed.Columns["SpeedInfo"].HeaderText = "速度";
                dv_testspeed.Columns["SpeedInfo"].Width = dv_testspeed.Font.Height * 5;

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// teg:工作线程
        /// </summary>
        /// <param name="obj"></param>
        private void work(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                // Trade worker: same probe loop as workOther, always probing SafePort in normal
                // mode.
                ArrayList array = new ArrayList();
                bool issuccess = false;
                for (int i = 0; i < m_iTestSpeedcount; i++)
                {
                    DateTime now = DateTime.Now;
                    // RunMode holds the numeric text of a RunMode value as set by BindRunMode, so
                    // it is compared with Interrupt formatted the same way.
                    if (returnobj.RunMode == RunMode.Interrupt.ToString("d"))
                    {
                        TcpClient client = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                    }
                    else
                    {
                        bool issuccess1 = false;
                        bool issuccess2 = false;
                        TcpClient client1 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            // A sample is taken whether the connect succeeds or fails.
                            client1.Connect(returnobj.IP, returnobj.SafePort);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess1 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client1.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client1.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }

                        TcpClient client2 = new TcpClient();
                        try
                        {
                            now = DateTime.Now;
                            client2.Connect(returnobj.IP, returnobj.Port);
                            TimeSpan ts = DateTime.Now - now;
                            issuccess2 = true;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - now;
                            array.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client2.GetStream().Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                            try
                            {
                                client2.Close();
                            }
                            catch (Exception exx)
                            {
                                Logger.wirte(exx);
                            }
                        }
                        // A round passes only if SafePort and Port both connected.
                        if (issuccess1)
                        {
                            if (issuccess2)
                            {
                                issuccess = true;
                            }
                        }
                    }
                }
                if (issuccess)
                {
                    // Average over every sample through Calculate, including the durations of
                    // failed attempts.
                    returnobj.time = this.Calculate(array);
                    returnobj.IsSuccess = issuccess;
                }
                else
                {
                    returnobj.IsSuccess = false;
                }
                // Trade workers post their results one at a time under lockreturn; a worker
                // waiting in HandleCreated keeps the others waiting behind it.
                lock (lockreturn)
                {
                    TestSpeedFun(returnobj);
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.IsSuccess = false;
                // The failure path posts without the lock.
                TestSpeedFun(returnobj);
            }
        }

        // 回调函数 当工作线程计算结果准备完毕 调用该函数 显示值
        private void InvokeTestSpeed(returnParameter returnobj)
        {
            try
            {
                DataRow[] rows;

                // Runs on the UI thread and finds the trade row with the worker's ID; posting is
                // serialized in work, and this method takes no lock of its own.
                rows = m_dtTestSpeed.Select(string.Format("ID='{0}'", returnobj.ID));
                foreach (DataRow row in rows)
                {
                    if (returnobj.IsSuccess)
                    {
                        row["NetSpeed"] = string.Format("{0}ms", returnobj.time.ToString());
                        row["time"] = int.Parse(returnobj.time.ToString());
                        // Trade bands come from m_aSpeedRangeList, filled by LoadIPList; the first
                        // band with Range at or above the time gives the label.
                        foreach (SpeedRange o in m_aSpeedRangeList)
                        {
                            if (returnobj.time <= o.Range)
                            {
                                row["SpeedInfo"] = o.Info;
                                break;
                            }
                        }
                    }
                    else
                    {
                        row["NetSpeed"] = "失败";
                        row["time"] = -1;
                        row["SpeedInfo"] = "";
                    }
                }
                // Sets the event Loading waits on.
                returnobj.Semaphores.Set();
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                returnobj.Semaphores.Set();
            }

        }

        /// <summary>
        /// 计算平均值
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private long Calculate(ArrayList array)
        {
            // Integer mean of the samples: summed in a long and divided by the count with
            // truncation, so 10, 11 and 12 give 11, while 10 and 11 give 10. An empty list returns
            // 0 instead of dividing by zero.
            long sum = 0;
            foreach (int time in array)
            {
                sum += time;
            }
            if (array.Count == 0)
            {
                return 0;
            }
            else
            {
                return sum / array.Count;
            }
        }

        /// <summary>
        /// 加载完毕停止转圈
        /// </summary>
        /// <param name="bloading"></param>
        private void InvokeLoading(bool bloading)
        {
            try
            {
                // Trade spinner on or off, then every ticked row is selected again, as on the
                // other tabs.
                lc_loadtrade.Active = bloading;
                lc_loadtrade.Visible = bloading;
                lock (dv_testspeed)
                {
                    for (int i = 0; i < dv_testspeed.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeed.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeed.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Waits on each trade worker's event in list order, then posts InvokeLoading(false) to
        /// stop the spinner.
        /// </summary>
        private void Loading(object obj)
        {
            try
            {
                foreach (AutoResetEvent row in m_ltSemaphores)
                {
                    row.WaitOne();
                }
                HandleCreated();
                CallbackLoading sobj = InvokeLoading;
                this.BeginInvoke(sobj, obj);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Posts one trade result to InvokeTestSpeed on the UI thread; work calls it while holding
        /// lockreturn.
        /// </summary>
        private void TestSpeedFun(object obj)
        {
            returnParameter returnobj = (returnParameter)obj;
            try
            {
                HandleCreated();
                CallbackTestSpeed invokeObj = new CallbackTestSpeed(InvokeTestSpeed);
                this.BeginInvoke(invokeObj, returnobj);

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
                // With the form closed no result is shown; the wait in Loading is let go.
                returnobj.Semaphores.Set();
            }
        }

        /// <summary>
        /// 开始测试
        /// </summary>
        private void BeginTest()
        {
            try
            {
                DataRow[] rows;

                // Marks all trade rows as testing; the ID filter matches every row.
                rows = m_dtTestSpeed.Select("ID>'-1'");
                foreach (DataRow row in rows)
                {
                    row["NetSpeed"] = "测试中...";
                    row["SpeedInfo"] = "测试中...";
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// 开始测试下载
        /// </summary>
        private void testSpeed_Click()
        {
            try
            {
                this.BeginTest();

                this.InvokeLoading(true);
                // Drops the last run's events; each server with an address adds one below.
                m_ltSemaphores.Clear();
                foreach (KeyValuePair<int, ServerInfo> keyValuePair in m_drIpAddressList)
                {
                    if (!keyValuePair.Value.serveraddress.Equals(""))
                    {
                        returnParameter obj = new returnParameter();
                        m_ltSemaphores.Add(obj.Semaphores);
                        obj.ID = keyValuePair.Key;
                        obj.IP = keyValuePair.Value.serveraddress;
                        obj.Port = keyValuePair.Value.Port;
                        obj.SafePort = keyValuePair.Value.SafePort;
                        // Read on the UI thread per server; the key is the numeric text of a
                        // RunMode value.
                        EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[cbRunMode.SelectedIndex];
                        obj.RunMode = item.Key;
                        ThreadPool.QueueUserWorkItem(new WaitCallback(work), obj);
                    }

                }
                // Queued after all workers so Loading waits on the full list; false is the spinner
                // state it posts at the end.
                ThreadPool.QueueUserWorkItem(new WaitCallback(Loading), false);
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }

        /// <summary>
        /// Runs the speed test for the visible tab only; any tab other than money, message and
        /// report runs the trade test.
        /// </summary>
        private void bttest_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_moneysetup.Name))
                {
                    testSpeedOther_Click();
                }
                else if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_messagesetup.Name))
                {
                    testSpeedMessage_Click();
                }
                else if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_reportsetup.Name))
                {
                    testSpeedReport_Click();
                }
                else
                {
                    testSpeed_Click();
                }
                
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Trade grid version of the sort handler: sorts on text columns become a numeric sort on
        /// time in the direction from the shared toggle, then ticked rows are selected again.
        /// </summary>
        private void TestSpeedGridView_Sorted(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            ListSortDirection ascending = ListSortDirection.Ascending;
            try
            {
                if (dgv.SortedColumn.Name.Equals("NetSpeed") || dgv.SortedColumn.Name.Equals("SpeedInfo"))
                {
                    if (timeSortorder.Equals(SortOrder.Ascending))
                    {
                        ascending = ListSortDirection.Ascending;
                        timeSortorder = SortOrder.Descending;
                    }
                    else
                    {
                        ascending = ListSortDirection.Descending;
                        timeSortorder = SortOrder.Ascending;
                    }
                    dgv.Sort(dgv.Columns["time"], ascending);
                }
                lock (dv_testspeed)
                {
                    for (int i = 0; i < dv_testspeed.Rows.Count; i++)
                    {
                        if (bool.Parse(dv_testspeed.Rows[i].Cells["select"].Value.ToString()))
                        {
                            dv_testspeed.Rows[i].Selected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }

        }

        /// <summary>
        /// 得到版本协议
        /// </summary>
        private void TestLink()
        {
            try
            {
                // With version checking on, the version is reset to error before the query, so
                // until it is set again saveXml skips the three other tabs and InitPage would
                // leave them empty.
                if (GlobalInfo.g_oAnalyzeVersion.IsGetVersion)
                {
                    GlobalInfo.g_oServerVersion.enumVersion = emServerProtocolVersion.error;
                }
                lc_loadtrade.Active = true;
                lc_loadtrade.Visible = true;

                // Tabs, test button, run mode and proxy button stay disabled until UpdateVersion
                // runs on the UI thread, so the trade choice cannot change during the query.
                tbTestSpeed.Enabled = false;
                bttest.Enabled = false;
                cbRunMode.Enabled = false;
                btSetProxy.Enabled = false;

                Del_GetVersion dlg = new Del_GetVersion(Del_GetVersionMethod);
                // The delegate's BeginInvoke runs Del_GetVersionMethod on a pool thread and calls
                // Del_GetVersionMethod_CallBack when it returns, passing the delegate as state for
                // EndInvoke.
                dlg.BeginInvoke(new AsyncCallback(Del_GetVersionMethod_CallBack), dlg);
            }
            catch (Exception exx)
            {
                Logger.wirte(exx);
            }
        }

        /// <summary>
        /// Signature of the version query that TestLink runs asynchronously.
        /// </summary>
        delegate void Del_GetVersion();
        private void Del_GetVersionMethod()
        {
            // Uses only the first checked row. It moves TradeLibrary to that server and asks for
            // the protocol version when IsGetVersion is set. A non-empty msg is shown as a
            // warning. Every exception is logged here, so the completion callback always runs.
            try
            {
                for (int i = 0; i < dv_testspeed.Rows.Count; i++)
                {
                    if (bool.Parse(dv_testspeed.Rows[i].Cells["select"].Value.ToString()))
                    {
                        TradeLibrary oTradeLibrary = TradeLibrary.GetInstance();
                        // The row's ID, not its position, is passed, so a sorted grid still names
                        // the right server.
                        int iIndex = int.Parse(dv_testspeed.Rows[i].Cells["ID"].Value.ToString());
                        oTradeLibrary.SetCurrentServerNo(iIndex);
                        string msg = string.Empty;

                        if (GlobalInfo.g_oAnalyzeVersion.IsGetVersion)
                        {
                            oTradeLibrary.GetProtocolVersion(ref msg);
                        }

                        if (msg.Length == 0)
                        {
                            break;
                        }
                        else
                        {
                            MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Under Mono the box leaves this pool thread with the Windows Forms
                            // synchronization context, and a later post whose continuation runs
                            // here would be held until its timeout; it is dropped.
                            SynchronizationContext.SetSynchronizationContext(null);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// Completion callback on a pool thread: EndInvoke finishes the delegate call, then
        /// UpdateVersion is posted only if the form still has a handle.
        /// </summary>
        private void Del_GetVersionMethod_CallBack(IAsyncResult async)
        {
            Del_GetVersion dlg = (Del_GetVersion)async.AsyncState;
            dlg.EndInvoke(async);
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(UpdateVersion));
            }
        }
        /// <summary>
        /// UI-thread end of TestLink: hides the spinner, re-enables the controls and, with version
        /// checking on, rebuilds the other three tabs for the version now held in
        /// GlobalInfo.g_oServerVersion.
        /// </summary>
        private void UpdateVersion()
        {
            lc_loadtrade.Active = false;
            lc_loadtrade.Visible = false;

            tbTestSpeed.Enabled = true;
            bttest.Enabled = true;
            cbRunMode.Enabled = true;
            btSetProxy.Enabled = true;

            if (GlobalInfo.g_oAnalyzeVersion.IsGetVersion)
            {
                InitPage();
            }
        }

        /// <summary>
        /// 加载服务器对应的配置页面
        /// </summary>
        private void InitPage()
        {
            // version1 reads each tab's ConfigInfo branch, version2 and version3 read
            // ConfigInfo_1_0, and any other value, including error, leaves all three tabs empty.
            if (GlobalInfo.g_oServerVersion.enumVersion == emServerProtocolVersion.version1)
            {
                // Each loader fills its dictionary before the matching grid builder reads it; the
                // builder then restores the saved choice.
                LoadIPListMoney();
                LoadDataGridOther();

                LoadIPListMessage();
                LoadDataGridMessage();

                LoadIPListReport();
                LoadDataGridReport();
            }
            else if (GlobalInfo.g_oServerVersion.enumVersion == emServerProtocolVersion.version2 || GlobalInfo.g_oServerVersion.enumVersion == emServerProtocolVersion.version3)
            {
                LoadIPListMoney_1_0();
                LoadDataGridOther();

                LoadIPListMessage_1_0();
                LoadDataGridMessage();

                LoadIPListReport_1_0();
                LoadDataGridReport();
            }
            else
            {
                //清空所有
                m_drIpAddressListMoney.Clear();
                // The emptied dictionaries give tables with columns but no rows.
                LoadDataGridOther();

                m_drIpAddressListMessage.Clear();
                LoadDataGridMessage();

                m_drIpAddressListReport.Clear();
                LoadDataGridReport();
            }
        }

        /// <summary>
        /// 切换页面时选中已勾选的行
        /// </summary>
        private void tbTestSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs re-highlights the checked row of the tab shown, so what is saved
            // matches the checkbox. A grid shown for the first time binds its table anew and
            // loses its column texts, so they are set again.
            try
            {
                if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_moneysetup.Name))
                {
                    SetTestSpeedOtherColText();
                    SelectCheckedRow(dv_testspeedmoney);
                }
                else if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_messagesetup.Name))
                {
                    SetTestSpeedMessageColText();
                    SelectCheckedRow(dv_testspeedmessage);
                }
                else if (this.tbTestSpeed.SelectedTab.Name.Equals(this.tp_reportsetup.Name))
                {
                    SetTestSpeedReportColText();
                    SelectCheckedRow(dv_testspeedreport);
                }
                else
                {
                    SelectCheckedRow(dv_testspeed);
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        /// <summary>
        /// Clears the grid's selection and selects only the first ticked row; a grid with no ticked
        /// row keeps its current selection. The lock is on the grid object, the same one the click
        /// and sort handlers use.
        /// </summary>
        private void SelectCheckedRow(DataGridView dgv)
        {
            lock (dgv)
            {
                for (int i = 0; i < dgv.Rows.Count; i++)
                {
                    if (bool.Parse(dgv.Rows[i].Cells["select"].Value.ToString()))
                    {
                        dgv.ClearSelection();
                        dgv.Rows[i].Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A left click on a trade row ticks it, stores its position in m_iSelect and starts
        /// TestLink; every such click, even on the row already ticked, runs a new version query.
        /// </summary>
        private void dv_testspeed_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1 && e.Button == MouseButtons.Left)
                {
                    lock (dv_testspeed)
                    {
                        for (int i = 0; i < dv_testspeed.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeed.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                m_iSelect = i;
                                dv_testspeed.Rows[i].Cells["select"].Value = true;

                            }
                        }
                    }
                    // TestLink disables the tab control and with it this grid until the query
                    // returns, so no second query can start from here meanwhile.
                    TestLink();
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }
        /// <summary>
        /// A double-click ticks the row but starts no version query; for a left button the
        /// mouse-down of the same click has already started one.
        /// </summary>
        private void TestSpeedGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex != -1)
                {
                    lock (dv_testspeed)
                    {
                        for (int i = 0; i < dv_testspeed.Rows.Count; i++)
                        {
                            if (i != e.RowIndex)
                            {
                                dv_testspeed.Rows[i].Cells["select"].Value = false;
                            }
                            else
                            {
                                dv_testspeed.Rows[i].Cells["select"].Value = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
        }

        #region 按钮事件
        /// <summary>
        /// Builds the controls, then fills the run mode list; the configuration is read later, in
        /// SetNetWork_Load.
        /// </summary>
        public SetNetWork()
        {
            InitializeComponent();
            BindRunMode();
        }
        /// <summary>
        /// Two run modes, Normal first and Interrupt second, each keyed by the numeric text of its
        /// enum value; index 0 stays selected until Load finds the configured mode.
        /// </summary>
        private void BindRunMode()
        {
            try
            {
                cbRunMode.Items.Clear();
                EnvCBListItem normal = new EnvCBListItem(RunMode.Normal.ToString("d"), "普通模式");
                EnvCBListItem interrupt = new EnvCBListItem(RunMode.Interrupt.ToString("d"), "兼容模式");
                cbRunMode.Items.Add(normal);
                cbRunMode.Items.Add(interrupt);
                cbRunMode.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                Logger.wirte(e);
            }
        }
        /// <summary>
        /// Opens SetProxyServer and compares the text of Proxy.ini, read from the working
        /// directory, before and after. A missing file reads as empty text, so creating or deleting
        /// it also counts as a change; only a change rebuilds the proxy and re-runs the version
        /// query.
        /// </summary>
        private void btSetProxy_Click(object sender, EventArgs e)
        {
            try
            {
                string oldProxy = string.Empty;
                if (File.Exists("Proxy.ini"))
                {
                    StreamReader oSreader = new StreamReader("Proxy.ini");
                    oldProxy = oSreader.ReadToEnd();
                    oSreader.Close();
                }
                SetProxyServer sps = new SetProxyServer();
                sps.ShowDialog();
                string currProxy = string.Empty;
                if (File.Exists("Proxy.ini"))
                {
                    StreamReader oSreader = new StreamReader("Proxy.ini");
                    currProxy = oSreader.ReadToEnd();
                    oSreader.Close();
                }
                if (!oldProxy.Equals(currProxy))
                {
                    try
                    {
                        GlobalInfo.g_oWebProxy = GlobalInfo.GetWebProxy();
                        if (GlobalInfo.g_oWebProxy == null)
                        {
                            // With no configured proxy it falls back to the system proxy; any
                            // error here leaves g_oWebProxy null.
                            GlobalInfo.g_oWebProxy = System.Net.WebRequest.GetSystemWebProxy();
                            GlobalInfo.g_oWebProxy.ToString();
                        }
                    }
                    catch
                    {
                        GlobalInfo.g_oWebProxy = null;
                    }
                    // Switches to the trade tab so its spinner is visible while TestLink runs.
                    this.tbTestSpeed.SelectTab(this.tp_tradesetup);
                    TestLink();
                    isUpdate = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }

        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtOK_Click(object sender, EventArgs e)
        {
            try
            {
                // saveXml reports and swallows its own errors, so the dialog closes with OK even
                // when saving failed.
                saveXml();
                if (GlobalInfo.g_oAnalyzeVersion.IsGetVersion)
                {
                    GlobalInfo.g_oServerVersion.enumVersion = emServerProtocolVersion.error;//清空阶段性判断
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                                 "系统错误",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Same result as pressing Esc, since the designer makes btCancel the form's CancelButton.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Saves without closing; isApply is set afterwards whether or not saveXml hit an error,
        /// because it handles its own.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            try
            {
                saveXml();
                isApply = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                                 "系统错误",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 保存用户输入的配置信息到配置文件
        /// </summary>
        private void saveXml()
        {
            try
            {
                // Writes into the Systems section through updateValue: the run mode, the trade
                // server ID and, when a protocol version is known, the money, message and report
                // IDs.
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                bool checkEnvKey = false;
                string szEnvironmentKey = "";
                // 读取环境字符串
                string szEnvList = hashSection["Envrionment"].ToString();
                string[] strlist = szEnvList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // 将合法的环境编号放到列表中
                if (null != hashSection["CurEnvironmentKey"])
                {
                    szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                }
                // Resolves the environment key exactly like the loaders, so the keys written here
                // are the ones they read back.
                foreach (string s in strlist)
                {
                    string szKey = s.Split(':')[1];
                    if (szEnvironmentKey.Equals(szKey))
                    {
                        checkEnvKey = true;
                        break;
                    }
                }
                if (!checkEnvKey)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                // The run mode key is the numeric RunMode text supplied by BindRunMode.
                string szRunMode = ((EnvCBListItem)cbRunMode.SelectedItem).Key;
                Global.Plugins.ConfigurationInfo.updateValue("Systems", "RunMode", szRunMode);
                string serverVal = string.Empty;
                // Uses the highlighted row, not the tick; clicks select and tick the same row, and
                // the grid builders and SelectCheckedRow keep the two aligned.
                if (dv_testspeed.SelectedRows.Count > 0)
                {
                    serverVal = dv_testspeed.SelectedRows[0].Cells["ID"].Value.ToString();
                    // Saved as the ID under CurTelComServerNo_<environment>, for example
                    // CurTelComServerNo_DefaultEnvironment = 2, the key the loaders read back.
                    Global.Plugins.ConfigurationInfo.updateValue("Systems", string.Format("{0}_{1}", "CurTelComServerNo", szEnvironmentKey), serverVal);
                }
                // With the version at error, as after TestLink reset it or before any query, the
                // other three tabs are not saved and their stored choices stay as they were.
                if (GlobalInfo.g_oServerVersion.enumVersion != emServerProtocolVersion.error)
                {
                    if (dv_testspeedmoney.SelectedRows.Count > 0)
                    {
                        serverVal = dv_testspeedmoney.SelectedRows[0].Cells["ID"].Value.ToString();
                        Global.Plugins.ConfigurationInfo.updateValue("Systems", string.Format("{0}_{1}", "CurTelComServerNoMoney", szEnvironmentKey), serverVal);
                    }
                    if (dv_testspeedmessage.SelectedRows.Count > 0)
                    {
                        serverVal = dv_testspeedmessage.SelectedRows[0].Cells["ID"].Value.ToString();
                        Global.Plugins.ConfigurationInfo.updateValue("Systems", string.Format("{0}_{1}", "CurTelComServerNoMessage", szEnvironmentKey), serverVal);
                    }
                    if (dv_testspeedreport.SelectedRows.Count > 0)
                    {
                        serverVal = dv_testspeedreport.SelectedRows[0].Cells["ID"].Value.ToString();
                        Global.Plugins.ConfigurationInfo.updateValue("Systems", string.Format("{0}_{1}", "CurTelComServerNoReport", szEnvironmentKey), serverVal);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                                 "系统错误",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }

        }
        #endregion

        #region 页面初始化

        private void SetNetWork_Load(object sender, EventArgs e)
        {
            try
            {
                // Form and trade labels come from the resource manager; the money, message and
                // report tab titles and info labels are fixed text set below.
                Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_BTSETNETWORK");
                BtOK.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_BTOK");
                btCancel.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_BTCANCEL");
                btApply.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_BTAPPLY");
                btSetProxy.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_BTSETPROXY");
                gbServerType.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_GBSERVERTYPE");
                bttest.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_TEST_SPEED");
                Icon = (Icon)GlobalInfo.g_oMELNOTORResourceManager.GetObject("Setup.ico");

                this.tbTestSpeed.TabPages["tp_tradesetup"].Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_NW_TRADE");
                this.tbTestSpeed.TabPages["tp_moneysetup"].Text = "出入金";
                this.lb_infomoney.Text = "选择出入金系统服务器链路";
                this.tbTestSpeed.TabPages["tp_messagesetup"].Text = "公告";
                this.tbTestSpeed.TabPages["tp_reportsetup"].Text = "报表";
                // 加载配置文件
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                lb_tradeinfo.Text = GlobalInfo.g_oMELNOTORResourceManager.GetString("PMESStr_NW_LB_TRADEINFO");
                this.lb_infomessage.Text = "选择公告系统服务器链路";
                this.lb_inforeport.Text = "选择报表系统服务器链路";

                Tools.StrToInt((string)hashSection["CurServer"]);

                // 初始化IP列表
                LoadIPList();

                // 绑定IP列表数据到Grid
                m_oSemaphores = new AutoResetEvent(true);
                // The trade grid is bound through a pool thread that posts InvokeLoadDataGrid back
                // to this UI thread; the event starts signaled, so the WaitOne below returns at
                // once and the grid is built once this thread next processes messages, normally
                // after Load returns.
                WaitCallback oLoadDataGrid = new WaitCallback(LoadDataGrid);
                ThreadPool.QueueUserWorkItem(oLoadDataGrid, m_oSemaphores);
                m_oSemaphores.WaitOne();
                // InitPage uses the protocol version already in GlobalInfo.g_oServerVersion; with
                // error there the three other tabs stay empty until a trade-row click runs
                // TestLink.
                InitPage();
                // RunMode must exist in Systems, or the ToString call throws into the catch; the
                // match below ignores case, and an unknown value leaves Normal selected.
                string szRunModestr = hashSection["RunMode"].ToString();
                for (int i = 0; i < cbRunMode.Items.Count; i++)
                {
                    EnvCBListItem item = (EnvCBListItem)cbRunMode.Items[i];
                    if (item.Key.ToLower().CompareTo(szRunModestr.ToLower()) == 0)
                    {
                        cbRunMode.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                                 "系统错误",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }
        #endregion


        #region service选择页



        /// <summary>
        /// Only raises isUpdate, the flag btSetProxy_Click also raises after a proxy change.
        /// </summary>
        private void rbServerNet_CheckedChanged(object sender, EventArgs e)
        {
            isUpdate = true;
        }

        private void rbServerTel_CheckedChanged(object sender, EventArgs e)
        {
            isUpdate = true;
        }

        #endregion
    }
}
