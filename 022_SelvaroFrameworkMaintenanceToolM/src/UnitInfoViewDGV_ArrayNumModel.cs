#region using

using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

#endregion

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>IU表示タブに表示するDataGridView列番号Model</summary>
    public class UnitInfoViewDGV_ArrayNumModel : EnumModel<UnitInfoViewDGV_ArrayNum>
    {
    }
}
