using System.Xml;

namespace PluginInterface
{
    /// <summary>
    /// One plugin's configuration, its Plugins/&lt;name&gt;.xml file.
    /// </summary>
    public class PluginConfigInfo
    {
        public XmlDocument XmlDoc = new XmlDocument();
    }
}
