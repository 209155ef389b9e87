namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 固定/解除 (OP1 of the valve reply, read as a decimal number; values chosen)
    /// </summary>
    public enum eFixRelease
    {
        Null1 = 0,
        Fix = 1,
    }
}
