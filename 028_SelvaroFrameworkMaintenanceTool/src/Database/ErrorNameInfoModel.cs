/*
 * Carries one row of the error-name table: an error code, its display name and a language, all set
 * together by the only constructor. ErrorMailInfo binds these three values as parameters when it
 * inserts name rows one at a time or as a batch.
 */
namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// エラー情報名称情報テーブルModel
    /// </summary>
    public class ErrorNameInfoModel
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorNameInfoModel(string errorCode, string errorName, string language)
        {
            this.ErrorCode = errorCode;
            this.ErrorName = errorName;
            this.Language = language;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// エラー名称
        /// </summary>
        public string ErrorName { get; set; }

        /// <summary>
        /// 言語
        /// </summary>
        public string Language { get; set; }
        #endregion
    }
}
