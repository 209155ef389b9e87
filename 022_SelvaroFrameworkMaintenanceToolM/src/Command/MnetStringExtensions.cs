using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// rcvCommand.Mid(start, length) as MnetCommandsAnalyzer.Mnet calls it: the 1-based Strings.Mid.
    /// </summary>
    internal static class MnetStringExtensions
    {
        public static string Mid(this string value, int start, int length)
        {
            return Strings.Mid(value, start, length);
        }
    }
}
