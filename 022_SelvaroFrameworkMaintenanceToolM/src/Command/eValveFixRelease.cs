namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 弁の固定/解除 (OP5 of the valve-opening reply, read as a decimal number; values chosen)
    /// </summary>
    public enum eValveFixRelease
    {
        Release = 0,
        Fix = 1,
    }
}
