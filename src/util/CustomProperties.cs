using System.Collections;
using System.Xml;

namespace SysFrame.util
{
    /// <summary>
    /// 配置文件: the settings store. Each section is an element under the root, each entry an
    /// &lt;add key="..." value="..." /&gt; in it. updateValue writes the file at once.
    /// </summary>
    public class CustomProperties
    {
        private object m_lockData = new object();

        private string m_szFileName = string.Empty;

        private XmlDocument m_xmlDoc = new XmlDocument();

        public void Load(string szFileName)
        {
            lock (m_lockData)
            {
                m_xmlDoc.Load(szFileName);
                m_szFileName = szFileName;
            }
        }

        /// <summary>
        /// The entries of a section, key to value; empty for a section the file does not have.
        /// </summary>
        public Hashtable getSection(string szSection)
        {
            Hashtable hashSection = new Hashtable();
            lock (m_lockData)
            {
                XmlNode xSection = m_xmlDoc.DocumentElement.SelectSingleNode(szSection);
                if (xSection != null)
                {
                    foreach (XmlElement elm in xSection.SelectNodes("add"))
                    {
                        hashSection[elm.GetAttribute("key")] = elm.GetAttribute("value");
                    }
                }
            }
            return hashSection;
        }

        /// <summary>
        /// Sets the entry, adding it when absent, and saves the file.
        /// </summary>
        public void updateValue(string szSection, string szKey, string szValue)
        {
            lock (m_lockData)
            {
                XmlNode xSection = m_xmlDoc.DocumentElement.SelectSingleNode(szSection);
                XmlElement elmEntry = null;
                foreach (XmlElement elm in xSection.SelectNodes("add"))
                {
                    if (elm.GetAttribute("key").Equals(szKey))
                    {
                        elmEntry = elm;
                    }
                }
                if (elmEntry == null)
                {
                    elmEntry = m_xmlDoc.CreateElement("add");
                    elmEntry.SetAttribute("key", szKey);
                    xSection.AppendChild(elmEntry);
                }
                elmEntry.SetAttribute("value", szValue);
                m_xmlDoc.Save(m_szFileName);
            }
        }
    }
}
