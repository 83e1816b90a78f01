using System;
using System.Runtime.InteropServices;

namespace SysFrame.util
{
    /// <summary>
    /// The COPYDATASTRUCT of WM_COPYDATA, its data a text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopyDataStruct
    {
        public IntPtr dwData;
        /// <summary>
        /// Length of the text in bytes, its terminating zero included.
        /// </summary>
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string str;
    }
}
