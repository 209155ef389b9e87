namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{

    /// <summary>
    /// 項目No.テーブル
    /// </summary>
    /// <remarks>処理No、項目No.、レジスタを対応させたテーブル</remarks>
    internal class ItemNoTbl
    {
        /// <summary>
        /// 通信種類
        /// </summary>
        public string RxFrame;

        /// <summary>
        /// 位置
        /// </summary>
        public int RxPos;

        /// <summary>
        /// データ長
        /// </summary>
        public int DatLen;

        /// <summary>
        /// 処理No
        /// </summary>
        public int TrsPtn;

        /// <summary>
        /// 項目No
        /// </summary>
        public int ItemNo;

    }
}
