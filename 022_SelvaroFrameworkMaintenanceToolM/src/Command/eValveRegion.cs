namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 弁の部位 (OP2 of the valve reply, read as a decimal number; values chosen)
    /// </summary>
    public enum eValveRegion
    {
        Null1 = 0,
        SV5b = 1,
        SV8 = 2,
    }
}
