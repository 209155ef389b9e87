namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Graph
{
    /// <summary>
    /// One cycle's operation data that a chart series reads its value from (TestRunSupport.OpeData).
    /// </summary>
    public abstract class AbsOpeData
    {
    }
}
