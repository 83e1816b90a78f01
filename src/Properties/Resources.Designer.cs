namespace SysFrame.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the captions, the icon Setup.ico and the emergency
    /// announcement request.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("SysFrame.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The request EmergencyProclamationForm posts to the announcement URL.
        /// </summary>
        internal static string xml_request
        {
            get
            {
                return ResourceManager.GetString("xml_request");
            }
        }
    }
}
