/*
 * Process-wide static state (plugin services, an untyped argument table and custom properties)
 * that is created once, on first use of the class.
 */
using System.Collections;

namespace SysFrame
{
   public class Global
{
        public static PluginServices Plugins = new PluginServices();
        public static Hashtable htArgs = new Hashtable();

        public static SysFrame.util.CustomProperties cProperties = new SysFrame.util.CustomProperties();
    }
}
