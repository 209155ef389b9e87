namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// VB種別 (callers pass it on as a number; no member is named)
    /// </summary>
    public enum eVBKind
    {

    }
}
