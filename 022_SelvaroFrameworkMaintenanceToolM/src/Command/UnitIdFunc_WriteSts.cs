// Declared nowhere in the checkout. UnitAttribute stores it in the database as a number and reads
// it back by a cast: No is 0 (the state before any reply), then Factory and Market.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>機種名・製造番号の反映・入力可否</summary>
    public enum UnitIdFunc_WriteSts
    {
        No,
        Factory,
        Market,
    }
}
