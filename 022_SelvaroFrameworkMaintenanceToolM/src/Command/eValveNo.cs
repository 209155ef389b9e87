namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LEV番号 (callers pass it on as a number; no member is named)
    /// </summary>
    public enum eValveNo
    {

    }
}
