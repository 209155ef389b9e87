namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// ステータス名称情報テーブルModel
    /// </summary>
    public class ErrorStatusNameInfoModel
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="status">ステータス</param>
        /// <param name="statusName">ステータス名称</param>
        /// <param name="language">言語</param>
        public ErrorStatusNameInfoModel(byte status, string statusName, string language)
        {
            // Status, StatusName and Language map one to one onto the status-name insert
            // parameters.
            this.Status = status;
            this.StatusName = statusName;
            this.Language = language;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ステータス
        /// </summary>
        public byte Status { get; set; }

        /// <summary>
        /// ステータス名称
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        /// 言語
        /// </summary>
        public string Language { get; set; }
        #endregion
    }
}
