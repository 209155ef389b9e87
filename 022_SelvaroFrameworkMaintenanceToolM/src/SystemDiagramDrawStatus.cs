namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 系統図の描画状態. Declared from SystemDiagram and SystemDiagramSeries (a series starts as
    /// CanDrawing; the diagram marks it Unretrieval or Uncorrespondence).
    /// </summary>
    public enum SystemDiagramDrawStatus
    {
        CanDrawing,
        Unretrieval,
        Uncorrespondence,
    }
}
