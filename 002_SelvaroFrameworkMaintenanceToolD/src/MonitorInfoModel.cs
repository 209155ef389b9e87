using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Transactions;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// モニタ情報のデータモデルを表すクラス
    /// </summary>
    public class MonitorInfoModel
    {
        /// <summary>
        /// Monitor kind of the monitor data imported from an RMI file (RMIFileAnalysis stores it in
        /// MoniType as its number and selects the imported rows by it). The checkout gives no
        /// number; chosen: 0 (the other kinds are stored as text of the hidden tables).
        /// </summary>
        public enum RMIMonitorSetMonitorType
        {
            rm = 0,
        }

        /// <summary>
        /// Connection state RMIFileAnalysis stores in ConnectStatus as its number for imported
        /// data (no connection was made). The checkout gives no number; chosen: 0.
        /// </summary>
        public enum RMIConnectStatus
        {
            UnConnected = 0,
        }

        /// <summary>リクエスト ID</summary>
        public string RequestID;
        /// <summary>モニタ名</summary>
        public string MonitorName;
        /// <summary>製品番号</summary>
        public string G50_ProductNo;
        /// <summary> ユニット名</summary>
        public string G50_Name;
        /// <summary>設置場所ID</summary>
        public string G50_LocationID;
        /// <summary>完了ステータス</summary>
        public byte Finished;
        /// <summary>データ種別</summary>
        public string DataType;
        /// <summary>モニタ種類</summary>
        public string MoniType;
        /// <summary>ダイアルアップ名</summary>
        public string DialUpName;
        /// <summary>IP アドレス(GPRS 用)</summary>
        public string G50_IpAddress;
        /// <summary>差出人メールアドレス　ユニット(MN208)からのメール送信用</summary>
        public string G50_MailFrom;
        /// <summary>SMTP サーバの IP アドレス ネットワークモジュールNとのメール送信用</summary>
        public string SMTP_IpAddress;
        /// <summary>宛先1(アラーム V2、アラーム V3 からのメール受信用)</summary>
        public string G50_MailTo1;
        /// <summary>宛先2(アラーム V2、アラーム V3 からのメール受信用)</summary>
        public string G50_MailTo2;
        /// <summary>宛先3(アラーム V2、アラーム V3 からのメール受信用)</summary>
        public string G50_MailTo3;
        /// <summary>宛先4(アラーム V2、アラーム V3 からのメール受信用)</summary>
        public string G50_MailTo4;
        /// <summary>宛先5(アラーム V2、アラーム V3 からのメール受信用)</summary>
        public string G50_MailTo5;
        /// <summary>解説</summary>
        public string Comment;
        /// <summary>開始日時</summary>
        public System.DateTime StartDateTime;
        /// <summary>送信間隔</summary>
        public int SendInterval;
        /// <summary>コマンド発信間隔</summary>
        public int CommandInterval;
        /// <summary>報告間隔</summary> 
        public int NotifyInterval;
        /// <summary>ポーリング間隔</summary>
        public short PopAccessInterval;
        /// <summary>終了日時</summary>
        public DateTime EndDateTime;
        /// <summary>最終送受信日時</summary>
        public DateTime CurTxDateTime;
        /// <summary>監視記録番号</summary>
        public int CurMoniRecordNo;
        /// <summary>更新時刻</summary>
        public DateTime Updated;
        /// <summary>顧客名</summary>
        public string CustomerName;
        /// <summary>データベース名</summary>
        public string DatabaseName;
        /// <summary>テーブル名</summary>
        public string TableName;
        /// <summary>地域名</summary>
        public string AreaName;
        /// <summary>システム名</summary>
        public string AcSystemName;
        /// <summary>動作モード</summary>
        public short OperateMode;
        /// <summary>アクセス番号</summary>
        public string AccessNo;
        /// <summary>モニタシリーズ番号</summary>
        public int SeriesNo;
        /// <summary>モニタシリーズ名</summary>
        public string SeriesName;
        /// <summary>ログインパスワード</summary>
        public string LoginPassword;
        /// <summary>可変周期フラグ</summary>
        public byte IsFlexibleCycle;
        /// <summary>メンテナンスツールバージョン</summary>
        public string BralefenToolVersion;
        /// <summary>OSバージョン</summary>
        public string OSVersion;
        /// <summary>OSローカライズ情報</summary>
        public string OSLocalizeInfo;
        /// <summary>接続状態</summary>
        public string ConnectStatus;
        /// <summary>サポートコメント</summary>
        public string SupportComment;
        /// <summary>アナザー情報</summary>
        public string AnotherInfo1;

        /// <summary>
        /// 最終送受信日時または更新時刻
        /// </summary>
        /// <remarks>
        /// 最終送受信日時を返す
        /// 値が無い場合は、更新日時を返す
        /// </remarks>
        public DateTime CurTxDateTimeOrUpdateTime
        {
            get
            {
                // 30 Dec 1899 is the OLE Automation zero date, so a CurTxDateTime holding exactly
                // that value counts as never set and Updated is returned instead. A default
                // DateTime (year 1) does not match and is returned as is.
                return CurTxDateTime != new DateTime(1899, 12, 30) ? this.CurTxDateTime : this.Updated;
            }
        }

        /// <summary>
        /// M-NET 変換器の接続状態の取得
        /// </summary>
        /// <value>
        /// M-NET 変換器の接続状態
        /// </value>
        public string MNConverterModel
        {
            get
            {
                // A null or empty ConnectStatus must be caught here, because calling StartsWith on
                // null would throw.
                if (string.IsNullOrEmpty(this.ConnectStatus))
                {
                    return "";
                }

                // Only a status beginning with "<M-NET" counts as a converter model. Any other
                // non-empty status gives an empty string rather than null, so callers can show or
                // compare the result without a null check.
                if (!this.ConnectStatus.StartsWith("<M-NET"))
                {
                    return "";
                }

                return this.ConnectStatus;
            }
        }
    }

    /// <summary>
    /// インポートファイルデータ情報
    /// </summary>
    public class ImportFileDataInfo
    {
        private string _RequestID;
        /// <summary>リクエスト ID</summary>
        public string RequestID
        {
            get { return this._RequestID; }
            set { this._RequestID = value; }
        }

        private string _FileName;
        /// <summary>ファイル名</summary>
        public string FileName
        {
            get { return this._FileName; }
            set { this._FileName = value; }
        }

        /// <summary>
        /// The list is not created by this class and stays null until a caller assigns it, so
        /// readers must check for null before iterating.
        /// </summary>
        private List<DataInfo> _DataInfoList;
        /// <summary>データ情報リスト</summary>
        public List<DataInfo> DataInfoList
        {
            get { return this._DataInfoList; }
            set { this._DataInfoList = value; }
        }

        /// <summary>
        /// データ情報
        /// </summary>
        public class DataInfo
        {
            private string _DataName;
            /// <summary>データ名称</summary>
            public string DataName
            {
                get { return this._DataName; }
                set { this._DataName = value; }
            }

            /// <summary>
            /// A jagged array, so rows may differ in length; nothing here checks that each row
            /// matches the column count.
            /// </summary>
            private string[][] _DataList;
            /// <summary>データ本体</summary>
            public string[][] DataList
            {
                get { return this._DataList; }
                set { this._DataList = value; }
            }
        }
    }
}
