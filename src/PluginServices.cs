using System.Collections;
using System.IO;
using PluginInterface;

namespace SysFrame
{
    /// <summary>
    /// The settings store and the plugin configs.
    /// </summary>
    public class PluginServices
    {
        /// <summary>
        /// Plugin name (Trade, Message, BankInterface, Report) to its PluginConfigInfo.
        /// </summary>
        public Hashtable HtConfigInfo = new Hashtable();

        /// <summary>
        /// The settings store, the same one Global.cProperties holds.
        /// </summary>
        public SysFrame.util.CustomProperties ConfigurationInfo
        {
            get
            {
                return Global.cProperties;
            }
        }

        /// <summary>
        /// Loads each .xml file of the folder as the config of the plugin of that name.
        /// </summary>
        public void LoadConfigInfo(string szPath)
        {
            foreach (string szFile in Directory.GetFiles(szPath, "*.xml"))
            {
                PluginConfigInfo info = new PluginConfigInfo();
                info.XmlDoc.Load(szFile);
                HtConfigInfo[Path.GetFileNameWithoutExtension(szFile)] = info;
            }
        }
    }
}
