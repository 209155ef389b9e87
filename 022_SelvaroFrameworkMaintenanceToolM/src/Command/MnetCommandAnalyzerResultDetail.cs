namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// コマンド応答判定の詳細 (why MnetCommand.CheckResponse gave NG_NoAnswer or NG_BadAnswer)
    /// </summary>
    public enum MnetCommandAnalyzerResultDetail
    {
        Unknown,
        NoAnswer_NoResponse,
        NoAnswer_Unexpected,
        BadAnswer_Unparsable,
        BadAnswer_Unavailable,
    }
}
