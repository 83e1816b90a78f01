using System;
using System.Diagnostics;
using System.Text;
using ToolsLibrary;

namespace SysFrame.util
{
    /// <summary>
    /// Sends a text to the main window of other processes with WM_COPYDATA.
    /// </summary>
    public class WinSendMessage
    {
        /// <summary>
        /// Sends the text to the main window of each process of that name. True once it was sent
        /// to one; false when there is no such process or no main window.
        /// </summary>
        public static bool SendMessageByProcessName(string szProcessName, string szText, IntPtr hWndFrom)
        {
            bool bResult = false;
            try
            {
                foreach (Process oProcess in Process.GetProcessesByName(szProcessName))
                {
                    IntPtr hWnd = user32.FindMainWindow(oProcess.Id);
                    if (hWnd == IntPtr.Zero)
                    {
                        continue;
                    }
                    CopyDataStruct cds = new CopyDataStruct();
                    cds.dwData = IntPtr.Zero;
                    cds.cbData = Encoding.Default.GetBytes(szText).Length + 1;
                    cds.str = szText;
                    user32.SendMessage(hWnd, GlobalConstants.WM_COPYDATA, hWndFrom, ref cds);
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(ex);
            }
            return bResult;
        }
    }
}
