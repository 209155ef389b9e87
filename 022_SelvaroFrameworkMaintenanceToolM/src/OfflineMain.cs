/*
 * Serves the main screen in both offline and online modes. It reads stored monitor records from
 * the monitor-data database and turns them into display rows with a formatted monitoring period.
 * It deletes a monitor, checks whether its data was already exported to the open-DB files, and
 * writes the list of those file paths. It runs a dial-up connect and a POP mail fetch and reports
 * each outcome as a status model rather than throwing. It also rebuilds the error-mail name
 * tables, expanding code macros into every concrete code. The connection-setting classes near the
 * end describe the current device and link; OverrideOperateMode copies forced values into an
 * OperateMode's converter settings.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Network.Protocol.Pop;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// オフラインモード、オンラインモードで使用する統括クラス。「メイン」画面上ではこのクラスの処理を使用する。
    /// </summary>
    public class OfflineMain
    {
        /// <summary>
        /// モニタ種別
        /// </summary>
        public enum MonitorType
        {
            /// <summary>
            /// ステータスモニタ
            /// </summary>
            StatusMonitor,
            /// <summary>
            /// システム情報モニタ
            /// </summary>
            SystemInfo,
            /// <summary>
            /// 予兆モニタ
            /// </summary>
            PreErrorMonitor,
            /// <summary>
            /// 統合モニタ(都度収集)
            /// </summary>
            MultiMonitor,
            /// <summary>
            /// 異常時モニタ
            /// </summary>
            IncidentMonitor,
        }
        /// <summary>
        /// 表示列
        /// </summary>
        public enum ViewColumns
        {
            /// <summary>
            /// モニタID
            /// </summary>
            monitorID,
            /// <summary>
            /// モニタ名称
            /// </summary>
            monitorName,
            /// <summary>
            /// モニタ日時
            /// </summary>
            monitorTime,
            /// <summary>
            /// 取得日時
            /// </summary>
            updateTime,
            /// <summary>
            /// 件数
            /// </summary>
            recordNo,
            /// <summary>
            /// コメント
            /// </summary>
            comment,
            /// <summary>
            /// パスワード
            /// </summary>
            password,
            /// <summary>
            /// エリア名
            /// </summary>
            areaName,
            /// <summary>
            /// 現場名称
            /// </summary>
            customerName,
            /// <summary>
            /// 操作モード
            /// </summary>
            monitorMode,
            /// <summary>
            /// 製品機器番号
            /// </summary>
            accessNo,
            /// <summary>
            /// 空調機種番号
            /// </summary>
            sesriesNo,
            /// <summary>
            /// 空調機種名称
            /// </summary>
            sesriesName,
            /// <summary>
            /// システム名称
            /// </summary>
            systemName,
            /// <summary>
            /// モニタ種別
            /// </summary>
            moniType,
        }
        /// <summary>
        /// ソート順
        /// </summary>
        public enum SortKind
        {
            /// <summary>
            /// 降順
            /// </summary>
            Desc,
            /// <summary>
            /// 昇順
            /// </summary>
            Asc,
        }

        /// <summary>
        /// 接続方法
        /// </summary>
        public enum ConnectionMode
        {
            /// <summary>
            /// 未選択
            /// </summary>
            None = 0,

            /// <summary>
            /// LAN
            /// </summary>
            LAN = 1,

            /// <summary>
            /// ダイアルアップ
            /// </summary>
            Dialup = 2
        }

        /// <summary>
        /// 接続状態
        /// </summary>
        public enum ConnectionStatus
        {
            /// <summary>
            /// 未実施
            /// </summary>
            None = 0,
            /// <summary>
            /// 成功
            /// </summary>
            Success = 1,
            /// <summary>
            /// 失敗
            /// </summary>
            Failed = 2
        }

        /// <summary>
        /// 進捗経過通知イベント
        /// </summary>
        public event OnMailCheckProgressChanged MailCheckProgressChanged;

        /// <summary>
        /// メイン
        /// </summary>
        private MainteToolNetLibrary _mtNetPack { get; set; }

        /// <summary>
        /// キャンセルされたか
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OfflineMain(MainteToolNetLibrary mtNetPack)
        {
            // Every database, open-DB and file method below works through this one shared object,
            // so it must be set before any of them is called; the constructor does not check it
            // for null.
            this._mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 進捗経過通知イベント発火
        /// </summary>
        private void OnMailCheckProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The null check lets a mail fetch run with no subscriber attached; otherwise invoking
            // the empty event would throw a NullReferenceException.
            if (this.MailCheckProgressChanged != null)
            {
                // Passes the sender and arguments on unchanged, so subscribers see the mail
                // checker's own progress values.
                this.MailCheckProgressChanged(sender, e);
            }
        }

        /// <summary>
        /// リクエストIDによる情報のDB存在確認
        /// </summary>
        /// <param name="requestId">モニタ毎の一意なID</param>
        /// <returns>存在の有無</returns>
        public bool TxRxDbExists(string requestId)
        {
            // Looks only in the send/receive history table, so a monitor whose header row exists
            // but which has no history for this ID reports false.
            return this._mtNetPack.DBManager.TxRxData.Exists(requestId);
        }

        /// <summary>
        /// 優先的に表示するモニタ情報設定ファイル基準ディレクトリパス取得
        /// </summary>
        /// <returns>基準ディレクトリパス</returns>
        public string GetDbBaseDirectory()
        {
            // Returns the base directory held by the monitor-data database manager, not a path
            // built here.
            return this._mtNetPack.DBManager.BaseDirectory;
        }

        /// <summary>
        /// キャンセルの設定
        /// </summary>
        /// <param name="isCancel">キャンセルを行うかどうか</param>
        public void SetCancel(bool isCancel)
        {
            // Only stores the flag; nothing else in this class reads IsCancel.
            this.IsCancel = isCancel;
        }

        /// <summary>
        /// モニタ情報一覧の取得
        /// </summary>
        /// <param name="monitorType">モニタ種別</param>
        /// <param name="sortColums">指定した列でソート</param>
        /// <param name="sortKind">ソート順</param>
        /// <returns>モニタ情報一覧</returns>
        public OfflineMainModel[] GetMonitorInfoList(MonitorType monitorType, ViewColumns sortColums, SortKind sortKind)
        {
            // The enum arguments are converted to the string keys the database query expects
            // before the query runs; an enum value outside the switch cases turns into an empty
            // string.
            List<OfflineMainModel> result = new List<OfflineMainModel>();
            string moniType = this.GetMonitorTypeString(monitorType);
            string columName = this.GetViewColumnsString(sortColums);
            string sortType = this.GetSortKindString(sortKind);
            // The database does the sorting, so the order of the returned array is the order of
            // this list; the filter below removes rows but never reorders them.
            List<MonitorInfoModel> moniList = this._mtNetPack.DBManager.MonitorInfo.GetAll(moniType, columName, sortType);
            // The date part of every monitoring-period string is chosen once from the
            // English/non-English setting and reused for each row.
            string dateFormat = BralefenCommon.ToDateFormat(English.IsEnglish);
            foreach (var moniInfo in moniList)
            {
                // Rows with no current records are hidden, except for system-information monitors,
                // which are listed even when their record count is zero or negative.
                if (0 < moniInfo.CurMoniRecordNo || monitorType == MonitorType.SystemInfo)
                {
                    OfflineMainModel offMainInfo = new OfflineMainModel();
                    offMainInfo.MonitorID = moniInfo.RequestID;
                    offMainInfo.MonitorName = moniInfo.MonitorName;
                    offMainInfo.RecordNo = moniInfo.CurMoniRecordNo;
                    // Trim is called on the comment, series, area, customer and system names, so
                    // each of these database fields must be non-null; a null one throws
                    // NullReferenceException and aborts the whole list.
                    offMainInfo.Comment = moniInfo.Comment.Trim();
                    offMainInfo.MoniType = monitorType;
                    offMainInfo.UpdateTime = moniInfo.Updated;
                    offMainInfo.MonitorMode = moniInfo.OperateMode;
                    offMainInfo.AccessNo = moniInfo.AccessNo;
                    offMainInfo.SeriesNo = moniInfo.SeriesNo;
                    offMainInfo.SeriesName = moniInfo.SeriesName.Trim();
                    // The stored login password is copied into the display row as it is.
                    offMainInfo.LoginPassword = moniInfo.LoginPassword;
                    offMainInfo.AreaName = moniInfo.AreaName.Trim();
                    offMainInfo.CustomerName = moniInfo.CustomerName.Trim();
                    offMainInfo.SystemName = moniInfo.AcSystemName.Trim();
                    //モニタ時間
                    string monitorTime = moniInfo.StartDateTime.ToString(dateFormat + Resources.DateFormatHHmm);
                    // The period string is built as start date and time, then the separator
                    // constant, then the end time of the current transmission.
                    monitorTime += G50Const.CmUnitNameString.HalfSpWaveDash;
                    monitorTime += moniInfo.CurTxDateTime.ToString(Resources.DateFormatHHmm);
                    // The end date is appended only when the span is at least one full day. For
                    // example, a start at 10:00 and a last transmission at 09:00 the next day is
                    // 23 hours, so only the end time is shown. At 10:00 the next day the span is
                    // exactly 1.0 day, so the end date is added as well.
                    if (1.0 <= (moniInfo.CurTxDateTime - moniInfo.StartDateTime).TotalDays)
                    {
                        // In that case the end date is added after the time, so the string reads
                        // start date-time, separator, end time, then the end date.
                        monitorTime += moniInfo.CurTxDateTime.ToString(Resources.G50ToDB_DateOnly + dateFormat + Resources.DateFormat);
                    }
                    offMainInfo.MonitorTime = monitorTime;
                    result.Add(offMainInfo);
                }
            }
            // Returns an empty array, never null, when the query finds nothing or every row is
            // filtered out.
            return result.ToArray();
        }

        /// <summary>
        /// モニタ情報の削除
        /// </summary>
        /// <param name="requestID">モニタ毎の一意なID</param>
        /// <returns>削除件数</returns>
        public int Delete(string requestID)
        {
            // 送受信データ履歴テーブルの削除
            this._mtNetPack.DBManager.TxRxData.Delete(requestID);
            
            // ユニット情報テーブルの削除
            this._mtNetPack.DBManager.UnitInfo.Delete(requestID);

            // モニタ情報テーブルの削除
            return this._mtNetPack.DBManager.MonitorInfo.Delete(requestID);
        }

        /// <summary>
        /// メール収集の前処理（ネットワーク接続）
        /// </summary>
        /// <param name="NetworkMode">通信環境[0:未選択,1:LAN,2:Dialup]</param>
        /// <param name="DialupSettingName">ダイアルアップ設定名称</param>
        /// <param name="DialupUsername">ダイアルアップユーザ名</param>
        /// <param name="DialupPassword">ダイアルアップパスワード</param>
        /// <returns>接続情報</returns>
        public ConnectionStatusModel CheckMailDialupConnection(int NetworkMode, string DialupSettingName, string DialupUsername, string DialupPassword)
        {
            // The result starts as None with no exception, and that is what the caller gets for
            // LAN or unselected modes, because only dial-up attempts a connection.
            ConnectionStatusModel csModel = new ConnectionStatusModel();
            csModel.ConnectionStatus = ConnectionStatus.None;
            csModel.ConnectException = null;
            // NetworkMode arrives as a raw int, so it is compared with the enum's integer value;
            // any value other than 2 skips the connection entirely.
            if ((int)ConnectionMode.Dialup == NetworkMode)
            {
                try
                {
                    G50DialupSetting g50Dialup;
                    g50Dialup = new G50DialupSetting(this._mtNetPack);
                    // A false return from Connect and a thrown exception both end as Failed, but
                    // only the exception path fills ConnectException, so callers must allow for
                    // Failed with a null exception.
                    if (!g50Dialup.Connect(DialupSettingName, DialupUsername, DialupPassword))
                    {
                        // 接続に失敗
                        csModel.ConnectionStatus = ConnectionStatus.Failed;
                    }
                    else
                    {
                        // 接続に成功
                        csModel.ConnectionStatus = ConnectionStatus.Success;
                    }
                }
                catch (System.Exception ex)
                {
                    // 接続に失敗
                    csModel.ConnectionStatus = ConnectionStatus.Failed;
                    // Any exception type is caught and stored here rather than rethrown, so a
                    // dial-up failure never escapes this method.
                    csModel.ConnectException = ex;
                }
            }
            // Exactly one model is returned on every path; its status stays None unless dial-up
            // was requested.
            return csModel;
        }

        /// <summary>
        /// メール収集の前処理（Popサーバー接続）
        /// </summary>
        /// <param name="PopServer">POPサーバーアドレス</param>
        /// <param name="PopUsername">POPユーザーネーム</param>
        /// <param name="PopPassword">POPパスワード</param>
        /// <returns>メール収集状態</returns>
        public CheckMailStatusModel CheckMail(string PopServer, string PopUsername, string PopPassword)
        {
            //クラス インスタンスを初期化
            CheckMailStatusModel csmModel = new CheckMailStatusModel();
            // Defaults are set before the fetch so that a caller reading the model sees an empty
            // message, a null exception and an empty list rather than nulls; CheckMailException is
            // never filled in this method.
            csmModel.ConnectionStatus = ConnectionStatus.None;
            csmModel.CheckMailErrorMessage = "";
            csmModel.CheckMailException = null;
            // This empty list is replaced by whatever GetMail returns, so after the call
            // PopMailList may be null if the fetch returns null, which MailCount tolerates.
            csmModel.PopMailList = new List<PopMail>();
            //バックグラウンド起動の為、必ずインスタンスを立てて実行すること
            G50MailCheck g50MailCheck = new G50MailCheck();
            //進捗経過表示のイベントを追加
            g50MailCheck.ProgressChanged += new OnMailCheckProgressChanged(this.OnMailCheckProgressChanged);
            //メール受信
            string errorMessage = string.Empty;
            // A new mail checker is made for each call and its progress event is forwarded through
            // this class's own event, so the screen subscribes once to OfflineMain instead of to
            // each checker.
            csmModel.PopMailList = g50MailCheck.GetMail(PopServer, PopUsername, PopPassword, out errorMessage);
            csmModel.CheckMailErrorMessage = errorMessage;
            // Success or failure is decided only by whether the out error message is empty; the
            // number of mails received does not matter, so zero mails with no message still counts
            // as Success.
            if (!string.IsNullOrEmpty(csmModel.CheckMailErrorMessage))
            {
                // 受信に失敗
                csmModel.ConnectionStatus = ConnectionStatus.Failed;
            }
            else
            {
                // 接続に成功
                csmModel.ConnectionStatus = ConnectionStatus.Success;
            }
            return csmModel;
        }

        /// <summary>
        /// NK異常メール情報初期設定処理(NK異常データ情報)を記述
        /// </summary>
        public void InitializeErrorMailInfo()
        {
            // Works on the open-DB manager rather than the monitor-data database used by the
            // listing methods above.
            this._mtNetPack.OpenDBManager.ErrorMailInfo.CreateErrorMailInfo();
        }

        /// <summary>
        /// NK異常メール情報初期設定処理(NK異常状態名称情報)を記述
        /// </summary>
        public void InitializeErrorStatusNameInfo()
        {
            // NK異常状態名称情報を削除
            this._mtNetPack.OpenDBManager.ErrorMailInfo.DeleteErrorStatusNameInfo(Resources.G50MailToDB_ErrorMail_Language);
            // NK異常状態名称情報を挿入
            foreach (var errorStatusNameInfo in
                new ErrorStatusNameInfoModel[]{
                    new ErrorStatusNameInfoModel((byte)0, Resources.G50MailToDB_ErrorMail_Status_Occurrence, Resources.G50MailToDB_ErrorMail_Language),
                    new ErrorStatusNameInfoModel((byte)1, Resources.G50MailToDB_ErrorMail_Status_Recovery, Resources.G50MailToDB_ErrorMail_Language),
                })
            {
                // The names for the current resource language are deleted first and then
                // reinserted, so running this again replaces the two status names (codes 0 and 1)
                // instead of adding duplicates.
                this._mtNetPack.OpenDBManager.ErrorMailInfo.InsertErrorStatusNameInfo(errorStatusNameInfo);
            }
        }

        /// <summary>
        /// NK異常メール情報初期設定処理(NK異常名称情報)を記述
        /// </summary>
        public void InitializeErrorNameInfo()
        {
            // NK異常名称情報を削除
            this._mtNetPack.OpenDBManager.ErrorMailInfo.DeleteErrorNameInfo(Resources.G50MailToDB_ErrorMail_Language);
            // NK異常名称情報を挿入
            Dictionary<string, ErrorNameInfoModel> errorDic = _GetErrorNameDictionary();
            // The existing names for the language are deleted before the new set is built, so if
            // the build or the insert throws, that language is left without error names.
            try
            {
                // The dictionary values are inserted as one array in a single call instead of row
                // by row.
                List<ErrorNameInfoModel> insertData = new List<ErrorNameInfoModel>();
                insertData.AddRange(errorDic.Values);
                this._mtNetPack.OpenDBManager.ErrorMailInfo.InsertErrorNameInfo(insertData.ToArray());
            }
            catch (System.Exception)
            {
                // A bare throw rethrows the original exception with its stack trace, so the
                // try/catch does not change what the caller receives.
                throw;
            }
        }

        /// <summary>
        /// モニタデータDB情報を技研オープンDB情報にすでに済み込み、かつ上書きされたか
        /// </summary>
        /// <param name="requestID">モニタしたデータの過去データの場合は、モニタ毎の一意なID</param>
        /// <param name="openDBPathList">技研オープンDBパスリスト</param>
        /// <returns>技研オープンDB更新したか[true:した、false:してない]</returns>
        public bool CheckOpenDBRefresh(string requestID, string[] openDBPathList)
        {
            // The stored monitor row supplies the start time and the time of the last transmission
            // that are compared with the exported files below.
            var monInfo = this._mtNetPack.DBManager.MonitorInfo.Get(requestID);
            System.DateTime openStartTime = System.DateTime.MinValue;
            System.DateTime openLastTime = System.DateTime.MaxValue;
            // The path list must contain at least one entry; an empty array throws
            // IndexOutOfRangeException here. The start time always comes from the first file.
            var openDBInfo = this._mtNetPack.OpenDBManager.OperationMonitorData.GetOperationMonitorDataInfo(openDBPathList[0]);
            openStartTime = openDBInfo.StartDateTime;
            // With one file, the same file gives both the start and the end; with several, the end
            // time is taken from the last path in the array, so the array must be in time order.
            if (openDBPathList.Length <= 1)
            {
                openLastTime = openDBInfo.EndDateTime;
            }
            else
            {
                // Files between the first and the last are never read; only the two ends decide
                // the result.
                openDBInfo = this._mtNetPack.OpenDBManager.OperationMonitorData.GetOperationMonitorDataInfo(openDBPathList[openDBPathList.Length - 1]);
                openLastTime = openDBInfo.EndDateTime;
            }

            // モニタデータDBが技研オープンDBより一致していた場合は更新されていない
            if (0 == System.DateTime.Compare(monInfo.StartDateTime, openStartTime) &&
                0 == System.DateTime.Compare(monInfo.CurTxDateTime, openLastTime))
            {
                // Not refreshed only when both times match exactly. For example, a monitor started
                // at 08:00 whose last transmission was at 17:00, exported to files spanning 08:00
                // to 17:00, gives false.
                return false;
            }
            // A difference in either time, even by one tick, counts as refreshed. For example,
            // data collected until 18:00 against files ending at 17:00 gives true.
            return true;
        }

        /// <summary>
        /// モニタデータ情報を技研オープンDB情報に各ADB、DBのファイルパスを返す
        /// </summary>
        /// <param name="requestID">モニタしたデータの過去データの場合は、モニタ毎の一意なID</param>
        /// <returns>ファイルパスリスト</returns>
        public string[] GetOpenDBFilePathList(string requestID)
        {
            // Both this method and the file writer below use this lookup, so they always produce
            // the same paths for a request ID.
            return this._mtNetPack.OpenDBManager.OperationMonitorData.GetOpenDBFilePathList(requestID);
        }

        /// <summary>
        /// モニタデータ情報をDBから各ADB、DBのファイルパスリストファイルを技研オープンDBディレクトリ直下に作成
        /// </summary>
        /// <param name="requestIDList">リクエストIDリスト</param>
        /// <param name="outputFilePath">出力ファイル名フルパス</param>
        public void MakeOpenDBFilePathListFile(List<OpenDBRequestIDInfo> requestIDList, string outputFilePath)
        {
            // The writer is opened with append set to false, so an existing file at outputFilePath
            // is overwritten; Encoding.UTF8 also writes a byte-order mark at the start.
            try
            {
                // ファイルを新規作成する
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(outputFilePath, false, Encoding.UTF8))
                {
                    // Request IDs are processed in list order, and each ID's paths are written as
                    // a block in the order the lookup returns them. An empty request list still
                    // leaves an empty, newly created file.
                    foreach (OpenDBRequestIDInfo openDBRequestIDInfo in requestIDList)
                    {
                        string[] filePathArray = this.GetOpenDBFilePathList(openDBRequestIDInfo.RequestID);
                        // A request ID with no files adds nothing to the output, not even a blank
                        // line.
                        if (0 < filePathArray.Length)
                        {
                            // ファイルの内容を書く
                            for (int i = 0; i < filePathArray.Length; i++)
                            {
                                // One path per line, with the writer's default line ending; the
                                // using block flushes and closes the file even if a lookup throws
                                // partway through.
                                sw.WriteLine(filePathArray[i]);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Rethrows unchanged; any lines already written before the failure stay in the
                // file when the writer is disposed.
                throw;
            }
        }
    
        /// <summary>
        /// DBから新規データのモニタ種別を求める
        /// </summary>
        /// <param name="requestIDArray">リクエストID配列</param>
        /// <returns>モニタ種別</returns>
        public OfflineMain.MonitorType GetMonitorTypeFromNewData(string[] requestIDArray)
        {
            // The array is copied into a list only so that List.ForEach can be used in the search
            // below; the array itself is not changed.
            List<string> requestIDList = new List<string>();
            requestIDList.AddRange(requestIDArray);
            
            // resultType is a bit set with one bit per monitor type (bit 0 status, bit 1 system,
            // bit 2 pre-error, and so on) that records which type lists contain any of the given
            // IDs.
            int resultType = 0;
            // Each pass calls GetMonitorInfoList, so one database query runs for each enum value,
            // and the same record-count filter applies; a status monitor with zero records is
            // therefore never matched.
            foreach (OfflineMain.MonitorType type in Enum.GetValues(typeof(OfflineMain.MonitorType)))
            {
                List<OfflineMainModel> moniList = new List<OfflineMainModel>();
                moniList.AddRange(GetMonitorInfoList(type, OfflineMain.ViewColumns.updateTime, OfflineMain.SortKind.Desc));
                if (0 < moniList.Count)
                {
                    // Find stops at the first display row whose ID matches any requested ID.
                    // Comparison is ordinal and case-sensitive through string.Compare's default
                    // culture-sensitive, case-sensitive comparison, equal only when it returns 0.
                    OfflineMainModel findMonitor = moniList.Find(monInfo =>
                    {
                        bool isFind = false;
                        requestIDList.ForEach(requestID =>
                        {
                            if (0 == string.Compare(monInfo.MonitorID, requestID))
                            {
                                isFind = true;
                            }
                        });
                        return isFind;
                    });
                    if (null != findMonitor)
                    {
                        // For example, IDs found in the system-information and pre-error lists set
                        // bits 1 and 2, giving 2 | 4 = 6.
                        resultType |= (1 << (int)type);
                    }
                }
            }
            // The checks run in a fixed priority: status, then system information, then pre-error.
            // With resultType 6 the first test fails and the second returns SystemInfo.
            if (0 != (resultType & (1 << (int)OfflineMain.MonitorType.StatusMonitor)))
            {
                return OfflineMain.MonitorType.StatusMonitor;
            }
            if (0 != (resultType & (1 << (int)OfflineMain.MonitorType.SystemInfo)))
            {
                return OfflineMain.MonitorType.SystemInfo;
            }
            if (0 != (resultType & (1 << (int)OfflineMain.MonitorType.PreErrorMonitor)))
            {
                return OfflineMain.MonitorType.PreErrorMonitor;
            }
            // When nothing matches, or matches exist only in the multi or incident lists, the
            // result falls back to StatusMonitor, so the caller cannot tell "found as status" from
            // "not found".
            return OfflineMain.MonitorType.StatusMonitor;
        }
    
        /// <summary>
        /// リクエストIDを指定してモニタ種別を取得する。
        /// </summary>
        /// <param name="requestId">リクエストID</param>
        /// <returns>モニタ種別</returns>
        public string GetMonitorType(string requestId)
        {
            // モニタ情報モデル取得
            MonitorInfoModel monitorInfoModel = this._mtNetPack.DBManager.MonitorInfo.Get(requestId);
            // Returns the type string exactly as stored in the database row, not the enum, and
            // does not pass it through ConvertMonitorTypeString.
            return monitorInfoModel.MoniType;
        }

        /// <summary>
        /// モニタ種別を取得
        /// </summary>
        /// <param name="monitorType">モニタ種別</param>
        /// <returns>モニタ種別文字列</returns>
        public string GetMonitorTypeString(MonitorType monitorType)
        {
            // A public wrapper so that callers outside the class get the same string key that
            // GetMonitorInfoList uses for its query.
            return this.ConvertMonitorTypeString(monitorType);
        }

        /// <summary>
        /// NK異常情報ディクショナリの取得
        /// </summary>
        /// <returns>NK異常情報ディクショナリ</returns>
        private Dictionary<string, ErrorNameInfoModel> _GetErrorNameDictionary()
        {
            // Loads the error-code table for a unit attribute made with 0; each entry's code may
            // be a plain code or a pattern holding a numbered placeholder.
            ErrorCodeTbl[] errorArray = this._mtNetPack.MonDataFile.LoadErrorCode(new UnitAttributeNONE(0));
            Dictionary<string, ErrorNameInfoModel> result = new Dictionary<string, ErrorNameInfoModel>();
            foreach (ErrorCodeTbl errorInfo in errorArray)
            {
                // The same pattern is used both to detect a placeholder in the code and to replace
                // it in the code and in the description, so both are filled with the same number.
                Regex regex = new Regex(G50Const.RegexFormat.CodeMacroRegex, RegexOptions.Compiled);
                Match matchResult = regex.Match(errorInfo.Code);
                if (matchResult.Success)
                {
                    // The captured group's length is the number of digit positions in the
                    // placeholder.
                    string varNumString = matchResult.Groups[G50Const.CmUnitNameString.VarNum].Value;
                    // The number of expansions is 10 to the power of that length. For example, a
                    // two-character group gives 100 iterations, i = 0 to 99.
                    int indexCount = (int)Math.Pow(10, varNumString.Length);
                    // The replacement template is first formatted with the digit count, then
                    // formatted again with each i below, producing one concrete code per value.
                    string replaceString = System.String.Format(G50Const.RegexFormat.CodeMacroReplaceFormat, varNumString.Length);
                    for (int i = 0; i < indexCount; i++)
                    {
                        // Regex.Replace replaces every match in the code, so a code with several
                        // placeholders gets the same number in each of them.
                        string code = regex.Replace(errorInfo.Code, System.String.Format(replaceString, i));
                        // The first entry to produce a code wins. A later table row, plain or
                        // expanded, that yields an existing code is skipped, so row order in the
                        // table decides which description is kept.
                        if (!result.ContainsKey(code))
                        {
                            string description = regex.Replace(errorInfo.Description, System.String.Format(replaceString, i));
                            ErrorNameInfoModel errorNameInfo = new ErrorNameInfoModel(code, description, Resources.G50MailToDB_ErrorMail_Language);
                            result.Add(code, errorNameInfo);
                        }
                    }
                }
                else
                {
                    // Plain codes follow the same first-wins rule, so they cannot overwrite a code
                    // already produced by an earlier macro expansion.
                    if (!result.ContainsKey(errorInfo.Code))
                    {
                        ErrorNameInfoModel errorNameInfo = new ErrorNameInfoModel(errorInfo.Code, errorInfo.Description, Resources.G50MailToDB_ErrorMail_Language);
                        result.Add(errorInfo.Code, errorNameInfo);
                    }
                }
            }
            // Keys are the concrete codes; InitializeErrorNameInfo inserts only the values, so the
            // keys serve only to remove duplicates.
            return result;
        }

        /// <summary>
        /// モニタ種別の取得（列挙型から文字列）
        /// </summary>
        /// <param name="monitorType">モニタ種別</param>
        /// <returns>モニタ種別文字列</returns>
        private string ConvertMonitorTypeString(MonitorType monitorType)
        {
            // Starts as empty so that an enum value outside the five cases, such as a cast
            // integer, returns an empty string instead of throwing.
            string monitorTypeString = string.Empty;
            switch (monitorType)
            {
                case MonitorType.StatusMonitor:
                    monitorTypeString = G50Const.MoniTypeString.StatusMoni;
                    break;
                case MonitorType.SystemInfo:
                    monitorTypeString = G50Const.MoniTypeString.System;
                    break;
                case MonitorType.PreErrorMonitor:
                    monitorTypeString = G50Const.MoniTypeString.PreError;
                    break;
                case MonitorType.MultiMonitor:
                    monitorTypeString = G50Const.MoniTypeString.Multi;
                    break;
                case MonitorType.IncidentMonitor:
                    monitorTypeString = G50Const.MoniTypeString.Incident;
                    break;
            }
            // The returned strings are the database keys that GetMonitorInfoList filters on.
            return monitorTypeString;
        }

        /// <summary>
        /// 表示列の取得（列挙型から文字列）
        /// </summary>
        /// <param name="viewColumns">表示列</param>
        /// <returns>表示列文字列</returns>
        private string GetViewColumnsString(ViewColumns viewColumns)
        {
            // Defaults to empty for values outside the switch; the result names the column that
            // the database query sorts by.
            string viecColumnsString = string.Empty;
            switch (viewColumns)
            {

                case ViewColumns.monitorID: viecColumnsString =G50Const.ViewColumnsString.MonitorID; break;
                case ViewColumns.monitorName: viecColumnsString =G50Const.ViewColumnsString.MonitorName; break;
                case ViewColumns.monitorTime: viecColumnsString =G50Const.ViewColumnsString.MonitorTime; break;
                case ViewColumns.updateTime: viecColumnsString =G50Const.ViewColumnsString.UpdateTime; break;
                case ViewColumns.recordNo: viecColumnsString =G50Const.ViewColumnsString.RecordNo; break;
                case ViewColumns.comment: viecColumnsString =G50Const.ViewColumnsString.Comment; break;
                case ViewColumns.password: viecColumnsString =G50Const.ViewColumnsString.Password; break;
                case ViewColumns.areaName: viecColumnsString =G50Const.ViewColumnsString.AreaName; break;
                case ViewColumns.customerName: viecColumnsString =G50Const.ViewColumnsString.CustomerName; break;
                case ViewColumns.monitorMode: viecColumnsString =G50Const.ViewColumnsString.MonitorMode; break;
                case ViewColumns.accessNo: viecColumnsString =G50Const.ViewColumnsString.AccessNo; break;
                case ViewColumns.sesriesNo: viecColumnsString =G50Const.ViewColumnsString.SeriesNo; break;
                case ViewColumns.sesriesName: viecColumnsString =G50Const.ViewColumnsString.SeriesName; break;
                case ViewColumns.moniType: viecColumnsString =G50Const.ViewColumnsString.MoniType; break;
                case ViewColumns.systemName: viecColumnsString =G50Const.ViewColumnsString.SystemName; break;
            }
            // The case order here differs from the enum order, which does not matter because each
            // case is matched by value.
            return viecColumnsString;
        }

        /// <summary>
        /// ソート順の取得（列挙型から文字列）
        /// </summary>
        /// <param name="sortKind">ソート順</param>
        /// <returns>ソート順文字列</returns>
        private string GetSortKindString(SortKind sortKind)
        {
            // Anything other than Desc or Asc returns the empty string, which is then passed to
            // the query as the sort direction.
            string sortKindString = "";

            switch (sortKind)
            {
                case SortKind.Desc:
                    sortKindString = G50Const.SortKindString.Desc;
                    break;
                case SortKind.Asc:
                    sortKindString = G50Const.SortKindString.Asc;
                    break;
            }
            // The result is passed to the database as the sort-direction argument of GetAll.
            return sortKindString;
        }
    }

    /// <summary>
    /// 接続状態モデル
    /// </summary>
    public class ConnectionStatusModel
    {
        /// <summary>
        /// 接続状態
        /// </summary>
        public OfflineMain.ConnectionStatus ConnectionStatus { get; set; }
        /// <summary>
        /// 例外
        /// </summary>
        public Exception ConnectException { get; set; }
    }

    /// <summary>
    /// メール収集状態モデル
    /// </summary>
    public class CheckMailStatusModel
    {
        /// <summary>
        /// 接続状態
        /// </summary>
        public OfflineMain.ConnectionStatus ConnectionStatus { get; set; }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string CheckMailErrorMessage { get; set; }
        /// <summary>
        /// 例外
        /// </summary>
        public Exception CheckMailException { get; set; }
        /// <summary>
        /// ポップメールリスト
        /// </summary>
        public List<PopMail> PopMailList { get; set; }
        /// <summary>
        /// メール件数
        /// </summary>
        public int MailCount
        {
            get
            {
                // Returns 0 when the list is null, so callers can read the count without first
                // checking PopMailList.
                if(this.PopMailList != null)
                {
                    return this.PopMailList.Count;
                }
                return 0;
            }
        }
    }


    /// <summary>
    /// オフラインモード、オンラインモードで使用する統括クラスのモデル
    /// </summary>
    public class OfflineMainModel
    {
        /// <summary>
        /// モニタID
        /// </summary>
        public string MonitorID { get; set; }
        /// <summary>
        /// モニタ名称
        /// </summary>
        public string MonitorName { get; set; }
        /// <summary>
        /// モニタ時間
        /// </summary>
        public string MonitorTime { get; set; }
        /// <summary>
        /// 取得日時
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 件数
        /// </summary>
        public int RecordNo { get; set; }
        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 操作モード
        /// </summary>
        public short MonitorMode { get; set; }
        /// <summary>
        /// 製品機器番号
        /// </summary>
        public string AccessNo { get; set; }
        /// <summary>
        /// 空調機種番号
        /// </summary>
        public int SeriesNo { get; set; }
        /// <summary>
        /// 空調機種名称
        /// </summary>
        public string SeriesName { get; set; }
        /// <summary>
        /// パスワード
        /// </summary>
        public string LoginPassword { get; set; }
        /// <summary>
        /// エリア名
        /// </summary>
        public string AreaName { get; set; }
        /// <summary>
        /// 現場名称
        /// </summary>
        public string CustomerName { get; set; }
        /// <summary>
        /// システム名
        /// </summary>
        public string SystemName { get; set; }
        /// <summary>
        /// モニタ種別
        /// </summary>
        public OfflineMain.MonitorType MoniType { get; set; }
    }

    /// <summary>
    /// 技研オープンDB向けリクエストIDクラス
    /// </summary>
    public class OpenDBRequestIDInfo
    {
        /// <summary>
        /// リクエストID
        /// </summary>
        public string RequestID { get; set; }
        /// <summary>
        /// モニタデータ名称
        /// </summary>
        public string MonitorDataName { get; set; }
        /// <summary>
        /// 技研オープンDB向けファイルを作成するか
        /// </summary>
        public bool IsMakeOpenDBFile { get; set; }
    }

    /// <summary>
    /// 接続方法による、上書きされた接続方法設定情報
    /// </summary>
    public class OverrideOperateMode
    {
        /// <summary>
        /// Mnコンバータ情報上書き設定
        /// </summary>
        public OverrideMnConverterInfomation MnConverterInfo { get; set; }

        /// <summary>
        /// 各インスタンスの情報と、引数のインスタンスの情報を同期させる
        /// </summary>
        /// <param name="opeMode">操作モード</param>
        public void Copy(OperateMode opeMode)
        {
            //オンラインモードで、Mnコンバータモードのとき
            if (OperateMode.OnOffModeInfomation.OnlineMode == opeMode.OnOffModeInfo
                && OperateMode.ConnectDeviceType.MnConverter == opeMode.ConnectDevice)
            {
                //null のときは纏めてスルーする
                MnConverterInfo?.Copy(opeMode.MnConverterInfo);
            }
        }

        /// <summary>
        /// Mnコンバータ情報上書き設定
        /// </summary>
        public class OverrideMnConverterInfomation
        {
            /// <summary>
            /// 型式（[NULL]:不定、あればNULLでない値が入る）
            /// </summary>
            public MNConverterModel? Model { get; set; }

            /// <summary>
            /// 回線確立を高速化するか（[NULL]:不定、あればNULLでない値が入る）
            /// </summary>
            public bool? FastConnect { get; set; }

            /// <summary>
            /// MnConverterInfomation と同期をとり、上書き内容をその引数に返す
            /// </summary>
            /// <param name="info">引数</param>
            public void Copy(MnConverterInfomation info)
            {
                //強制したい　＝　勝手に置き換える　ことでMnConverterInfomationに記録させる
                if (Model != null)
                {
                    // Only values that are set overwrite the target. For example, Model set and
                    // FastConnect null changes only the converter model and keeps the existing
                    // fast-connect choice.
                    info.Model = Model.Value;
                }
                // FastConnect has three states: null leaves the target alone, while false is a
                // real value and does overwrite a true in the target.
                if (FastConnect != null)
                {
                    info.FastConnect = FastConnect.Value;
                }
            }
        }
    }

    /// <summary>
    /// 接続設定情報
    /// </summary>
    public class OperateMode
    {
        /// <summary>
        /// 接続先情報
        /// </summary>
        public enum OnOffModeInfomation
        {
            /// <summary>
            /// オンラインモード
            /// </summary>
            OnlineMode = 0,
            /// <summary>
            /// オフラインモード
            /// </summary>
            OfflineMode,
        }

        /// <summary>
        /// 接続デバイス情報
        /// </summary>
        public enum ConnectDeviceType
        {
            /// <summary>
            /// Mnコンバータ
            /// </summary>
            MnConverter = 0,
            /// <summary>
            /// G50
            /// </summary>
            G50,
            /// <summary>
            /// DataStorage
            /// </summary>
            DataStorage,
            /// <summary>
            /// Devices the unit classes compare with (BACnet gateway, PDI, WinTH4); nothing in the
            /// checkout connects through them, so none is ever the connected device.
            /// </summary>
            EXBACNet,
            PDI,
            WinTH4,
            /// <summary>
            /// 未設定 (the monitor thread's value before its constructor sets the real one)
            /// </summary>
            None = -1,
        }

        /// <summary>
        /// オンライン／オフラインモード情報
        /// </summary>
        private OnOffModeInfomation _onOffModeInfo;
        /// <summary>
        /// 接続デバイス情報
        /// </summary>
        private ConnectDeviceType _connectDvice;
        /// <summary>
        /// MnConverter情報
        /// </summary>
        private MnConverterInfomation _mnConverterInfo;
        /// <summary>
        /// G50情報
        /// </summary>
        private G50Infomation _g50Info;
        /// <summary>
        /// DataStorage情報
        /// </summary>
        private DataStorageInfomation _dataStorageInfo;
        /// <summary>
        /// 顧客管理ロケット接続
        /// </summary>
        private bool _isCustomerManageMode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperateMode()
        {
            // Defaults to online mode with an MN converter, so a freshly built OperateMode reports
            // a converter connection until the caller changes it.
            this._onOffModeInfo = OnOffModeInfomation.OnlineMode;
            this._connectDvice = ConnectDeviceType.MnConverter;
            // Each device's settings object is created up front, so ToString and the legacy
            // mapping can read it without null checks whichever device is selected later.
            this._mnConverterInfo = new MnConverterInfomation();
            this._g50Info = new G50Infomation();
            this._dataStorageInfo = new DataStorageInfomation();
            // The USB-serial conversion settings are set through their auto-property rather than a
            // backing field like the others.
            UsbSerialConversionInformation = new UsbSerialConversionInformation();
        }

        /// <summary>
        /// オンライン／オフラインモード情報
        /// </summary>
        public OnOffModeInfomation OnOffModeInfo
        {
            get { return this._onOffModeInfo; }
            set { this._onOffModeInfo = value; }
        }

        /// <summary>
        /// 接続デバイス情報
        /// </summary>
        public ConnectDeviceType ConnectDevice
        {
            get { return this._connectDvice; }
            set { this._connectDvice = value; }
        }

        /// <summary>
        /// USBシリアル変換情報
        /// </summary>
        public UsbSerialConversionInformation UsbSerialConversionInformation { get; set; }


        /// <summary>
        /// MNコンバータ情報
        /// </summary>
        public MnConverterInfomation MnConverterInfo
        {
            get { return this._mnConverterInfo; }
            set { this._mnConverterInfo = value; }
        }

        /// <summary>
        /// G50情報
        /// </summary>
        public G50Infomation G50Info
        {
            get { return this._g50Info; }
            set { this._g50Info = value; }
        }

        /// <summary>
        /// DataStorage情報
        /// </summary>
        public DataStorageInfomation DataStorageInfo
        {
            get { return _dataStorageInfo; }
            set { _dataStorageInfo = value; }
        }

        /// <summary>
        /// 顧客管理ロケット接続
        /// </summary>
        public bool IsCustomerManageMode
        {
            get { return this._isCustomerManageMode; }
            set { this._isCustomerManageMode = value; }
        }

        /// <summary>
        /// ValteFenモードか
        /// </summary>
        public bool IsValteFenMode { get; set; }

        /// <summary>
        /// 現在がG50接続モード
        /// かつ　Httpsであるか
        /// </summary>
        public bool IsG50LanAndHTTPS { get; set; }

        /// <summary>
        /// メール定期生成ログ出力用のオブジェクトの文字列を取得
        /// </summary>
        /// <returns>接続設定情報を含む文字列</returns>
        public override string ToString()
        {
            // The log text always starts with the online/offline flag and the customer-management
            // flag; everything after that is added only in online mode.
            StringBuilder result = new StringBuilder();
            result.Append(
                    string.Format(G50Const.CmUnitNameString.XmlKinshi0,
                        (OnOffModeInfomation.OnlineMode == this._onOffModeInfo)
                        ? G50Const.CmUnitNameString.XmlOn
                        : G50Const.CmUnitNameString.XmlOff
                    )
                )
                .Append(G50Const.CmUnitNameString.Comma)
                .Append(
                    string.Format(G50Const.CmUnitNameString.XmlKinshi1,
                        this._isCustomerManageMode.ToString()
                    )
                );

            // In offline mode the device name and its settings are left out, whatever device is
            // selected.
            if (OnOffModeInfomation.OnlineMode == this._onOffModeInfo)
            {
                result.Append(G50Const.CmUnitNameString.Semicolon)
                    .Append(string.Format(G50Const.AsmLoadMethod, this._connectDvice.ToString()));

                // Only MN converter and G50 add detail; DataStorage and the other device types log
                // just the device name written above.
                switch (this._connectDvice)
                {
                    case ConnectDeviceType.MnConverter:
                        result.Append(G50Const.CmUnitNameString.Semicolon)
                            .Append(string.Format(G50Const.CmUnitNameString.XmlRSCommBPort, this._mnConverterInfo.CommPortNo.ToString()))
                            .Append(G50Const.CmUnitNameString.Comma)
                            .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi2, this._mnConverterInfo.Model.ToString()))
                            .Append(G50Const.CmUnitNameString.Comma)
                            .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi3, this._mnConverterInfo.ConnectType.ToString()));
                        // The modem telephone number and tone are written only for modem
                        // connections.
                        if (MNConverterConnect.modem == this._mnConverterInfo.ConnectType)
                        {
                            result.Append(G50Const.CmUnitNameString.Semicolon)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi4, this._mnConverterInfo.ModemTelNo))
                                .Append(G50Const.CmUnitNameString.Comma)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi5, this._mnConverterInfo.ModemTone.ToString()));
                        }
                        break;
                    case ConnectDeviceType.G50:
                        result.Append(G50Const.CmUnitNameString.Semicolon)
                            .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi3, this._g50Info.G50Connect.ToString()));
                        // The IP address is written for LAN and VPN, and also inside the
                        // dial-up block below.
                        if (G50ConnectMode.LAN == this._g50Info.G50Connect ||
                            G50ConnectMode.VPN == this._g50Info.G50Connect)
                        {
                            result.Append(G50Const.CmUnitNameString.Semicolon)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi6, this._g50Info.G50IPAddress));
                        }
                        // Dial-up adds the entry name, the user name, a field formatted with no
                        // argument, and the G50 IP address, so for dial-up the IP address appears
                        // inside this block.
                        if (G50ConnectMode.DialupNetwork == this._g50Info.G50Connect)
                        {
                            result.Append(G50Const.CmUnitNameString.Semicolon)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi7, this._g50Info.DialupEntryName))
                                .Append(G50Const.CmUnitNameString.Comma)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi8, this._g50Info.DialupUserName))
                                .Append(G50Const.CmUnitNameString.Comma)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi9))
                                .Append(G50Const.CmUnitNameString.Comma)
                                .Append(string.Format(G50Const.CmUnitNameString.XmlKinshi6, this._g50Info.G50IPAddress));

                        }
                        break;
                    default:
                        break;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// 接続方法に対する旧ファイル向けの値設定を返す
        /// </summary>
        /// <param name="curConnectMethod">現在の方法</param>
        /// <param name="isCustomerManageMode">顧客管理ロケット接続か</param>
        [Obsolete("VB6ソース流用のための定義。.NET向けの処理に使用してはいけない！")]
        public void GetCurConnectMethodForLegacy(out int curConnectMethod, out bool isCustomerManageMode)
        {
            // These are numeric codes expected by legacy files. Offline is always 4, customer
            // management mode is 7, and anything unrecognised is 0. LAN (HTTPS included) maps to 2.
            int tempConnectMethod = 0;
            bool tempIsCustomerManageMode = false;

            // The checks are nested in priority order: offline first, then customer-management
            // mode, then device, then link type, so the first rule that applies decides the code.
            if (OnOffModeInfomation.OnlineMode == this._onOffModeInfo)
            {
                if (false == this._isCustomerManageMode)
                {
                    if (ConnectDeviceType.MnConverter == this._connectDvice)
                    {
                        // MN converter codes: RS-232C gives 1 and modem gives 5; any other link
                        // type falls back to 0.
                        if (MNConverterConnect.RS232C == this._mnConverterInfo.ConnectType)
                        {
                            tempConnectMethod = 1;
                        }
                        else if (MNConverterConnect.modem == this._mnConverterInfo.ConnectType)
                        {
                            tempConnectMethod = 5;
                        }
                        else
                        {
                            tempConnectMethod = 0;
                        }
                    }
                    else if (ConnectDeviceType.G50 == this._connectDvice)
                    {
                        // G50 codes: dial-up gives 3 and VPN gives 6; a link type that matches
                        // none of the tests gives 0.
                        if (G50ConnectMode.LAN == this._g50Info.G50Connect)
                        {
                            tempConnectMethod = 2;
                        }
                        else if (G50ConnectMode.DialupNetwork == this._g50Info.G50Connect)
                        {
                            tempConnectMethod = 3;
                        }
                        else if (G50ConnectMode.VPN == this._g50Info.G50Connect)
                        {
                            tempConnectMethod = 6;
                        }
                        else if (G50ConnectMode.LAN == this._g50Info.G50Connect)
                        {
                            tempConnectMethod = 2;
                        }
                        else
                        {
                            tempConnectMethod = 0;
                        }
                    }
                    else if (ConnectDeviceType.DataStorage == this._connectDvice)
                    {
                        // DataStorage shares code 1 with an RS-232C MN converter, so the code
                        // alone cannot tell these two apart.
                        tempConnectMethod = 1;
                    }
                    else
                    {
                        tempConnectMethod = 0;
                    }
                }
                else
                {
                    tempConnectMethod = 7;
                }
            }
            else
            {
                tempConnectMethod = 4;
            }

            // Both out parameters are set only here, at the end, after the whole decision chain
            // has run.
            curConnectMethod = tempConnectMethod;
            isCustomerManageMode = tempIsCustomerManageMode;
        }
    }

    /// <summary>
    /// MnConverter情報
    /// </summary>
    public class MnConverterInfomation
    {
        /// <summary>
        /// 型式
        /// </summary>
        private MNConverterModel _model;
        /// <summary>
        /// 接続形態
        /// </summary>
        private MNConverterConnect _connectType;
        /// <summary>
        /// 回線確立を高速化するかどうか
        /// </summary>
        private bool _fastConnect;
        /// <summary>
        /// 通信ポート番号
        /// </summary>
        private int _commPortNo;
        /// <summary>
        /// モデム接続先電話番号
        /// </summary>
        private string _modemTelNo;
        /// <summary>
        /// トーンダイヤル回線も使用するかどうか
        /// </summary>
        private MNConverterModemTone _modemTone;
        /// <summary>
        /// MN種別
        /// </summary>
        private MNModeType _mnType;

        /// <summary>
        /// 型式
        /// </summary>
        public MNConverterModel Model
        {
            // A plain settings holder: new instances keep the default field values (null telephone
            // number, first enum members, port 0) until a caller or
            // OverrideMnConverterInfomation.Copy sets them.
            get { return this._model; }
            set { this._model = value; }
        }
        /// <summary>
        /// 接続形態
        /// </summary>
        public MNConverterConnect ConnectType
        {
            get { return this._connectType; }
            set { this._connectType = value; }
        }
        /// <summary>
        /// 回線確立を高速化するかどうか
        /// </summary>
        public bool FastConnect
        {
            get { return this._fastConnect; }
            set { this._fastConnect = value; }
        }
        /// <summary>
        /// 通信ポート番号
        /// </summary>
        public int CommPortNo
        {
            get { return this._commPortNo; }
            set { this._commPortNo = value; }
        }
        /// <summary>
        /// モデム接続先電話番号
        /// </summary>
        public string ModemTelNo
        {
            get { return this._modemTelNo; }
            set { this._modemTelNo = value; }
        }
        /// <summary>
        /// トーンダイヤル回線も使用するかどうか
        /// </summary>
        public MNConverterModemTone ModemTone
        {
            get { return this._modemTone; }
            set { this._modemTone = value; }
        }
        /// <summary>
        /// MN種別
        /// </summary>
        public MNModeType MNType
        {
            get { return this._mnType; }
            set { this._mnType = value; }
        }
    }
}
