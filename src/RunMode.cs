namespace SysFrame
{
    /// <summary>
    /// 运行模式: Normal probes SafePort and Port, Interrupt (兼容模式) only Port. Keys are the
    /// decimal values, ToString("d").
    /// </summary>
    public enum RunMode
    {
        Normal = 0,
        Interrupt = 1
    }
}
