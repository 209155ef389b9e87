namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Setting groups of the initial-setting item tables (HWHPInitializeSettingItemTableReferencer, FreezerInitializeSetting).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared, numbered in the order given.</remarks>
    public enum HWHPInitialSettingGroups
    {
        DriveOperationSetting,
        SystemSetting,
    }
}
