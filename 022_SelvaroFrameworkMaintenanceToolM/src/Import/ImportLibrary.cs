/*
 * Routes one import file, chosen by its extension, to the matching loader, and re-raises progress
 * and cancel-availability events through this class's own two events. The constructor builds the
 * RMI and drive-recorder analyzers and subscribes the private proxies to them and to the database
 * MonitorInfo, so a caller subscribes here once to hear all three sources. ImportStart resets
 * ImportFileKind and errorInfo and then takes one of three routes: it passes the file to an
 * analyzer, runs the per-unit MonitorInfo import over an MTPZ package, or prepares a working
 * directory and imports that directory. On every route the finally block removes the working
 * directory if it exists. SetCancel stores IsCancel, which ImportStart and UnZipFiles check, and
 * forwards the request according to ImportFileKind.
 */
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using MNDX = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import.DriveRecorderFileAnalysis;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// インポート処理ライブラリクラス
    /// </summary>
    public class ImportLibrary
    {
         #region Event

        /// <summary>
        /// 進行率更新イベントデリゲート
        /// </summary>
        /// <param name="value">進行率</param>
        public delegate void OnProgressUpdate(int value, ProgressChangeModel progressChange = null);

        /// <summary>
        /// 中止可否変更イベント
        /// </summary>
        public delegate void OnCancelAvailableChanged(bool isAvailable);

        /// <summary>
        /// 進行率変更イベント
        /// </summary>
        public event OnProgressUpdate ProgressUpdate;

        /// <summary>
        /// 中止可否変更イベント
        /// </summary>
        public event OnCancelAvailableChanged CancelAvailableChanged;

        #endregion

        #region 型定義

        /// <summary>
        /// インポート結果
        /// </summary>
        public enum ImportErrorInfo
        {
            /// <summary>
            /// 正常終了
            /// </summary>
            OK,
            /// <summary>
            /// ファイル変換成功
            /// </summary>
            ConvertOK,
            /// <summary>
            /// インポートエラー
            /// </summary>
            ImportError,
            /// <summary>
            /// ファイル変換エラー
            /// </summary>
            ConvertError,
            /// <summary>
            /// ファイルVer違いエラー
            /// </summary>
            FileVersionError,
            /// <summary>
            /// MNT形式エラー(MonitorInfo.ctpなどの不足
            /// </summary>
            BralefenFormatError,
            /// <summary>
            /// ドライブレコーダーでA2Lの始点が記録されてない
            /// </summary>
            DrvNotStarted,
            /// <summary>
            /// ドライブレコーダーでmoni-x.csvがMFC500の中に入ってない
            /// </summary>
            DrvNoRestoreInfo,
            /// <summary>
            /// ドライブレコーダーでmoni-x.csvだけ読み込んだ
            /// </summary>
            DrvCsvOnly,
            /// <summary>
            /// DBパスワードが違う、DBファイルが壊れているなど想定外のエラー発生
            /// </summary>
            UnKnown
        }

        /// <summary>
        /// Set to Unknown by the constructor and at the start of every ImportStart call; only the
        /// MNDX extension branch sets DriveRecorder, so RMI, MTPZ and archive imports all leave it
        /// Unknown.
        /// </summary>
        public enum ImportFileKinds
        {
            /// <summary>
            /// ドライブレコーダー取得
            /// </summary>
            DriveRecorder,
            /// <summary>
            /// 旧式のRMI取得
            /// </summary>
            Unknown
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// Shared pack supplying DBManager, OpenDBManager and MonDataFile; the constructor
        /// dereferences it at once, so it must not be null.
        /// </summary>
        private MainteToolNetLibrary MtNetPack { get; set; }
        private string AppVersion { get; set; }

        /// <summary>
        /// Loader used for the RMI extension; its events go through the proxies, and it receives
        /// cancel requests while ImportFileKind is Unknown.
        /// </summary>
        RMIFileAnalysis RmiFileAnalysis { get; set; }
        /// <summary>
        /// Loader used for the MNDX extension, built with the edition value passed to the
        /// constructor; it is also exposed read-only through DriveRecorderAnalyzer.
        /// </summary>
        DriveRecorderFileAnalysis DriveRecorderFileAnalysisObject { get; set; }

        public DriveRecorderFileAnalysis DriveRecorderAnalyzer
        {
            get { return DriveRecorderFileAnalysisObject; }
        }

        /// <summary>
        /// Checked by ImportStart and UnZipFiles between steps, and written only by SetCancel, so
        /// once set it stays true until SetCancel(false) is called, and later imports return false
        /// at their first check.
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// Stays DriveRecorder after an MNDX import until the next ImportStart call resets it, and
        /// decides where a later SetCancel call is sent.
        /// </summary>
        public ImportFileKinds ImportFileKind { get; private set; }

		/// <summary>
        /// システム情報が復元できたかどうか
        /// </summary>
        public bool IsSystemInfoRestoredFromDriveRecorderFile
        {
            get { return DriveRecorderFileAnalysisObject.IsSystemInfoRestored; }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">クラスライブラリをまとめたパック</param>
        public ImportLibrary(MainteToolNetLibrary mtNetPack, string appVersion, int edition)
        {
            MtNetPack = mtNetPack;
            AppVersion = appVersion;

            // Both analyzers and the database MonitorInfo are wired to the same two proxies, so
            // subscribers of ProgressUpdate and CancelAvailableChanged hear all three sources
            // without knowing which one is active; each instance subscribes separately, so two
            // ImportLibrary objects on one pack both re-raise MonitorInfo's events.
            RmiFileAnalysis = new RMIFileAnalysis(MtNetPack, AppVersion);
            MtNetPack.DBManager.MonitorInfo.ProgressChanged += ProgressUpdateProxy;
            MtNetPack.DBManager.MonitorInfo.CancelAvailableChanged += CancelAvailableChangedProxy;

            RmiFileAnalysis.ProgressUpdate += ProgressUpdateProxy;
            RmiFileAnalysis.CancelAvailableChanged += CancelAvailableChangedProxy;

            DriveRecorderFileAnalysisObject = new DriveRecorderFileAnalysis(MtNetPack, AppVersion, edition);

            DriveRecorderFileAnalysisObject.ProgressUpdate += ProgressUpdateProxy;
            DriveRecorderFileAnalysisObject.CancelAvailableChanged +=
                this.CancelAvailableChangedProxy;

            ImportFileKind = ImportFileKinds.Unknown;
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// モニタ情報、ユニット情報、送受信データのテーブルを一旦削除して、インポートで使用するIDを初期化する
        /// </summary>
        public void InitializeImportInfo()
        {
            MtNetPack.DBManager.MonitorInfo.InitializeImportInfo();
        }

        /// <summary>
        /// mtpzファイルを解凍する
        /// 解凍先はGUIDの付いたフォルダ
        /// </summary>
        /// <param name="fileName">ファイル名（フルパス）</param>
        /// <returns>ファイルリスト</returns>
        public string[] UnZipMTPZ(string fileName, out string tmpDir)
        {
            string dirName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            // extractDir is handed back through tmpDir and is not deleted here, so removing it is
            // left to the caller.
            string extractDir = BralefenFile.f(dirName);
            BralefenFile.Defreezeing(fileName, extractDir);
            // Every top-level extracted file is copied into OpenDBManager.DataDirectory,
            // overwriting same-named files there; only files matching MNet.CMN_EXT_IN_MS4ZIP are
            // returned, as the list the caller imports one by one.
            string[] files = System.IO.Directory.GetFiles(extractDir, MNet.CMN_WILD_CARD, System.IO.SearchOption.TopDirectoryOnly);
            foreach (string file in files)
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(MtNetPack.OpenDBManager.DataDirectory, System.IO.Path.GetFileName(file)), true);
            }
            tmpDir = extractDir;
            return System.IO.Directory.GetFiles(extractDir, MNet.CMN_EXT_IN_MS4ZIP);
        }

        /// <summary>
        /// RMIファイルの読込処理、
        /// Table.csvのIDをモニタ情報テーブルのIDに格納する
        /// USBフォルダ内の全てのファイルを対象に繰り返す
        /// </summary>
        /// <returns>モニタ情報テーブルのID</returns>
        public bool ImportStart(
            string fileName,
            string exportDirectory,
            ref string requestID,
            ref List<string> errAddressList,
            out bool isIdError,
            out ImportErrorInfo errorInfo
            )
        {
            // Defaults before any branch: errorInfo stays UnKnown on every path except the MNDX
            // branch, which lets the drive-recorder analyzer set it, and isIdError is set only by
            // the RMI branch.
            errorInfo = ImportErrorInfo.UnKnown;
            ImportFileKind = ImportFileKinds.Unknown;
            isIdError = false;

            // tmpDir is computed before the try so the finally block can delete it whichever
            // branch returns, including the RMI and MNDX branches that never use it.
            string tmpDir = BralefenFile.f(System.IO.Path.GetFileNameWithoutExtension(fileName));

            try
            {
                // The extension is upper-cased before the switch, so the constants it is matched
                // against must be upper-case to ever match.
                string ext = System.IO.Path.GetExtension(fileName).ToUpper();
                
                switch (ext)
                {
                    // MTPZ files return straight from UnZipFiles, which imports each contained
                    // unit package itself instead of going through ReadFiles.
                    case MNet.CMN_EXT_MTPZ:
                        // インポート前の状態のMTPZの場合
                        return UnZipFiles(fileName, tmpDir, ref requestID);

                    // These two archive kinds and the MNDX ZIP leave the switch into the shared
                    // tail: a cancel check, a 5 percent progress report, then ReadFiles on tmpDir.
                    case MNet.CMN_EXT_MS4ZIP:
                    case MNet.CMN_EXT_RMBZIP:
                        // インポート済みのmtpz圧縮ファイルの場合
                        BralefenFile.Defreezeing(fileName, tmpDir);
                        break;
                    // The ZIP is copied unchanged into tmpDir; File.Copy without overwrite throws
                    // if the target already exists or cannot be written, and the catch turns that
                    // into false.
                    case MNDX.MNDX_EXT_ZIP:
                        // ドラレコサーバから抽出した場合
                        System.IO.File.Copy(fileName, System.IO.Path.Combine(tmpDir, System.IO.Path.GetFileName(fileName)));
                        break;

                    case MNDX.MNDX_EXT_RMI:
                        return RmiFileAnalysis.LoadFile(fileName, ref errAddressList, ref requestID, out isIdError);
                    case MNDX.MNDX_EXT_MNDX:
                        ImportFileKind = ImportFileKinds.DriveRecorder;
                        return DriveRecorderFileAnalysisObject.Import(fileName, exportDirectory, ref requestID, out errorInfo);
                    // Any other extension returns false with errorInfo still UnKnown; finally
                    // still checks and removes tmpDir.
                    default:
                        return false;
                }

                // Cancellation is checked only after the unpack or copy, so a cancel during that
                // step takes effect here, and the finally block still removes tmpDir.
                if (IsCancel) { return false; }

                ProgressUpdateProxy(5);

                // ReadFiles overwrites requestID with the ID that the MonitorInfo import produces,
                // discarding the value the caller passed in.
                return ReadFiles(tmpDir, out requestID);
            }
            catch (Exception ex)
            {
                // Failures are logged to the process log with message and stack trace and reported
                // only as false; errorInfo is not updated here.
                ILogOutput logOutput = LogManager.GetLogOutputInstance(LogType.Process);
                logOutput.OutputLog(ex.Message);
                logOutput.OutputLog(ex.StackTrace);
                return false;
            }
            finally
            {
                if (System.IO.Directory.Exists(tmpDir))
                {
                    // Recursive delete that runs after every return above, so nothing a caller
                    // needs may be left inside tmpDir.
                    System.IO.Directory.Delete(tmpDir, true);
                }
            }
        }

        /// <summary>
        /// 中止要求を出す
        /// </summary>
        /// <param name="isCancel">中止可否</param>
        public void SetCancel(bool isCancel)
        {
            // The flag is stored before forwarding so the checks in ImportStart and UnZipFiles see
            // it whichever analyzer is targeted.
            IsCancel = isCancel;

            // Cancel goes only to the analyzer for the current kind; before any MNDX import the
            // kind is Unknown, so the RMI, database and BralefenFile side receive it.
            if (ImportFileKind == ImportFileKinds.DriveRecorder)
            {
                DriveRecorderFileAnalysisObject.SetCancel(isCancel);

            }
            else
            {
                MtNetPack.DBManager.MonitorInfo.SetCancel(isCancel);
                RmiFileAnalysis.SetCancel(isCancel);
                BralefenFile.SetCancel(isCancel);
            }
        }

        /// <summary>
        /// インポートしたデータの削除
        /// </summary>
        /// <param name="requestId">リクエストID</param>
        public void DeleteData(string requestID)
        {
            // Rows for the request ID are deleted from TxRxData, then UnitInfo, then MonitorInfo;
            // an exception from one call stops the later deletes.
            MtNetPack.DBManager.TxRxData.Delete(requestID);
            MtNetPack.DBManager.UnitInfo.Delete(requestID);
            MtNetPack.DBManager.MonitorInfo.Delete(requestID);
        }

        /// <summary>
        /// ドラレコ画面分析にて使われる解析法を指定
        /// </summary>
        /// <param name="method"></param>
        public void SetDriveRecorderAnalysisMethod(DriveRecorderFileAnalysis.AbsAnalysisMethod method)
        {
            DriveRecorderFileAnalysisObject.SetAnalysisMethod(method);
        }

        /// <summary>
        /// 機種及び器種に対応する変換値テーブルの変換値を渡す
        /// </summary>
        /// <param name="dspPtn"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetMonConvValues(int dspPtn)
        {
            return MtNetPack.MonDataFile.GetMonConvValues(dspPtn);
        }

        /// <summary>
        /// モニター情報に紐づく監視タイプを返す
        /// ドラレコでは単一ユニットのみの監視もMFC監視と扱われることがあるが、実際は
        /// それらにはタイプ名がつくので、支障ないはず。
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public string GetMonitorType(string requestId)
        {
            return MtNetPack.DBManager.MonitorInfo.Get(requestId).MoniType;
        }
        
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// MTPZファイルを解凍する
        /// </summary>
        /// <param name="fileName">解凍するファイルのフルパス</param>
        /// <param name="requestID">リクエストID出力用変数</param>
        /// <returns>処理結果</returns>
        private bool UnZipFiles(string fileName,
                                string tmpDir,
                                ref string requestID)
        {
            // The package is extracted into tmpDir, whose subfolders receive each unit package
            // below; the list of unit packages comes from UnZipMTPZ's own extraction.
            BralefenFile.Defreezeing(fileName, tmpDir);
            string exportDirectory = null;
            string[] BralefenFilelist = UnZipMTPZ(fileName, out exportDirectory);

            bool procRet = true;
            // exportDate is passed by reference through every MonitorInfo.Import call, so each
            // call sees the value left by the previous one; isFirstFile is true only for the first
            // matching unit package.
            DateTime exportDate = DateTime.MinValue;
            bool isFirstFile = true;

            if (IsCancel) { return false; }

            // Each file gets a 0 report with FileIndex i, then a 100 report with FileIndex i + 1;
            // with three files, as FileIndex/FileCount, the sequence is 0 at 0/3, 100 at 1/3, 0 at
            // 1/3, 100 at 2/3, 0 at 2/3, 100 at 3/3.
            for (int i = 0; i < BralefenFilelist.Length; i++)
            {
                string sfile = BralefenFilelist[i];
                ProgressChangeModel progressChanged = new ProgressChangeModel();
                progressChanged.Value = 0;
                progressChanged.FileIndex = i;
                progressChanged.FileCount = BralefenFilelist.Length;
                progressChanged.FileName = System.IO.Path.GetFileName(sfile);

                ProgressUpdateProxy(0, progressChanged);
                // A failed import stops the loop at the next file, after that file's 0 report but
                // before its import, and false is returned.
                if (!procRet)
                {
                    break;
                }

                string type = System.IO.Path.GetExtension(sfile).ToUpper();

                // Files whose upper-cased extension is not MNet.CMN_EXT_MS4ZIP are not imported
                // but still get both progress reports.
                if (type == MNet.CMN_EXT_MS4ZIP)
                {
                    // Each unit package goes into tmpDir/<package name without extension>, and
                    // that same base name is the first argument to MonitorInfo.Import.
                    string unitDir = System.IO.Path.Combine(tmpDir, System.IO.Path.GetFileNameWithoutExtension(sfile));
                    BralefenFile.Defreezeing(sfile, unitDir);
                    // インポートを実行する
                    procRet = MtNetPack.DBManager.MonitorInfo.Import(
                        System.IO.Path.GetFileNameWithoutExtension(sfile),
                        unitDir,
                        ref requestID,
                        ref exportDate,
                        isFirstFile
                        );
                    isFirstFile = false;
                }

                // A cancel returns false at once, without the 100 report for the current file.
                if (IsCancel) { return false; }

                progressChanged.Value = 100;
                progressChanged.FileIndex = i + 1;
                ProgressUpdateProxy(100, progressChanged);
            }
            return procRet;
        }

        /// <summary>
        /// UnZipInfo.MonitorInfo.MonitorInfoTableで記憶しているモニタ情報テーブルから、
        ///  リテラルやテーブルの情報を
        /// 読み取る
        /// </summary>
        /// <param name="masterDirectryPath">リテラルやテーブルの情報が保存されているフォルダへのパス</param>
        /// <param name="requestID">リテラルやテーブルの情報用変数</param>
        /// <returns></returns>
        private bool ReadFiles(string masterDirectryPath, out string requestID)
        {
            requestID = string.Empty;
            return MtNetPack.DBManager.MonitorInfo.Import(masterDirectryPath, out requestID);
        }

        /// <summary>
        /// 進行率更新を代行する
        /// </summary>
        /// <param name="value">進行率</param>
        private void ProgressUpdateProxy(int value, object progressChange = null)
        {
            // With no subscriber the report is dropped; only a ProgressChangeModel is forwarded as
            // the second argument, and null or any other object falls back to the one-argument
            // call, whose optional parameter supplies null.
            if (ProgressUpdate != null)
            {
                if (progressChange is ProgressChangeModel)
                {
                    ProgressUpdate(value, (ProgressChangeModel)progressChange);
                }
                else
                {
                    ProgressUpdate(value);
                }
            }
        }

        /// <summary>
        /// 中止可否変更イベントを代行する
        /// </summary>
        /// <param name="isAvailable">中止可否</param>
        private void CancelAvailableChangedProxy(bool isAvailable)
        {
            if (CancelAvailableChanged != null)
            {
                CancelAvailableChanged(isAvailable);
            }
        }
        #endregion
    }
}
