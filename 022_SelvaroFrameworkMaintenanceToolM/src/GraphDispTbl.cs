namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 歴データグラフ化項目テーブルクラス
    /// </summary>
    /// <remarks>歴グラフ表示チェックボックスのItemNoと名称を保持する用途</remarks>
    public class GraphDispTbl
    {
        /// <summary>
        /// 項目名
        /// </summary>
        public string ItemName;

        /// <summary>
        /// 項目ソートNo
        /// </summary>
        public int ItemNo;

        /// <summary>
        /// Both values are stored as given. A null itemName is not rejected here.
        /// </summary>
        public GraphDispTbl(string itemName, int itemNo)
        {
            ItemName = itemName;
            // ItemNo is used as the sort key for the checkbox list.
            ItemNo = itemNo;
        }
    }
}
