using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Resources;

namespace SysFrame
{
    /// <summary>
    /// 全局信息: the program's resources, the protocol version state of the chosen trade server
    /// and the web proxy that every HTTP post goes through.
    /// </summary>
    public class GlobalInfo
    {
        /// <summary>
        /// Captions and the icon Setup.ico, from Properties/Resources.resx.
        /// </summary>
        public static ResourceManager g_oMELNOTORResourceManager = SysFrame.Properties.Resources.ResourceManager;

        public static AnalyzeVersion g_oAnalyzeVersion = new AnalyzeVersion();

        /// <summary>
        /// Protocol version of the chosen trade server; error until a server has answered.
        /// </summary>
        public static ServerProtocolVersion g_oServerVersion = new ServerProtocolVersion();

        /// <summary>
        /// Proxy for CSendHttpPost; null sends the posts straight to the server.
        /// </summary>
        public static IWebProxy g_oWebProxy = null;

        /// <summary>
        /// Entries of Proxy.ini in the working directory (Address, Port, UserName, Password), or
        /// null when there is no Proxy.ini, that is when no proxy is set.
        /// </summary>
        public static Dictionary<string, string> ReadProxyIni()
        {
            if (!File.Exists("Proxy.ini"))
            {
                return null;
            }
            Dictionary<string, string> dicProxy = new Dictionary<string, string>();
            foreach (string szLine in File.ReadAllLines("Proxy.ini"))
            {
                int iIndex = szLine.IndexOf('=');
                if (iIndex > 0)
                {
                    dicProxy[szLine.Substring(0, iIndex).Trim()] = szLine.Substring(iIndex + 1).Trim();
                }
            }
            return dicProxy;
        }

        /// <summary>
        /// A WebProxy for the address and port in Proxy.ini, with credentials when a user name is
        /// given; null when there is no Proxy.ini.
        /// </summary>
        public static IWebProxy GetWebProxy()
        {
            Dictionary<string, string> dicProxy = ReadProxyIni();
            if (dicProxy == null)
            {
                return null;
            }
            WebProxy oProxy = new WebProxy(dicProxy["Address"], int.Parse(dicProxy["Port"]));
            if (dicProxy.ContainsKey("UserName") && dicProxy["UserName"].Length > 0)
            {
                oProxy.Credentials = new NetworkCredential(dicProxy["UserName"], dicProxy["Password"]);
            }
            return oProxy;
        }
    }
}
