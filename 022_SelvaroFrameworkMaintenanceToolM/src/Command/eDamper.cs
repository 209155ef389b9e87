namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ダンパ制御 (OP1 of the damper reply; SetDamper writes the number; value chosen: not in the checkout)
    /// </summary>
    public enum eDamper
    {
        Lossnay = 0,
    }
}
