// Stand-in for ToolsLibrary.Logger and ToolsLibrary.MsgType, part of the outside library
// ToolsLibrary: only the members the program calls. Appends time-stamped lines to SysFrame.log in
// the working directory.
using System;
using System.IO;

namespace ToolsLibrary
{
    public enum MsgType
    {
        ERROR,
        Error
    }

    public class Logger
    {
        private static object s_lockFile = new object();

        public static void wirte(MsgType type, string szMessage)
        {
            Append(type + " " + szMessage);
        }

        public static void wirte(Exception ex)
        {
            Append(ex.ToString());
        }

        private static void Append(string szText)
        {
            try
            {
                lock (s_lockFile)
                {
                    File.AppendAllText("SysFrame.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + szText + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
