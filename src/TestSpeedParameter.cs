namespace SysFrame
{
    /// <summary>
    /// Created by the grid loaders of SetNetWork, which use nothing of it.
    /// </summary>
    public class TestSpeedParameter
    {
    }
}
