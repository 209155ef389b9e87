/*
 * Turns mail fetched over POP into database rows, with the path chosen by the mail's type. StoreDb
 * takes the mail at an index in the list given to the constructor or SetMailBodyList and pulls a
 * request ID from its subject. For a system notice it updates the monitor name and then either
 * stores unit records built from an XML body or parses a line-based send/receive log through
 * AnalyzeConvertMailFormat. For an error notice it builds an ErrorMailInfoModel in
 * CreateErrMailInfoModel and inserts it into the open database. The log parser carries date, time
 * and record-number state from line to line, and it keeps the last response-frame time in
 * _monStartDateTime between calls.
 */
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// G50Xxxx.Txtの変換を行う。
    /// </summary>
    public class G50MailToDb
    {
        #region 【共通】変数
        /// <summary>
        /// Source of the two database managers read in the constructor, and of the unit managers
        /// used in InsertUnitUpdateDb.
        /// </summary>
        MainteToolNetLibrary _mtPackage;
        DatabaseManager _dbManager;
        OpenDatabaseManager _openDBManager;
        List<PopMail> _mailList;
        /// <summary>
        /// Set from each response frame's date and time in AnalyzeConvertMailFormat. As an instance
        /// field it keeps its value across StoreDb calls, and it is what the debug output prints.
        /// </summary>
        DateTime _monStartDateTime;
        /// <summary>
        /// Each caption text is inserted with string.Format into one regex pattern in
        /// CreateErrMailInfoModel, so the pattern only matches the line that carries that caption.
        /// </summary>
        readonly string ERR_MAIL_CAPTION_ErrorDateTime = (string)tv.gzq();
        readonly string ERR_MAIL_CAPTION_ErrorUnitAddress = (string)tv.gzr();
        readonly string ERR_MAIL_CAPTION_ErrorCode = (string)tv.gzs();
        readonly string ERR_MAIL_CAPTION_Status = (string)tv.gzt();
        /// <summary>
        /// Maps a trimmed error-mail status text to a StatusType byte. It is filled once by
        /// InitializeErrorStatusTable.
        /// </summary>
        Dictionary<string, byte> _errorStatusTable;
        /// <summary>
        /// Passed on to each OperationMonitorLibrary built in InsertUnitUpdateDb.
        /// </summary>
        int _edition;
        bool _isAnalysisToolAuth;
        Dictionary<string, OpenDBConvert> _openDBConvertList;
        #endregion

        /// <summary>データベースへの格納件数</summary>
        public int Count => _mailList.Count;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mailBodyList">対象となるメール本文の配列を保有するオブジェクト</param>
        /// <param name="mtPackage">メンテナンスツールパッケージ</param>
        [Obsolete("旧インタフェースを暫定的に残したもの。新しく使用する場合は同名の別の方を利用すること。")]
        public G50MailToDb(List<PopMail> mailBodyList, MainteToolNetLibrary mtPackage) : this(mtPackage, 0, false)
        {
            // The chained constructor has already set up the managers and the status table, with
            // edition 0 and isAnalysisToolAuth false. Only the mail list is added here.
            _mailList = mailBodyList;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtPackage">メンテナンスツールパッケージ</param>
        public G50MailToDb(MainteToolNetLibrary mtPackage, int edition, bool isAnalysisToolAuth)
        {
            _mtPackage = mtPackage;
            // Only the references held by the package at construction time are kept, so this
            // instance goes on using them even if the package later holds other manager objects.
            _dbManager = _mtPackage.DBManager;
            _openDBManager = _mtPackage.OpenDBManager;
            _edition = edition;
            _isAnalysisToolAuth = isAnalysisToolAuth;
            _openDBConvertList = new Dictionary<string, OpenDBConvert>();
            // The status table has to exist before StoreDb reaches CreateErrMailInfoModel, which
            // reads it for every error mail.
            InitializeErrorStatusTable();
        }

        /// <summary>
        /// メール本文リストをセットする
        /// </summary>
        /// <param name="mailBodyList">メールBodyリスト</param>
        public void SetMailBodyList(List<PopMail> mailBodyList)
        {
            // Replaces the list that StoreDb indexes into. The mailNo values passed to StoreDb are
            // positions in this list.
            _mailList = mailBodyList;
        }

        /// <summary>
        /// 引数で指定されたメール内容をデータベースに格納する。
        /// </summary>
        /// <param name="mailNo">メール配列のインデックス値</param>
        /// <returns>データベース格納には、常に成功する。</returns>
        public bool StoreDb(int mailNo)
        {
            // Forwards with a plotInterval of 5.
            return StoreDb(mailNo, 5);
        }

        /// <summary>
        /// 引数で指定されたメール内容をデータベースに格納する。
        /// </summary>
        /// <param name="mailNo">メール配列のインデックス値</param>
        /// <returns>データベース格納には、常に成功する。</returns>
        public bool StoreDb(int mailNo, int plotInterval)
        {
            // Nothing in the method sets this to false, so every call that completes returns true.
            // An exception thrown during parsing is the only other outcome.
            bool returnValue = true;
            string requestId = "";

            //件名からリクエストNoを引っ張ってくる。
            Match mailSubjectRE = Regex.Match(_mailList[mailNo].Header[(string)tv.gzl()][0], (string)tv.gzm(), RegexOptions.IgnoreCase);
            if (mailSubjectRE.Success)
            {
                requestId = mailSubjectRE.Groups[(string)tv.gzn()].Value;
            }

            //システム通知のメールか、障害メールかを判別する
            if (_mailList[mailNo].MailType == PopMail.PopMailType.Monitor) //システム通知メールの場合
            {
                // Stays empty when the start text or the closing delimiter is missing. It is then
                // used as it is for the unit lookup and unit records below.
                string monitorName = "";

                // メンテナンスツールID+カスタマ番号を含んだ文字列を取得する
                int meaninglessCharExistIndex = _mailList[mailNo].Body.Text.IndexOf((string)tv.gzo()) + 11;
                // IndexOf gives -1 when the marker is missing, so anything up to 10 means not found.
                if (meaninglessCharExistIndex > 10)
                {
                    // The delimiter is searched for only from the start position on, so an earlier
                    // occurrence cannot end the name. Example: start at 40 and delimiter at 52
                    // give a 12-character name.
                    int charCount = _mailList[mailNo].Body.Text.IndexOf((string)tv.dji(), meaninglessCharExistIndex);
                    // Without the delimiter after the start the name stays empty.
                    if (charCount >= 0)
                    {
                        monitorName = _mailList[mailNo].Body.Text.Substring(meaninglessCharExistIndex, charCount - meaninglessCharExistIndex);
                    }
                }

                //監視名称を更新する
                if (requestId.Length > 0)
                {
                    // Runs only when the subject gave a request ID. The name written may still be
                    // empty here.
                    _dbManager.MonitorInfo.UpdateMonitorName(monitorName, requestId);
                }

                //メール本文中に機種情報が書かれていた場合、ユニット情報のDB格納を実施する
                if (_mailList[mailNo].Body.Text.Contains((string)tv.gzp()))
                {
                    List<UnitInfoModel> xmlUnitInfoList = new List<UnitInfoModel>(0);      //DB格納データ
                    // These are the units already stored under this monitor name. Their highest
                    // UnitNo sets where the numbering of the new units starts.
                    List<UnitInfoModel> existUnitInfoList = _dbManager.UnitInfo.Get(monitorName);    //DB内に格納されているデータ
                    // With no stored units the count starts at 0, so the first new unit gets
                    // UnitNo 1. With stored numbers 1, 2 and 5, the next unit gets 6.
                    int addCount = (existUnitInfoList.Any() ? existUnitInfoList.Select(t => t.UnitNo).Max() : 0); //追加カウント用

                    //XMLファイルで受信されているMnetユニット情報リストの数だけループ
                    foreach (XmlUnitInfoList.UnitInfoRecordValue unitInfoRecord in ((XmlUnitInfoList)XmlFactory.CreateXml(XmlType.UnitInfoList, _mailList[mailNo].Body.Text, null, null)).GetRecords())
                    {
                        UnitInfoModel newUnitRecord = new UnitInfoModel();

                        // Incremented before use, so each record gets the next number after the
                        // current maximum.
                        addCount++;

                        // Units are keyed by the monitor name taken from the body, not by the
                        // request ID taken from the subject.
                        newUnitRecord.RequestID = monitorName;
                        newUnitRecord.UnitNo = (byte)addCount;
                        newUnitRecord.UnitAdrs = (byte)unitInfoRecord.Adrs;
                        // These codes are parsed as hexadecimal without a prefix, so "1A" gives 26
                        // and "FFFF" gives -1 as Int16. Text that is not hex throws
                        // FormatException, and then nothing from this mail reaches the bulk Create
                        // below.
                        newUnitRecord.UnitAttrCode = Int16.Parse(unitInfoRecord.Attr, NumberStyles.AllowHexSpecifier);
                        newUnitRecord.UnitKisyuCode = Int16.Parse(unitInfoRecord.ModelCd, NumberStyles.AllowHexSpecifier);
                        newUnitRecord.UnitTypeCode = Int16.Parse(unitInfoRecord.TypeCd, NumberStyles.AllowHexSpecifier);
                        newUnitRecord.LocationCode = Int16.Parse(unitInfoRecord.Location, NumberStyles.AllowHexSpecifier);
                        // Capacity alone is parsed as decimal, so "1A" here throws where it would
                        // pass for the hex fields.
                        newUnitRecord.UnitCapa = Int16.Parse(unitInfoRecord.Capa);
                        newUnitRecord.RomVerMain = unitInfoRecord.Romver1;
                        newUnitRecord.RomVerSub = unitInfoRecord.Romver2;
                        newUnitRecord.UnitRomSubNo = unitInfoRecord.SubNo;
                        newUnitRecord.MNETver = Int16.Parse(unitInfoRecord.Mver, NumberStyles.AllowHexSpecifier);
                        newUnitRecord.UnitType = unitInfoRecord.UnitType;
                        newUnitRecord.ConnectInfo = unitInfoRecord.ConnectInfo;
                        // Group and branch numbers are narrowed to Int16 by explicit casts.
                        newUnitRecord.GroupNo = (Int16)unitInfoRecord.GroupNo;
                        newUnitRecord.BunkiNo = (Int16)unitInfoRecord.BunkiNo;
                        newUnitRecord.UnitTypeName = unitInfoRecord.UnitTypeName;

                        //現地警報可能の情報を取得する
                        if (unitInfoRecord.LumpMonitorEnabled == XmlUnitInfoList.Enabled.True)
                        {
                            // Enabled maps to -3, and every other value maps to 0.
                            newUnitRecord.LumpMonitorEnabled = -3;
                        }
                        else
                        {
                            newUnitRecord.LumpMonitorEnabled = 0;
                        }
                        newUnitRecord.PreErrorDataNum = (Int16)unitInfoRecord.PreErrorDataNum;
                        newUnitRecord.MonCommGene = unitInfoRecord.MonCommGene;
                        newUnitRecord.Comment = unitInfoRecord.Comment;

                        // Each record gets its own current local time as it is built.
                        newUnitRecord.Updated = DateTime.Now;
                        newUnitRecord.IncidentStatus = "";

                        // Each unit is registered and run through the monitor command chain before
                        // the batch of records is written. If that step throws, the batch is never
                        // written.
                        InsertUnitUpdateDb(monitorName, newUnitRecord, unitInfoRecord.ResponseCommands);

                        xmlUnitInfoList.Add(newUnitRecord);
                    }

                    // All new units go to the database in one call after the loop. An XML list
                    // with no records passes an empty list.
                    _dbManager.UnitInfo.Create(xmlUnitInfoList);

                }
                else if (_mailList[mailNo].Body.Text.Contains((string)tv.gyn()))
                {
                    //変数宣言
                    List<int> addressList = new List<int>(0); //対象アドレスリスト
                    DateTime lastTimeDateTime;

                    // 送受信データログをデータベースに格納する
                    AnalyzeConvertMailFormat(_mailList[mailNo].Body.Text, ref addressList, out lastTimeDateTime);

                    //0.1秒処理を止める
                    System.Threading.Thread.Sleep(100);
                }
            }
            else if (_mailList[mailNo].MailType == PopMail.PopMailType.Error) //障害通知メールの場合
            {
                // The body text is passed whole; field extraction happens in
                // CreateErrMailInfoModel.
                string ErrMailBodyStr = _mailList[mailNo].Body.Text;

                //メール解析の実施
                ErrorMailInfoModel erroMailInfo = CreateErrMailInfoModel(requestId, ErrMailBodyStr);

                // Any exception from the insert is caught and dropped, so an error mail that
                // cannot be stored still lets StoreDb return true. The parsing above sits outside
                // the try, so exceptions raised there still reach the caller.
                try
                {
                    _openDBManager.ErrorMailInfo.InsertErrorMailInfo(erroMailInfo);
                }
                catch (Exception) { }
            }

            return returnValue;
        }

        /// <summary>
        /// 障害通知メールのステータスにより、GPB禁止/許可フラグを取得するためのコンバータテーブルの生成
        /// </summary>
        private void InitializeErrorStatusTable()
        {
            // Four status texts map onto two StatusType values, two to ERROR and two to RECOVER.
            // CreateErrMailInfoModel treats any text outside the table as ERROR.
            _errorStatusTable = new Dictionary<string, byte>();
            _errorStatusTable.Add((string)tv.gzh(), (byte)ErrorMailInfoModel.StatusType.ERROR);
            _errorStatusTable.Add((string)tv.gzi(), (byte)ErrorMailInfoModel.StatusType.RECOVER);
            _errorStatusTable.Add((string)tv.gzj(), (byte)ErrorMailInfoModel.StatusType.ERROR);
            _errorStatusTable.Add((string)tv.gzk(), (byte)ErrorMailInfoModel.StatusType.RECOVER);
        }

        #region メール解析
        /// <summary>
        /// G50の監視データ変換形式メールを解析する。
        /// </summary>
        /// <param name="mailBodyStr">メール本文格納変数</param>
        private void AnalyzeConvertMailFormat(string mailBodyStr, ref List<int> addressList, out DateTime lastTimeDateTime)
        {
            //変数宣言
            Hashtable settingInfo = new Hashtable(13);   //設定内容
            // Compact start date whose first 4, next 2 and last 2 characters are year, month and
            // day. The start-time setting reads it, so the start date must appear earlier in the
            // block.
            string StartDate = "";
            // Holds year, separator, month, separator, day once the current-date setting is read.
            // It moves on by one day when the time of day rolls back past midnight.
            string CurDate = "";
            // Time of the current data line, as hours, separator, minutes, separator, seconds.
            // PrevTime holds the time of the line before it.
            string CurTime = "";
            string PrevTime = "";
            // Send interval from the settings, passed to each record-number lookup.
            int sendInterval = 0;
            // Used as the base time of the lookups when the block has no start-time setting.
            DateTime iniDateTime = new DateTime(2000, 1, 1, 0, 0, 0);
            // MinValue here and -1 below mark that no record number has been looked up yet.
            DateTime curDateTime = DateTime.MinValue;
            int lastRecordNumber = -1;

            //設定データの格納
            List<TxRxDataModel> txrxDataList = new List<TxRxDataModel>();

            //通信開始前の時刻を入れておく
            lastTimeDateTime = new DateTime(2001, 1, 1, 0, 0, 0);

            //改行で分割する
            string[] mailBodyStrArray = mailBodyStr.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            //解析ステータス
            MnetAnalyzeState analyzeState = MnetAnalyzeState.None;

            //1行ずつ解析する
            for (int i = 0; i < mailBodyStrArray.Length; i++)
            {
                // Lines are split on Environment.NewLine only, so a body using other line endings
                // stays a single line.
                string mailBodyStrLine = mailBodyStrArray[i];

                //設定開始検出
                if (mailBodyStrLine.IndexOf((string)tv.gyn()) != -1)
                {
                    // A line that holds a marker only switches the state and is not parsed itself.
                    // The checks run in this order, so a line holding more than one marker counts
                    // as the first one checked.
                    analyzeState = MnetAnalyzeState.Setting;
                }
                //データ開始検出
                else if (mailBodyStrLine.IndexOf((string)tv.gyo()) != -1)
                {
                    analyzeState = MnetAnalyzeState.Data;
                }
                //最終行の検出
                else if (mailBodyStrLine.IndexOf((string)tv.gyp()) != -1)
                {
                    analyzeState = MnetAnalyzeState.None;
                    // Parsing stops at the end marker, and any later lines are ignored.
                    break;
                }
                else
                {
                    //動作設定データであるか？
                    if (analyzeState == MnetAnalyzeState.Setting)
                    {
                        //設定内容の解析
                        Match settingRE = Regex.Match(mailBodyStrLine, (string)tv.gyq(), RegexOptions.IgnoreCase);
                        // Lines that do not match the setting pattern are skipped without error.
                        if (settingRE.Success)
                        {
                            string key;
                            string value = "";
                            // The key group decides how the value group is read. Every matched key
                            // ends up in settingInfo.
                            key = settingRE.Groups[(string)tv.eyn()].Value;
                            if (key == (string)tv.gsl())
                            {
                                value = settingRE.Groups[(string)tv.gyr()].Value;
                            }
                            else if (key == (string)tv.gys())
                            {
                                value = settingRE.Groups[(string)tv.gyr()].Value;
                                StartDate = value;
                            }
                            else if (key == (string)tv.gyt())
                            {
                                value = settingRE.Groups[(string)tv.gyr()].Value;
                                string StartTime_tmp = value;
                                // Needs StartDate from an earlier line; if it is still empty,
                                // Substring throws. Example: a time of 093000 gives hour 9, minute
                                // 30, second 0.
                                int strtYear = int.Parse(StartDate.Substring(0, 4));
                                int strtMon = int.Parse(StartDate.Substring(4, 2));
                                int strtDay = int.Parse(StartDate.Substring(6, 2));
                                int hour = int.Parse(StartTime_tmp.Substring(0, 2));
                                int min = int.Parse(StartTime_tmp.Substring(2, 2));
                                int sec = int.Parse(StartTime_tmp.Substring(4, 2));

                                // The DateTime constructor throws for out-of-range parts such as
                                // month 13.
                                iniDateTime = new DateTime(strtYear, strtMon, strtDay, hour, min, sec);
                            }
                            else if (key == (string)tv.det())
                            {
                                value = settingRE.Groups[(string)tv.gyr()].Value;
                                CurDate = value;
                                //2070年代の処理を追加
                                int year = int.Parse(value.Substring(0, 4));
                                // A year of 2070 or more is moved back 100 years while the four
                                // month and day digits are kept, so year 2075 becomes 1975.
                                if (year >= 2070)
                                {
                                    value = (year - 100).ToString() + value.Substring(4, 4);
                                }
                                // Later code reads this back at offsets 0, 5 and 8 and splits it
                                // on the same separator, which only fits a one-character
                                // separator.
                                CurDate = value.Substring(0, 4) + tv.diu() + value.Substring(4, 2) + tv.diu() + value.Substring(6, 2);
                            }
                            else if (key == (string)tv.gyu())
                            {
                                // The interval goes only into sendInterval. Because value stays
                                // empty, settingInfo stores an empty string for this key. A
                                // non-numeric interval throws.
                                sendInterval = int.Parse(settingRE.Groups[(string)tv.gyr()].Value);
                            }
                            else
                            {
                                value = settingRE.Groups[(string)tv.gyr()].Value;
                            }
                            // A repeated key overwrites the earlier value. For the current-date
                            // key, the stored value is the year-adjusted compact form.
                            settingInfo[key] = value;
                        }
                    }
                    // 監視データであるか？
                    else if (analyzeState == MnetAnalyzeState.Data)
                    {
                        // 監視データの解析
                        Match monResultRE = Regex.Match(mailBodyStrLine, (string)tv.gyv(), RegexOptions.IgnoreCase);
                        // Only lines that match the data pattern are handled. Other lines inside
                        // the data section are skipped.
                        if (monResultRE.Success)
                        {
                            int destNo = 0;
                            // An empty address group leaves the destination at 0.
                            if (monResultRE.Groups[(string)tv.gyw()].Value != "")
                            {
                                destNo = int.Parse(monResultRE.Groups[(string)tv.gyw()].Value);
                            }
                            string fromTo = monResultRE.Groups[(string)tv.gyx()].Value;
                            string tmpCurTime = monResultRE.Groups[(string)tv.gyy()].Value;

                            //時間を取得し記憶する（周期を取得するため）
                            PrevTime = CurTime;

                            // Inserts separators into the compact hhmmss time. Fewer than six
                            // characters make Substring throw.
                            CurTime = tmpCurTime.Substring(0, 2) + tv.ctg() + tmpCurTime.Substring(2, 2) + tv.ctg() + tmpCurTime.Substring(4, 2);

                            //時間が前回より戻っていたら、日付を変える
                            if (string.Compare(CurTime, 0, PrevTime, 0, 8) < 0)
                            {
                                TimeSpan ts1 = new TimeSpan(int.Parse(PrevTime.Substring(0, 2)), int.Parse(PrevTime.Substring(3, 2)), int.Parse(PrevTime.Substring(6, 2)));
                                TimeSpan ts2 = new TimeSpan(int.Parse(CurTime.Substring(0, 2)), int.Parse(CurTime.Substring(3, 2)), int.Parse(CurTime.Substring(6, 2)));
                                // Only a step back of more than 12 hours counts as passing
                                // midnight. 23:59:50 followed by 00:00:05 is 23:59:45 back and
                                // moves the date on; 10:00:00 followed by 09:59:00 leaves it as it
                                // is.
                                if (ts1.Subtract(ts2) > new System.TimeSpan(12, 0, 0))
                                {
                                    //日付を1日進める
                                    CurDate = (new DateTime(int.Parse(CurDate.Substring(0, 4)), int.Parse(CurDate.Substring(5, 2)), int.Parse(CurDate.Substring(8, 2))) + new TimeSpan(1, 0, 0, 0)).ToString((string)tv.elt());
                                }
                            }

                            // Every frame except the response frame is sorted here. The response
                            // frame goes to the else branch, which resets the timing reference.
                            if (fromTo != (string)tv.fax())
                            {
                                bool isTarget = false;
                                // Of the three named frame texts, two are dropped and one is kept.
                                // Any other frame text is also kept.
                                if (fromTo == (string)tv.gyz()) //何も通信が発生していない状態のときの応答コマンド
                                {
                                    //何も検出させない
                                    isTarget = false;
                                }
                                else if (fromTo == (string)tv.gza())
                                {
                                    isTarget = true;
                                }
                                else if (fromTo.Contains((string)tv.gzb()))
                                {
                                    //何も検出させない。センタからMNETﾕﾆｯﾄへのコマンド
                                    isTarget = false;
                                }
                                else
                                {
                                    isTarget = true;
                                }

                                if (isTarget)
                                {
                                    MnetRcvBufferElement rcvInfo = new MnetRcvBufferElement();

                                    rcvInfo.RcvFrame = fromTo;
                                    rcvInfo.Address = destNo;
                                    // The request ID comes from a setting read earlier in the
                                    // block. The Hashtable indexer gives null when that key was
                                    // never set.
                                    rcvInfo.RequestID = (string)settingInfo[tv.gsl()];
                                    // Built from CurDate and CurTime, so it already includes any
                                    // day rollover applied above.
                                    rcvInfo.AnsDateTime = new DateTime(int.Parse(CurDate.Substring(0, 4)), int.Parse(CurDate.Substring(5, 2)), int.Parse(CurDate.Substring(8, 2)), int.Parse(CurTime.Substring(0, 2)), int.Parse(CurTime.Substring(3, 2)), int.Parse(CurTime.Substring(6, 2)));
                                    rcvInfo.IsGotten = false;

                                    TxRxDataModel txrxData2 = new TxRxDataModel();
                                    // This record and the response-frame record both use the fixed
                                    // self address 251 and TxOrRx 1.
                                    txrxData2.SelfAdrs = 251;
                                    txrxData2.UnitAdrs = (byte)destNo;
                                    txrxData2.RxDateTime = rcvInfo.AnsDateTime;
                                    txrxData2.HDCMOP = fromTo;
                                    txrxData2.TxOrRx = 1;
                                    txrxData2.Updated = DateTime.Now;

                                    // The lookup runs only while no record number or transmit time
                                    // is known, that is, before the first response frame or the
                                    // first lookup. After that, each kept frame reuses the same
                                    // number and time until the next response frame.
                                    if ((lastRecordNumber == -1) | (curDateTime == DateTime.MinValue))
                                    {
                                        // 2次絞込処理
                                        _dbManager.TxRxData.Get_NearTxDateTimeRecordNo(rcvInfo.RequestID, iniDateTime, rcvInfo.AnsDateTime, sendInterval, false, ref curDateTime, ref lastRecordNumber);
                                    }

                                    txrxData2.MoniRecordNo = lastRecordNumber;
                                    txrxData2.TxDateTime = curDateTime;

                                    txrxDataList.Add(txrxData2);

                                    // Each frame is written in its own Create call and the list is
                                    // then cleared, so it never holds more than one record.
                                    _dbManager.TxRxData.Create(rcvInfo.RequestID, txrxDataList);
                                    txrxDataList.Clear();

                                    DateTime monitorStartDateTime = _monStartDateTime;
                                    int moniRecordNo = txrxData2.MoniRecordNo;
                                    Debug.Print($"{monitorStartDateTime} : {moniRecordNo}");

                                    //結果の格納先リストが無ければ追加する
                                    if (addressList.IndexOf(destNo) == -1)
                                    {
                                        addressList.Add(destNo);
                                    }
                                }
                            }
                            else //応答フレームの場合
                            {
                                // Splits on the separators inserted earlier to rebuild the frame
                                // time as integers.
                                string[] curDateSplitArray = CurDate.Split(new string[] { (string)tv.diu() }, StringSplitOptions.None);
                                string[] curTimeSplitArray = CurTime.Split(new string[] { (string)tv.ctg() }, StringSplitOptions.None);

                                // This time becomes the new reference for the lookup below, and it
                                // is handed back through lastTimeDateTime.
                                _monStartDateTime = new DateTime(int.Parse(curDateSplitArray[0]), int.Parse(curDateSplitArray[1]), int.Parse(curDateSplitArray[2]), int.Parse(curTimeSplitArray[0]), int.Parse(curTimeSplitArray[1]), int.Parse(curTimeSplitArray[2]));
                                lastTimeDateTime = _monStartDateTime;

                                MnetRcvBufferElement rcvInfo = new MnetRcvBufferElement();

                                rcvInfo.RcvFrame = fromTo;
                                rcvInfo.Address = 0;
                                rcvInfo.RequestID = (string)settingInfo[tv.gsl()];
                                rcvInfo.AnsDateTime = new DateTime(int.Parse(CurDate.Substring(0, 4)), int.Parse(CurDate.Substring(5, 2)), int.Parse(CurDate.Substring(8, 2)), int.Parse(CurTime.Substring(0, 2)), int.Parse(CurTime.Substring(3, 2)), int.Parse(CurTime.Substring(6, 2)));
                                rcvInfo.IsGotten = false;

                                TxRxDataModel txrxData = new TxRxDataModel();

                                txrxData.SelfAdrs = 251;
                                txrxData.UnitAdrs = (byte)destNo;
                                txrxData.RxDateTime = rcvInfo.AnsDateTime;
                                txrxData.HDCMOP = fromTo;
                                txrxData.TxOrRx = 1;
                                txrxData.Updated = DateTime.Now;

                                // Seeded with the frame time before the lookup, which can replace
                                // it through ref.
                                curDateTime = _monStartDateTime;

                                // 1次絞込処理
                                _dbManager.TxRxData.Get_NearTxDateTimeRecordNo(rcvInfo.RequestID, iniDateTime, rcvInfo.AnsDateTime, sendInterval, true, ref curDateTime, ref lastRecordNumber);

                                // A lookup result of 0 or less is raised to 1, so stored record
                                // numbers from a response frame start at 1.
                                if (lastRecordNumber <= 0)
                                {
                                    lastRecordNumber = 1;
                                }

                                txrxData.MoniRecordNo = lastRecordNumber;
                                txrxData.TxDateTime = curDateTime;

                                txrxDataList.Add(txrxData);

                                _dbManager.TxRxData.Create(rcvInfo.RequestID, txrxDataList);
                                txrxDataList.Clear();

                                //DB記録
                                MonitorInfoModel monitorInfo = _dbManager.MonitorInfo.Get((string)settingInfo[tv.gsl()]);
                                // With no monitor row for the request ID yet, a full row is
                                // created from the settings. Otherwise only the current transmit
                                // time, record number and update time are written.
                                if (monitorInfo == null)
                                {
                                    monitorInfo = new MonitorInfoModel();

                                    monitorInfo.RequestID = (string)settingInfo[tv.gsl()];
                                    // The name is a fixed prefix followed by the current local
                                    // time in a fixed format.
                                    monitorInfo.MonitorName = tv.fau() + DateTime.Now.ToString((string)tv.daq());
                                    monitorInfo.G50_ProductNo = null;
                                    monitorInfo.G50_Name = null;
                                    monitorInfo.G50_LocationID = null;
                                    monitorInfo.Finished = 0; //監視開始中
                                    monitorInfo.DataType = (string)tv.fav();
                                    monitorInfo.MoniType = (string)tv.fam();
                                    monitorInfo.Comment = null;
                                    monitorInfo.StartDateTime = curDateTime;
                                    monitorInfo.SendInterval = sendInterval;
                                    // EndDateTime is parsed from fixed text using the current
                                    // culture.
                                    monitorInfo.EndDateTime = DateTime.Parse((string)tv.ewg());
                                    monitorInfo.CurTxDateTime = _monStartDateTime;
                                    monitorInfo.CurMoniRecordNo = lastRecordNumber;
                                    monitorInfo.Updated = System.DateTime.Now;
                                    monitorInfo.CustomerName = null;
                                    monitorInfo.DatabaseName = null;
                                    monitorInfo.TableName = null;
                                    monitorInfo.AreaName = null;
                                    monitorInfo.AcSystemName = null;
                                    monitorInfo.OperateMode = 0; //情報
                                    monitorInfo.AccessNo = null;
                                    monitorInfo.SeriesNo = 0;
                                    monitorInfo.SeriesName = null;
                                    monitorInfo.LoginPassword = null;
                                    monitorInfo.IsFlexibleCycle = 0;
                                    monitorInfo.BralefenToolVersion = null;
                                    monitorInfo.OSVersion = null;
                                    monitorInfo.OSLocalizeInfo = null;
                                    monitorInfo.ConnectStatus = null;
                                    monitorInfo.SupportComment = null;
                                    monitorInfo.DialUpName = null;
                                    monitorInfo.G50_IpAddress = null;
                                    // Strings.Left keeps at most the first 50 characters.
                                    monitorInfo.G50_MailFrom = Strings.Left((string)settingInfo[tv.gzc()], 50);
                                    monitorInfo.SMTP_IpAddress = (string)settingInfo[tv.gzd()];
                                    monitorInfo.G50_MailTo1 = Strings.Left((string)settingInfo[tv.gze()], 50);
                                    monitorInfo.G50_MailTo2 = null;
                                    monitorInfo.G50_MailTo3 = null;
                                    monitorInfo.G50_MailTo4 = null;
                                    monitorInfo.G50_MailTo5 = null;
                                    // Conversion.Val reads the leading number of the text, so
                                    // "30s" gives 30 and text that starts with no digits gives 0.
                                    monitorInfo.CommandInterval = (int)Conversion.Val((string)settingInfo[tv.gzf()]);
                                    monitorInfo.NotifyInterval = (int)Conversion.Val((string)settingInfo[tv.gzg()]);
                                    monitorInfo.PopAccessInterval = 0;

                                    _dbManager.MonitorInfo.Set(monitorInfo);
                                }
                                else
                                {
                                    monitorInfo.RequestID = (string)settingInfo[tv.gsl()];
                                    monitorInfo.CurTxDateTime = curDateTime;
                                    monitorInfo.CurMoniRecordNo = lastRecordNumber;
                                    monitorInfo.Updated = System.DateTime.Now;

                                    // Only the time, record number and update stamp change on an
                                    // existing row; the rest of it is left as stored.
                                    _dbManager.MonitorInfo.SetDateTimeRecordNumber(monitorInfo);
                                }

                                DateTime monitorStartDateTime = _monStartDateTime;
                                int moniRecordNo = txrxData.MoniRecordNo;
                                Debug.Print($"{monitorStartDateTime} : {moniRecordNo}");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// G50Xxx.txtメール解析を実施し、格納用データを生成する。
        /// </summary>
        /// <param name="monitorName">監視名称</param>
        /// <param name="ErrMailBodyStr">メール本文</param>
        private ErrorMailInfoModel CreateErrMailInfoModel(string monitorName, string ErrMailBodyStr)
        {
            //格納用データモデル
            ErrorMailInfoModel data = new ErrorMailInfoModel();

            //送信元の登録
            data.FromAddress = monitorName;

            //受信メール内の文字コードを考慮する
            ErrMailBodyStr = Encoding.GetEncoding((string)tv.gyd()).GetString(Encoding.UTF8.GetBytes(ErrMailBodyStr));

            //発生日時の解析
            Match errorDateTimeRE = Regex.Match(ErrMailBodyStr, string.Format((string)tv.gye(), ERR_MAIL_CAPTION_ErrorDateTime), RegexOptions.IgnoreCase);
            // Each field is found with its own caption-based pattern. A field that is not found
            // gets a default value instead of failing.
            if (errorDateTimeRE.Success)
            {
                string tmp = errorDateTimeRE.Groups[(string)tv.gyf()].Value; //発生日時を格納した文字列

                // Two exact formats are tried with the invariant culture. Text that matches
                // neither throws FormatException, which leaves this method and, because the call
                // in StoreDb sits before its try, reaches StoreDb's caller.
                data.ErrorDateTime = System.DateTime.ParseExact(tmp, new string[] { (string)tv.dft(), (string)tv.gyg() }, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);

            }
            else
            {
                // MinValue marks a mail with no date line.
                data.ErrorDateTime = DateTime.MinValue;
            }

            //発生アドレスの解析
            Match errorUnitAddressRE = Regex.Match(ErrMailBodyStr, string.Format((string)tv.gyh(), ERR_MAIL_CAPTION_ErrorUnitAddress), RegexOptions.IgnoreCase);
            if (errorUnitAddressRE.Success)
            {
                string tmp = errorUnitAddressRE.Groups[(string)tv.gyi()].Value; //発生アドレスを格納した文字列

                data.ErrorUnitAddress = tmp;
            }
            else
            {
                // A missing address line is stored as an empty string, not as null.
                data.ErrorUnitAddress = "";
            }

            //エラー内容の解析
            Match errorCodeRE = Regex.Match(ErrMailBodyStr, string.Format((string)tv.gyj(), ERR_MAIL_CAPTION_ErrorCode), RegexOptions.IgnoreCase);
            if (errorCodeRE.Success)
            {
                string tmp = errorCodeRE.Groups[(string)tv.gyk()].Value; //エラー内容を格納した文字列

                //エラー内容を取得
                data.ErrorCode = tmp;
            }
            else
            {
                // A missing code line is likewise stored as an empty string.
                data.ErrorCode = "";
            }

            //状況の解析
            Match errorStatusRE = Regex.Match(ErrMailBodyStr, string.Format((string)tv.gyl(), ERR_MAIL_CAPTION_Status), RegexOptions.IgnoreCase);
            if (errorStatusRE.Success)
            {
                // Trimmed before the table lookup, so surrounding spaces do not affect the match.
                var matchValue = errorStatusRE.Groups[(string)tv.gym()].Value.Trim();
                if (_errorStatusTable.ContainsKey(matchValue))
                {
                    var status = _errorStatusTable[matchValue];
                    data.Status = status;
                }
                else
                {
                    // Status text that is not in the table and a missing status line both give
                    // ERROR.
                    data.Status = (byte)ErrorMailInfoModel.StatusType.ERROR;
                }
            }
            else
            {
                data.Status = (byte)ErrorMailInfoModel.StatusType.ERROR;
            }

            return data;
        }
        #endregion メール解析

        #region ユニットアップデート
        /// <summary>
        /// 取得したユニット情報から、ユニットのドメイン変数を更新する
        /// </summary>
        /// <param name="reportID">リクエストID</param>
        /// <param name="rec">ユニット情報</param>
        /// <param name="responseCommands">応答要求コマンドリスト</param>
        private void InsertUnitUpdateDb(string reportID, UnitInfoModel rec, string[] responseCommands)
        {
            // MonitorCommandGeneratorを通して変数書き換える場合の処理
            OperationMonitorLibrary opeMonitorLib = new OperationMonitorLibrary(_mtPackage, _edition, reportID);

            // A new OperationMonitorLibrary and generator are built on every call, that is, once
            // per unit in the mail.
            MonitorCommandGenerator monitorCmdGenerator = new MonitorCommandGenerator(_mtPackage, opeMonitorLib);
            // The unit is created from its address, attribute, model and location codes, and then
            // loaded with the record's values.
            _mtPackage.UnitInfoManager.CreateUnit((int)rec.UnitAdrs, (int)rec.UnitAttrCode, (int)rec.UnitKisyuCode, (int)rec.LocationCode);
            _mtPackage.UnitInfoManager.UnitAttributeInfo[(int)rec.UnitAdrs].FromDB(rec);

            UnitAttribute unitAttr = _mtPackage.UnitAttributeInfo[(int)rec.UnitAdrs];

            string[] dummyData = new string[0];
            string[] dummyRomSubData = new string[0];
            // The first yt call returns a command array and fills the two out arrays, which
            // replace these empty ones before they are passed to the later calls.
            String[] monitorCommand = monitorCmdGenerator.yt(unitAttr, responseCommands, out dummyData, out dummyRomSubData);

            // When the first call returns no commands, the other two calls are skipped.
            if (monitorCommand.Length > 0)
            {
                // The second and third calls take the first call's outputs, and the third also
                // takes the second's, so their order cannot change.
                MonitorDispTbl[] dispTbls = monitorCmdGenerator.yt(unitAttr, monitorCommand, dummyData, dummyRomSubData);

                //dbのMonitorInfoに格納
                monitorCmdGenerator.yt(reportID, unitAttr, dummyData, dummyRomSubData, dispTbls);
            }
        }

        #endregion ユニットアップデート

        /// <summary>
        /// メール解析ステータス
        /// </summary>
        private enum MnetAnalyzeState : int
        {
            /// <summary>
            /// None applies before any marker and after the end marker. Setting and Data choose
            /// which pattern a line is matched against.
            /// </summary>
            None = 0,
            Setting = 1,
            Data = 2,
        }
    }
}
