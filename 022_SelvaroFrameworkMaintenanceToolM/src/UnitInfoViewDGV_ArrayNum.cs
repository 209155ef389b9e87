namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IU表示タブに表示するDataGridView列番号. Only UnitInfoViewDGV_ArrayNumModel names it, as the type of
    /// its EnumModel; no column is named anywhere in the checkout (the grid is in the tool), so none is
    /// declared.
    /// </summary>
    public enum UnitInfoViewDGV_ArrayNum
    {
    }
}
