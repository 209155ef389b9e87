namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 起動回数の部品 (one decimal digit of the start-count and running-time commands; values chosen)
    /// </summary>
    public enum eStartupCountParts
    {
        Comp1 = 1,
        Comp2 = 2,
        Pump1 = 3,
    }
}
