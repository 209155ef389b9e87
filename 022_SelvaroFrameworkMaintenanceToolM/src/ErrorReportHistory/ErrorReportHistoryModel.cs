/*
 * Holds one error history read from a unit for on-screen display and Excel output: two date-time
 * strings, a history count, three monitor-success flags, an enable-info object, and display
 * records. The records are kept both in one flat list and in separate lists for each error type.
 * Records enter through AddDispRecord or the DispInfo setter and leave as array copies from
 * GetDispRecords, DispInfo or GetDispRecordsInErrorType, so callers cannot change the internal
 * lists through what they get back. The constructor creates every list and sizes the per-type
 * array from the ErrorType enum.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ErrorReportHistory
{
    public class ErrorReportHistoryModel
    {
        #region フィールド

        /// <summary>
        /// PC日時
        /// </summary>
        public string LocalDatetime = new string(' ', 20);

        /// <summary>
        /// 室内機側日時
        /// </summary>
        public string UnitDatetime = new string(' ', 20);
        
        /// <summary>
        /// エラー履歴数（取得したときのエラー履歴数）
        /// </summary>
        internal int ErrorHistoryCount;

        /// <summary>
        /// 日時モニタ（日時モニタ要求コマンド送信結果）
        /// </summary>
        internal bool CanDateTimeMon;

        /// <summary>
        /// システムモニタ（システムモニタ要求コマンド送信結果）
        /// </summary>
        internal bool CanSystemMon;

        /// <summary>
        /// 統合状態モニタ（統合状態モニタ要求コマンド送信結果）
        /// </summary>
        internal bool CanStatusMon;

        /// <summary>
        /// Replaced as a whole by the EnableInfo setter; a null assigned there is stored and handed
        /// back by the getter.
        /// </summary>
        private ErrorReportHistoryEnableInfo _errEnableInfo;

        /// <summary>
        /// Flat record list in insertion order, separate from the per-type lists: adding a record
        /// with an error type does not add it here.
        /// </summary>
        private List<ErrorReportHistoryDispInfo> _errDispInfo;

        /// <summary>
        /// One list per ErrorType, indexed by the enum's integer value; a slot stays null until the
        /// first typed AddDispRecord for it, which lets GetDispRecordsInErrorType tell a type never
        /// filled (null) from one cleared (empty array).
        /// </summary>
        private List<ErrorReportHistoryDispInfo>[] _errDispInfoInErrType;
        #endregion

        #region プロパティ
        /// <summary>
        /// 回答なしかどうか
        /// </summary>
        public bool NoAnswer
        {
            get;
            set;
        }

        /// <summary>
        /// エクセル出力用の情報
        /// </summary>
        public ErrorReportHistoryDispInfo[] DispInfo
        {
            get
            {
                // ToArray copies, so the returned array does not follow later additions.
                return this._errDispInfo.ToArray();
            }
            set
            {
                // Appends rather than replaces: assigning two arrays of 3 records leaves 6 in the
                // list, and assigning null throws NullReferenceException in the foreach.
                foreach (ErrorReportHistoryDispInfo errInfo in value)
                {
                    this._errDispInfo.Add(errInfo);
                }
            }
        }

        /// <summary>
        /// ユーティリティ画面の表示可能もしくは使用可能項目情報
        /// </summary>
        public ErrorReportHistoryEnableInfo EnableInfo
        {
            get
            {
                return this._errEnableInfo;
            }
            set
            {
                this._errEnableInfo = value;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 画面表示情報取得メソッド
        /// </summary>
        /// <returns>画面表示情報配列</returns>
        public ErrorReportHistoryDispInfo[] GetDispRecords()
        {
            // Same copy as the DispInfo getter.
            return this._errDispInfo.ToArray();
        }

        public ErrorReportHistoryDispInfo[] GetDispRecordsInErrorType(ErrorReportHistoryLibrary.ErrorType lv)
        {
            // (int)lv indexes an array sized to the enum's member count, so this relies on
            // ErrorType values running 0..n-1; any other value throws IndexOutOfRangeException.
            if (_errDispInfoInErrType[(int)lv] != null)
            {
                return _errDispInfoInErrType[(int)lv].ToArray();
            }
            return null;
        }

        /// <summary>
        /// 画面表示情報追加メソッド
        /// </summary>
        /// <param name="dispInfo">追加する表示情報</param>
        public void AddDispRecord(ErrorReportHistoryDispInfo dispInfo)
        {
            // Goes only to the flat list, and the typed overload goes only to its type's list, so
            // a record wanted in both must be added twice.
            this._errDispInfo.Add(dispInfo);
        }

        public void AddDispRecord(ErrorReportHistoryDispInfo dispInfo, ErrorReportHistoryLibrary.ErrorType lv)
        {
            // Creates the list for this type on first use.
            if (_errDispInfoInErrType[(int)lv] == null)
            {
                this._errDispInfoInErrType[(int)lv] = new List<ErrorReportHistoryDispInfo>();
            }

            this._errDispInfoInErrType[(int)lv].Add(dispInfo);
        }

        public void ClearDispRecords(ErrorReportHistoryLibrary.ErrorType lv)
        {
            // Clear keeps the list object, so afterwards GetDispRecordsInErrorType returns an
            // empty array rather than null; a type never added to stays null, and the flat list is
            // not touched.
            if (_errDispInfoInErrType[(int)lv] != null)
            {
                this._errDispInfoInErrType[(int)lv].Clear();
            }
        }

        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public ErrorReportHistoryModel()
        {
            // Constructor bodies run after field initializers, so the 20-space defaults above are
            // replaced by whatever these casts produce.
            this.LocalDatetime = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhy();
            this.UnitDatetime = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhy();
            this._errEnableInfo = new ErrorReportHistoryEnableInfo();
            this._errDispInfo = new List<ErrorReportHistoryDispInfo>();
            // Array length equals the number of ErrorType values, with every slot null at first.
            this._errDispInfoInErrType = new List<ErrorReportHistoryDispInfo>[Enum.GetValues(typeof(ErrorReportHistoryLibrary.ErrorType)).Length];
        }
    }
    /// <summary>
    /// エラー報告履歴表示情報
    /// </summary>
    public class ErrorReportHistoryDispInfo
    {
        /// <summary>
        /// Runs after the field initializers below, so each space-padded default is overwritten
        /// here; Outbreak and Restoration have no initializer and get their only value here.
        /// </summary>
        public ErrorReportHistoryDispInfo()
        {
            this.Address = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Attribute = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.System = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Code = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.cvo();
            this.Detail = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.cur();
            this.Description = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.cur();
            this.Datatime = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Flag = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Status = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Line = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhx();
            this.Outbreak = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhy();
            this.Restoration = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.fhy();
        }

        /// <summary>
        /// システムアドレス
        /// </summary>
        public string Address = new string(' ', 2);
        /// <summary>
        /// 種類
        /// </summary>
        public string Attribute = new string(' ', 6);
        /// <summary>
        /// 系統
        /// </summary>
        public string System = new string(' ', 2);
        /// <summary>
        /// エラー原因
        /// </summary>
        public string Code = new string(' ', 4);
        /// <summary>
        /// 詳細区分
        /// </summary>
        public string Detail = new string(' ', 4);
        /// <summary>
        /// 詳細区分の文言
        /// </summary>
        public string Description = new string(' ', 16);
        /// <summary>
        /// 検出日時
        /// </summary>
        public string Datatime = new string(' ', 12);
        /// <summary>
        /// 検出フラグ
        /// </summary>
        public string Flag = new string(' ', 1);
        /// <summary>
        /// 検出履歴状態（絶対値）
        /// </summary>
        public string Status = new string(' ', 1);
        /// <summary>
        /// 順番
        /// </summary>
        public string Line = new string(' ', 2);
        /// <summary>
        /// エラー発生日時
        /// </summary>
        public string Outbreak;
        /// <summary>
        /// エラー解除日時
        /// </summary>
        public string Restoration;
    }

    /// <summary>
    /// Plain set of flags, all false on construction; the names parallel
    /// ErrorReportHistoryDispInfo's fields, plus ClearErrorHistory, UnitDatetime and
    /// ChangeErrorType.
    /// </summary>
    public class ErrorReportHistoryEnableInfo
    {
        public bool ClearErrorHistory;

        public bool UnitDatetime;

        public bool ChangeErrorType;

        public bool Address;

        public bool Attribute;

        public bool System;

        public bool Code;

        public bool Detail;

        public bool Description;

        public bool Datatime;

        public bool Flag;

        public bool Status;

        public bool Line;

        public bool Outbreak;

        public bool Restoration;
    }
}
