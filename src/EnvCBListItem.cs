namespace SysFrame
{
    /// <summary>
    /// A combo box item: a key, shown by its text.
    /// </summary>
    public class EnvCBListItem
    {
        private string m_szKey;
        private string m_szText;

        public EnvCBListItem(string szKey, string szText)
        {
            m_szKey = szKey;
            m_szText = szText;
        }

        public string Key
        {
            get
            {
                return m_szKey;
            }
        }

        public override string ToString()
        {
            return m_szText;
        }
    }
}
