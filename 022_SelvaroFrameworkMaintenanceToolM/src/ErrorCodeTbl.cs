namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// エラーコードテーブル
    /// </summary>
    /// <remarks>直前エラー履歴用 エラーコードの表示名テーブル</remarks>
    internal class ErrorCodeTbl
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        public string Code;

        /// <summary>
        /// 表示名
        /// </summary>
        public string Description;
    }
}
