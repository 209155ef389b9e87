namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// No.変換テーブル
    /// </summary>
    /// <remarks>処理No.と表示Noを対応させるテーブル</remarks>
    internal class PatternTbl
    {
        /// <summary>
        /// 処理No
        /// </summary>
        /// <remarks>通信パターン</remarks>
        public int TrsPtn;

        /// <summary>
        /// 表示No
        /// </summary>
        /// <remarks>モニタ表示テーブルを参照する表示パターン</remarks>
        public int DspPtn;
    }
}
