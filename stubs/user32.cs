// Stand-in for the two Windows (user32) calls WinSendMessage makes, the main-window lookup and
// SendMessage: Mono has no user32. It reaches the windows of this process and nothing outside it.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SysFrame.util
{
    internal static class user32
    {
        /// <summary>
        /// The main window of the process: its first visible form without an owner; IntPtr.Zero
        /// for another process, or when it shows none.
        /// </summary>
        public static IntPtr FindMainWindow(int iProcessId)
        {
            if (iProcessId != Process.GetCurrentProcess().Id)
            {
                return IntPtr.Zero;
            }
            foreach (Form oForm in Application.OpenForms)
            {
                if (oForm.Visible && oForm.Owner == null)
                {
                    return oForm.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Delivers the message to the window's WndProc on the window's own thread and returns its
        /// result; 0 for a handle that is no window of this process.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int iMsg, IntPtr wParam, ref CopyDataStruct lParam)
        {
            Control oControl = Control.FromHandle(hWnd);
            if (oControl == null)
            {
                return IntPtr.Zero;
            }
            IntPtr pData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyDataStruct)));
            try
            {
                Marshal.StructureToPtr(lParam, pData, false);
                Message m = Message.Create(hWnd, iMsg, wParam, pData);
                MethodInvoker dlg = delegate { oControl.WindowTarget.OnMessage(ref m); };
                if (oControl.InvokeRequired)
                {
                    oControl.Invoke(dlg);
                }
                else
                {
                    dlg();
                }
                return m.Result;
            }
            finally
            {
                Marshal.DestroyStructure(pData, typeof(CopyDataStruct));
                Marshal.FreeHGlobal(pData);
            }
        }
    }
}
