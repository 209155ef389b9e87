namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// コンバートテーブルアイテムのインターフェイス（特別条件付き）
    /// </summary>
    public interface IConvTableItemSc
    {
        /// <summary>
        /// インドア特有特別条件に該当するオープン実績データを取得する
        /// </summary>
        /// <param name="id">コンバートテーブル項目ID（特別条件）</param>
        /// <param name="opeData">インドア特有特別条件を判定するオープン実績データ</param>
        /// <returns>インドア特有特別条件に該当するオープン実績データ</returns>
        OperationData FindMatchData(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData);

        /// <summary>
        /// 判定アイテムIDを取得する
        /// </summary>
        /// <param name="id">特別条件ID</param>
        /// <param name="opeData">インドア特有特別条件を判定するオープン実績データ</param>
        /// <returns>判定アイテムID</returns>
        ConvTableItemID GetOperationDataID(ConvTableItemID_SpecialCondition id, OperationDataContainer opeData);
    }
}
