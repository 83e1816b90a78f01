namespace SysFrame.util
{
    public class GlobalConstants
    {
        /// <summary>
        /// Windows message that carries a CopyDataStruct to another window.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
    }
}
