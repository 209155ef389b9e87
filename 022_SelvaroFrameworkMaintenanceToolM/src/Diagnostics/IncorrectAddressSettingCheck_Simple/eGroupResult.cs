namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary>
    /// Result of checking one group (IascSimple_GroupInfo.Result): none yet, finished OK or NG, or aborted.
    /// </summary>
    public enum eGroupResult
    {
        _None,
        Finished_OK,
        Finished_NG,
        Aborded,
    }
}
