using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    /// <summary>
    /// メッセージ表示文字列 by message code (MnetCommandsAnalyzer shows "E20025" for an item the unit does
    /// not use). The message table is not in the checkout: the text is what the library's resource
    /// table holds under the code, null where it holds none.
    /// </summary>
    public static class BralefenMessage
    {
        public static string DispMessage(string messageCode)
        {
            return Resources.ResourceManager.GetString(messageCode, Resources.Culture);
        }
    }
}
