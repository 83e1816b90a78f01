// Stand-in for ToolsLibrary.Tools, part of the outside library ToolsLibrary: only StrToInt.
namespace ToolsLibrary
{
    public class Tools
    {
        /// <summary>
        /// The number, or 0 for null or a text that is not a number.
        /// </summary>
        public static int StrToInt(string szValue)
        {
            int iValue;
            return int.TryParse(szValue, out iValue) ? iValue : 0;
        }
    }
}
