namespace SysFrame
{
    /// <summary>
    /// Whether the program asks the chosen trade server for its protocol version.
    /// </summary>
    public class AnalyzeVersion
    {
        public bool IsGetVersion = true;
    }
}
