// Stand-in for TradeLibrary, the outside trade library: only the calls SetNetWork makes. It asks
// the chosen trade server of the Trade plugin config for its protocol version over HTTP (the path
// /version, answered with the version's name, such as version2).
using System;
using System.Collections;
using System.Xml;
using PluginInterface;
using SysFrame;

namespace HttpTrade.Zenvovel.MEBS.Lib
{
    public class TradeLibrary
    {
        private static TradeLibrary s_oTradeLibrary = new TradeLibrary();

        private int m_iCurrentServerNo;

        public static TradeLibrary GetInstance()
        {
            return s_oTradeLibrary;
        }

        /// <summary>
        /// The position of the server in the Trade plugin config's list of the current environment.
        /// </summary>
        public void SetCurrentServerNo(int iServerNo)
        {
            m_iCurrentServerNo = iServerNo;
        }

        /// <summary>
        /// Leaves the server's version in GlobalInfo.g_oServerVersion.enumVersion; on a failure msg
        /// gets the reason and the version is not changed.
        /// </summary>
        public void GetProtocolVersion(ref string msg)
        {
            try
            {
                Hashtable hashSection = Global.Plugins.ConfigurationInfo.getSection("Systems");
                // The environment as SetNetWork resolves it: a key listed in Envrionment
                // (name:key|name:key), else DefaultEnvironment.
                string szEnvironmentKey = (string)hashSection["CurEnvironmentKey"];
                if (szEnvironmentKey == null || ("|" + hashSection["Envrionment"] + "|").IndexOf(":" + szEnvironmentKey + "|") < 0)
                {
                    szEnvironmentKey = "DefaultEnvironment";
                }
                XmlDocument xDoc = ((PluginConfigInfo)Global.Plugins.HtConfigInfo["Trade"]).XmlDoc;
                XmlNode xServer = xDoc.SelectSingleNode(string.Format("Root/{0}/ConfigInfo/AllTelecomServer", szEnvironmentKey)).ChildNodes[m_iCurrentServerNo];
                string szUrl = string.Format("http://{0}:{1}/version", xServer.SelectSingleNode("IPAddress").InnerText, xServer.SelectSingleNode("Port").InnerText);
                string szReply;
                string szError;
                if (!CSendHttpPost.GetInstance().SendHttpWebPost(szUrl, string.Empty, out szReply, out szError))
                {
                    msg = szError;
                    return;
                }
                GlobalInfo.g_oServerVersion.enumVersion = (emServerProtocolVersion)Enum.Parse(typeof(emServerProtocolVersion), szReply.Trim());
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
        }
    }
}
