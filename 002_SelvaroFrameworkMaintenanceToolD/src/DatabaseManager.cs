/*
 * Gives callers one object that owns every table accessor. All accessors are built over a
 * dbAccessManager rooted at the base directory, and MonitorInfo and TxRxData also get a second one
 * rooted at the data directory. The constructor checks a secret key first; when the check fails,
 * both directories are blanked, so the shared manager works with no source directory and
 * IsSettingDirectory is false. As mail and MN storage, the class turns received command data into
 * TxRxData records. The private MN parsing pair works line by line: setting lines fill a
 * MonitorInfoModel and the current filter and load dates, so they must come before the data lines
 * they date. Data lines carry the last time in _prevLoadTime to detect a midnight crossing.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// データベースアクセスを管理するクラス
    /// 
    /// 古いインタフェースにも対応しており、以下の形式のどれかでインスタンスを生成するようになっている。
    /// 
    /// new DatabaseManager(sourceDirectory, secretKey);
    /// new DatabaseManager(baseDirectory, dataDirectory, secretKey);
    /// </summary>
    public class DatabaseManager : IMnetMailStorage, IMnetMNStorage
    {
        /// <summary>
        /// These table accessors are public fields and are assigned once in the constructor;
        /// MonitorInfo is never assigned in the first group.
        /// </summary>
        // HD/CM/OP value of a record that carries no received frame (a monitor cycle that timed out);
        // the checkout does not tell it, so it is empty, which no received frame gives.
        private const string INVALID_HDCMOP = "";

        public MonitorInfo MonitorInfo;
        public UnitInfo UnitInfo;
        public TxRxData TxRxData;
        public MonTxRxFrame MonTxRxFrame;
        public MonDspMaster MonDspMaster;
        public ErrTxFrame ErrTxFrame;
        public ErrDspMaster ErrDspMaster;
        public AreaList AreaList;
        public CustomerList CustomerList;
        public AcSystemList AcSystemList;
        public AutoRemoteMonInfo AutoRemoteMonInfo;
        public CompMonitor CompMonitor;
        public ChillerCompMonitor ChillerCompMonitor;
        public StartupCountInfo StartupCountInfo;
        public DrivingTotalData DrivingTotalData;
        public OperationLog OperationLog;

        /// <summary>
        /// Passes the one directory as both base and data directory, so both managers built by the
        /// main constructor point at the same place.
        /// </summary>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        public DatabaseManager(string sourceDirectory, string secretKey) : this(sourceDirectory, sourceDirectory, secretKey) { }
        string _baseDirectory = "";
        string _dataDirectory = "";
        /// <summary>
        /// Holds the last data line's time, in hour, separator, minute, separator, second form,
        /// between calls. Each call-date line clears it.
        /// </summary>
        string _prevLoadTime = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseDirectory">アプリケーションの基準ディレクトリ</param>
        /// <param name="dataDirectory">データディレクトリ</param>
        /// <param name="secretKey"></param>
        public DatabaseManager(string baseDirectory, string dataDirectory, string secretKey)
        {
            _baseDirectory = baseDirectory;
            _dataDirectory = dataDirectory;

            //シークレットキーチェック

            SKManager _secretKeyManager;
            _secretKeyManager = new SKManager();

            // On a failed check both directories become empty, yet every accessor is still created
            // below. With an empty source directory, dbAccessManager returns null connections and
            // -1 from ExecuteNonQuery instead of touching a file.
            if (!_secretKeyManager.CheckSecretKey(SKType.DatabaseAccess, secretKey))
            {
                _baseDirectory = "";
                _dataDirectory = "";
                //主にメンテナンスツールで使用するが、キーが設定されていない場合は初期化をしない
            }

            // One manager is shared by all the table accessors. It has the data directory as its
            // copy directory, which TrySyncDbConfig copies the database file to.
            dbAccessManager daManager = new dbAccessManager(_baseDirectory, _dataDirectory);

            //各テーブルインスタンスの作成
            UnitInfo = new UnitInfo(daManager);
            MonTxRxFrame = new MonTxRxFrame(daManager);
            MonDspMaster = new MonDspMaster(daManager);
            ErrTxFrame = new ErrTxFrame(daManager);
            ErrDspMaster = new ErrDspMaster(daManager);
            AreaList = new AreaList(daManager);
            CustomerList = new CustomerList(daManager);
            AcSystemList = new AcSystemList(daManager);
            AutoRemoteMonInfo = new AutoRemoteMonInfo(daManager);
            CompMonitor = new CompMonitor(daManager);
            ChillerCompMonitor = new ChillerCompMonitor(daManager);
            StartupCountInfo = new StartupCountInfo(daManager);
            DrivingTotalData = new DrivingTotalData(daManager);
            OperationLog = new OperationLog(daManager);


            // This manager has only the data directory and no copy directory, so TrySyncDbConfig
            // on it always returns false. MonitorInfo and TxRxData receive it alongside the shared
            // one.
            dbAccessManager dataDAManager = new dbAccessManager(_dataDirectory);
            MonitorInfo = new MonitorInfo(daManager, dataDAManager);
            TxRxData = new TxRxData(daManager, dataDAManager);
        }

        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        public string SourceDirectory
        {
            get
            {
                return _baseDirectory;
            }
        }

        /// <summary>
        /// True only when both directories are non-empty. A failed key check or an empty argument
        /// makes it false.
        /// </summary>
        public bool IsSettingDirectory { get { return _baseDirectory.Length > 0 && _dataDirectory.Length > 0; } }

        public string BaseDirectory { get { return _baseDirectory; } }

        public string DataDirectory { get { return _dataDirectory; } }

        /// <summary>
        /// チェック処理
        /// フィールドのディレクトリにデータベースのファイルが存在するか？
        /// </summary>
        /// <returns></returns>
        public static bool MainDbExists(string sourceDirectory)
        {
            // The dbAccessManager is built only to read the file name resource. As a side effect,
            // its constructor replaces the static LogOutput shared by all instances.
            dbAccessManager daManager = new dbAccessManager(sourceDirectory);
            return File.Exists(Path.Combine(sourceDirectory, daManager.DATABASE_FILENAME));
        }

        /// <summary>
        /// 受信データベース
        /// </summary>
        /// <param name="recvData"></param>
        public void SetReceiveCommandData(MnetRecvCommandData recvData)
        {
            // Wraps one received frame in a one-element list stored under the request ID. The
            // addresses keep only their low byte, e.g. 0x1234 becomes 0x34.
            List<TxRxDataModel> modelList = new List<TxRxDataModel>();
            TxRxDataModel modelRx = new TxRxDataModel();
            modelRx.HDCMOP = recvData.RcvFrame;
            modelRx.UnitAdrs = (byte)(recvData.UnitAddress & 0xFF);
            modelRx.SelfAdrs = (byte)(recvData.SelfAddress & 0xFF);
            modelRx.RxDateTime = recvData.AnsDateTime;
            modelList.Add(modelRx);

            TxRxData.Create(recvData.RequestID, modelList);
        }

        /// <summary>
        /// メール受信データ(処理なし)
        /// </summary>
        /// <param name="recvMailData">受信データ</param>
        public void SetReceiveMailData(string recvMailData)
        {
        }

        /// <summary>
        /// MN受信時の処理を抽出する(設定行の解析)
        /// </summary>
        /// <param name="loadLine"></param>
        /// <param name="recvMonitorInfo"></param>
        /// <param name="filterDate"></param>
        /// <param name="filterTime"></param>
        /// <param name="LoadDate"></param>
        private void SetMnReceiveAnalyzeState(string loadLine, ref MonitorInfoModel recvMonitorInfo, ref string filterDate, ref string filterTime, ref string LoadDate)
        {
            // Only lines matching the setting pattern are used. A line that does not match, or
            // whose name is not listed below, changes nothing.
            Match scrapInfo = Regex.Match(loadLine, Resources.MnReceiveSettingPattern,
                RegexOptions.IgnoreCase);

            if (scrapInfo.Success)
            {
                // Names are compared with ordinal ==, so the case-insensitive regex match does not
                // extend to comparing the name itself.
                string scrapName = scrapInfo.Groups[Resources.MnReceiveNameGroup].Value;
                //モニタリクエストID
                if (scrapName == Resources.MonitorRequestIDName)
                {
                    recvMonitorInfo.RequestID = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //メールFromアドレス
                else if (scrapName == Resources.G50_MailFromName)
                {
                    recvMonitorInfo.G50_MailFrom = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }
                //SMTPサーバアドレス
                else if (scrapName == Resources.SMTP_IpAddressName)
                {
                    recvMonitorInfo.SMTP_IpAddress = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //宛先アドレスリスト1
                else if (scrapName == Resources.G50_MailTo1Name)
                {
                    recvMonitorInfo.G50_MailTo1 = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //宛先アドレスリスト2
                else if (scrapName == Resources.G50_MailTo2Name)
                {
                    recvMonitorInfo.G50_MailTo2 = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //宛先アドレスリスト3
                else if (scrapName == Resources.G50_MailTo3Name)
                {
                    recvMonitorInfo.G50_MailTo3 = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //宛先アドレスリスト4
                else if (scrapName == Resources.G50_MailTo4Name)
                {
                    recvMonitorInfo.G50_MailTo4 = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }

                //宛先アドレスリスト5
                else if (scrapName == Resources.G50_MailTo5Name)
                {
                    recvMonitorInfo.G50_MailTo5 = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                }


                //送信トランザクションをワーカプロセスに渡す際のウエイト時間
                else if (scrapName == Resources.SendIntervalName)
                {
                    // int.Parse throws on a non-numeric or empty value and nothing here catches
                    // it, so a bad interval line ends the parse with an exception.
                    recvMonitorInfo.SendInterval = int.Parse(scrapInfo.Groups[Resources.MnReceiveValueGroup].Value);
                }

                //一斉監視リクエストを複数発呼する際のウエイト時間．
                else if (scrapName == Resources.CommandIntervalName)
                {
                    recvMonitorInfo.CommandInterval = int.Parse(scrapInfo.Groups[Resources.MnReceiveValueGroup].Value);
                }

                //新規アラームを通報しにいくウエイト時間．
                else if (scrapName == Resources.NotifyIntervalName)
                {
                    recvMonitorInfo.NotifyInterval = int.Parse(scrapInfo.Groups[Resources.MnReceiveValueGroup].Value);
                }

                //フィルタ日付
                else if (scrapName == Resources.CurrentFilterDateName)
                {
                    string tmpStr = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                    // Kept as raw text. The no-frame branch of SetMnReceiveAddStart reads it as
                    // year at 0-3, month at 4-5 and day at 6-7, so it needs at least eight digits.
                    filterDate = tmpStr;
                }

                //フィルタ時刻
                else if (scrapName == Resources.CurrentTimeDateName)
                {
                    string tmpStr = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                    // Kept as raw text. It is read later as hours at 0-1, minutes at 2-3 and
                    // seconds at 4-5.
                    filterTime = tmpStr;
                }

                //呼び出し日付
                else if (scrapName == Resources.CurreantCallDateName)
                {
                    string tmpStr = scrapInfo.Groups[Resources.MnReceiveValueGroup].Value;
                    //2070年以降の場合は100年減算する
                    if (int.Parse(tmpStr.Substring(0, 4)) >= 2070)
                    {
                        // Example: 20751231 has year 2075, so 1975 is joined with 1231 into
                        // 19751231. Only eight characters survive, and a value shorter than eight
                        // throws.
                        int tmpInt = int.Parse(tmpStr.Substring(0, 4)) - 100;
                        tmpStr = tmpInt.ToString() + tmpStr.Substring(4, 4);
                    }
                    // LoadDate becomes year, separator, month, separator, day. Later code reads
                    // the month at index 5 and the day at index 8, so DateSeparator must be one
                    // character.
                    LoadDate = tmpStr.Substring(0, 4) + Resources.DateSeparator;
                    LoadDate = LoadDate + tmpStr.Substring(4, 2) + Resources.DateSeparator;
                    LoadDate = LoadDate + tmpStr.Substring(6, 2);
                    // Clearing the previous time means the first data line after a new call date
                    // is never treated as having crossed midnight, because any time compares
                    // greater than an empty string.
                    _prevLoadTime = "";
                }
            }
        }

        /// <summary>
        /// MN受信時の処理を抽出する(データ行の解析)
        /// </summary>
        /// <param name="loadLine"></param>
        /// <param name="recvMonitorInfo"></param>
        /// <param name="filterDate"></param>
        /// <param name="filterTime"></param>
        /// <param name="LoadDate"></param>
        private void SetMnReceiveAddStart(string loadLine, ref MonitorInfoModel recvMonitorInfo, ref string filterDate,
                                            ref string filterTime, ref string LoadDate)
        {
            // Parses one data line into one of two records: a dated receive record, or, when the
            // line carries no frame, a send record timed from the filter date and time. LoadDate
            // is passed by ref, so a day rollover found here carries over to later lines.
            Match scrapInfo;
            string LoadTime;
            string tmpLoadTime;

            // LoadTime starts empty on every call; the previous time is kept in _prevLoadTime
            // until the next call-date line.
            LoadTime = "";
            tmpLoadTime = "";

            scrapInfo = System.Text.RegularExpressions.Regex.Match(loadLine, Resources.MnReceiveDataPattern,
                RegexOptions.IgnoreCase);

            if (scrapInfo.Success)
            {
                int unitAddress = 0;
                // An empty unit address group gives address 0 instead of a parse error.
                if (scrapInfo.Groups[Resources.MnReceiveUnitAddressGroup].Value != "")
                {
                    unitAddress = int.Parse(scrapInfo.Groups[Resources.MnReceiveUnitAddressGroup].Value);
                }

                string hdcmop = scrapInfo.Groups[Resources.MnReceiveHdcmopGroup].Value;

                string moniTime = scrapInfo.Groups[Resources.MnReceiveTimeGroup].Value;

                // The previous line's time is saved before _prevLoadTime is overwritten with this
                // one, so the midnight check compares consecutive lines.
                tmpLoadTime = _prevLoadTime;

                //区切り文字挿入
                LoadTime = moniTime.Substring(0, 2) + Resources.TimeSeparator;
                // moniTime is six digits in HHmmss order; e.g. 235958 gives 23, separator, 59,
                // separator, 58. The later Substring(3,2) and Substring(6,2) need a one-character
                // TimeSeparator.
                LoadTime = LoadTime + moniTime.Substring(2, 2) + Resources.TimeSeparator;
                LoadTime = LoadTime + moniTime.Substring(4, 2);
                _prevLoadTime = LoadTime;

                TimeSpan moniTimeSpan;
                TimeSpan loadTimeSpan;

                //前回より前の時刻が調査時刻ならDateに1日足す。
                if (string.Compare(LoadTime, 0, tmpLoadTime, 0, 8) < 0)
                {
                    // The text comparison works because the fields are zero-padded, so text order
                    // is time order. Example: previous 23:59:58, current 00:00:05; the gap of
                    // 23:59:53 exceeds 12 hours, so LoadDate moves to the next day. A backward
                    // step of 12 hours or less, such as 10:00:00 then 09:00:00, keeps the same
                    // date.
                    moniTimeSpan = new TimeSpan(int.Parse(tmpLoadTime.Substring(0, 2)),
                                int.Parse(tmpLoadTime.Substring(3, 2)), int.Parse(tmpLoadTime.Substring(6, 2)));

                    loadTimeSpan = new TimeSpan(int.Parse(LoadTime.Substring(0, 2)),
                                int.Parse(LoadTime.Substring(3, 2)), int.Parse(LoadTime.Substring(6, 2)));

                    if (moniTimeSpan.Subtract(loadTimeSpan) > new TimeSpan(12, 0, 0))
                    {
                        // DateFormat must put the year at 0-3, the month at 5-6 and the day at
                        // 8-9, because this string is parsed by position on the next line.
                        LoadDate = (new DateTime(int.Parse(LoadDate.Substring(0, 4)),
                                int.Parse(LoadDate.Substring(5, 2)),
                                int.Parse(LoadDate.Substring(8, 2))) + new TimeSpan(1, 0, 0, 0)).ToString(Resources.DateFormat);
                    }
                }

                //TxRxDataにデータをセットする。
                if (hdcmop != INVALID_HDCMOP)
                {
                    // A line with a frame becomes one receive record dated LoadDate at LoadTime.
                    // TxOrRx is not set here, unlike the send record below.
                    List<TxRxDataModel> modelList = new List<TxRxDataModel>();
                    TxRxDataModel modelRx = new TxRxDataModel();
                    modelRx.HDCMOP = hdcmop;
                    modelRx.UnitAdrs = (byte)(unitAddress & 0xFF);
                    modelRx.RxDateTime = new DateTime(int.Parse(LoadDate.Substring(0, 4)),
                        int.Parse(LoadDate.Substring(5, 2)), int.Parse(LoadDate.Substring(8, 2)),
                        int.Parse(LoadTime.Substring(0, 2)), int.Parse(LoadTime.Substring(3, 2)),
                        int.Parse(LoadTime.Substring(6, 2)));
                    modelList.Add(modelRx);

                    TxRxData.Create(recvMonitorInfo.RequestID, modelList);
                }

                else
                {
                    //フィルタ日時から次回送信時刻のレコードを作成
                    DateTime nextTime = new DateTime((int.Parse(filterDate.Substring(0, 4))),
                        (int.Parse(filterDate.Substring(4, 2))),
                        (int.Parse(filterDate.Substring(6, 2))),
                        (int.Parse(filterTime.Substring(0, 2))),
                        (int.Parse(filterTime.Substring(2, 2))),
                        (int.Parse(filterTime.Substring(4, 2))));

                    //TxRxData作成
                    TxRxDataModel modelTx = new TxRxDataModel();
                    modelTx.HDCMOP = "";
                    modelTx.RxDateTime = DateTime.Parse(Resources.MinTimeValue);
                    // TxOrRx 1 marks a send. The record ends up with an empty HDCMOP and nextTime,
                    // built from filterDate and filterTime, as its time.
                    modelTx.TxOrRx = 1;    //送信

                    string tmpMoniType;
                    DateTime tmpOutgoingTime;
                    int tmpMoniRecordNo;
                    // When no MonitorInfo row exists for the request, the fields come back as
                    // MinTimeValue, an empty type and record number 0.
                    GetMonitorInfoFieldsets(recvMonitorInfo.RequestID, out tmpMoniType, out tmpOutgoingTime,
                                        out tmpMoniRecordNo);

                    // A record number of 0 or below, as from a missing row, is raised to 1.
                    if (tmpMoniRecordNo <= 0)
                    {
                        tmpMoniRecordNo = 1;
                    }

                    SetMonitorInfoFieldsets(recvMonitorInfo.RequestID, tmpMoniType, nextTime, tmpMoniRecordNo);

                    List<TxRxDataModel> modelList = new List<TxRxDataModel>();
                    modelTx.HDCMOP = INVALID_HDCMOP;
                    modelTx.UnitAdrs = 0;
                    modelTx.RxDateTime = nextTime;
                    modelList.Add(modelTx);

                    TxRxData.Create(recvMonitorInfo.RequestID, modelList);
                }
            }
        }

        /// <summary>
        /// MonitorInfo取得用
        /// </summary>
        /// <param name="reqID"></param>
        /// <param name="moniType"></param>
        /// <param name="curTxTime"></param>
        /// <param name="curMoniRecordNo"></param>
        private void GetMonitorInfoFieldsets(string reqID, out string moniType, out DateTime curTxTime, out int curMoniRecordNo)
        {
            // A null result is mapped to defaults instead of throwing, so an unknown request ID
            // still yields usable out values.
            MonitorInfoModel model = MonitorInfo.Get(reqID);
            if (model != null)
            {
                curTxTime = model.CurTxDateTime;
                moniType = model.MoniType;
                curMoniRecordNo = model.CurMoniRecordNo;
            }
            else
            {
                // MinTimeValue is a resource string parsed by DateTime.Parse under the current
                // culture, so it must be in a format that culture accepts.
                curTxTime = DateTime.Parse(Resources.MinTimeValue);
                moniType = "";
                curMoniRecordNo = 0;
            }
        }

        /// <summary>
        /// MonitorInfo更新用(旧リビジョン)
        /// </summary>
        /// <param name="reqID"></param>
        /// <param name="moniType"></param>
        /// <param name="curTxTime"></param>
        /// <param name="curMoniRecordNo"></param>
        private void SetMonitorInfoFieldsets(string reqID, string moniType, DateTime curTxTime, int curMoniRecordNo)
        {
        }

        /// <summary>
        /// MonitorInfo更新用
        /// </summary>
        /// <param name="recvMonitorInfo"></param>
        private int SetMonitorInfo(MonitorInfoModel recvMonitorInfo)
        {
            // Passes the model straight to MonitorInfo.Set and returns its result unchanged.
            return MonitorInfo.Set(recvMonitorInfo);
        }
        #region  MN受信データの状態 enum
        private enum ReceiveMailDataAnalyzeState
        {
            None,   //何もしてない状態
            Setting,    //行解析
            Data,   //行のベタ解析
        }
        #endregion
    }
}
