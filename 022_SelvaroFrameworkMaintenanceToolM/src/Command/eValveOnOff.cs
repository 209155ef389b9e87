namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 弁の開閉 (OP3 of the valve reply, read as a decimal number; value chosen)
    /// </summary>
    public enum eValveOnOff
    {
        OFF = 0,
    }
}
