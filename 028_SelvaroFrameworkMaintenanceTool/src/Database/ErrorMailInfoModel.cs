using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Error_Info Model Class
    /// </summary>
    public class ErrorMailInfoModel
    {
        /// <summary>
        /// Status values G50MailToDb stores (as a byte) for a fault mail: an error or its recovery.
        /// The checkout lacks this enum; the values are chosen apart from 0, the status a new model
        /// carries before one is set.
        /// </summary>
        public enum StatusType : byte
        {
            ERROR = 1,
            RECOVER = 2,
        }

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorMailInfoModel()
            : this(DateTime.Now, "", "", "", 0)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorDateTime">エラー発生日時</param>
        /// <param name="fromAddress">記録装置メールアドレス</param>
        /// <param name="errorUnitAddress">エラー発生ユニットアドレス</param>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="status">ステータス</param>
        public ErrorMailInfoModel(DateTime errorDateTime,
                                  string fromAddress,
                                  string errorUnitAddress,
                                  string errorCode,
                                  byte status)
        {
            this.ErrorDateTime = errorDateTime;
            this.FromAddress = fromAddress;
            this.ErrorUnitAddress = errorUnitAddress;
            this.ErrorCode = errorCode;
            this.Status = status;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 通番
        /// </summary>
        public int No { get; set; }
        /// <summary>
        /// エラー発生日時
        /// </summary>
        public DateTime ErrorDateTime { get; set; }
        /// <summary>
        /// 記録装置メールアドレス
        /// </summary>
        public string FromAddress { get; set; }
        /// <summary>
        /// エラー発生ユニットアドレス
        /// </summary>
        public string ErrorUnitAddress { get; set; }
        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// ステータス
        /// </summary>
        public byte Status { get; set; }
        #endregion
    }
}
