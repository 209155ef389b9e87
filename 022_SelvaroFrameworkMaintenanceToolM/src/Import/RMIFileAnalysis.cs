/*
 * Imports one packed monitoring archive into the database. LoadFile unpacks the archive and reads
 * the monitor info file to learn which unit addresses were monitored. It collects each unit's send
 * table, receive table, name, info and model data files into one RMIFileModel per address, and
 * groups the operation data files into FileBlock lists keyed by the section part of their names.
 * It then settles a request ID and deletes any rows already stored under it. Next it replays each
 * block's operation data as transmit rows built by CreateSendData, and finally writes the monitor
 * info row, the unit info rows and the lump monitor flags, in that order. The cancel flag set by
 * SetCancel is shared with the operation data reader and the TxRx data manager, and it is polled
 * between steps.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition.FunctionManager;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command.MnetCommandsAnalyzer;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{


    /// <summary>
    /// RMIファイルを解析し、DBに登録する
    /// </summary>
    public class RMIFileAnalysis
    {
        /// <summary>
        /// RMIファイル解析進捗表示用デリゲート
        /// </summary>
        /// <param name="value">進捗値</param>
        /// <param name="obj">オブジェクト[注)現状は未使用です。]</param>
        public delegate void OnProgressUpdate(int value, object obj = null);

        /// <summary>
        /// プログレス更新通知イベント
        /// </summary>
        public event OnProgressUpdate ProgressUpdate;

        /// <summary>
        /// 中止可/不可切替デリゲート
        /// </summary>
        public delegate void Cancel(bool isAvailable);

        /// <summary>
        /// 中止可/不可切替通知イベント
        /// </summary>
        public event Cancel CancelAvailableChanged;

        /// <summary>
        /// RMIファイル可変長アドレスファイルセクション情報
        /// </summary>
        public class FileSection
        {
            /// <summary>
            /// アドレス
            /// </summary>
            public string Address { get; set; }

            /// <summary>
            /// ファイルタイプ
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// セクション
            /// </summary>
            public string Section { get; set; }

            /// <summary>
            /// 拡張子
            /// </summary>
            public string Extension { get; set; }
        }

        /// <summary>
        /// RMIファイル内ユニットごとのファイル情報リストモデル
        /// </summary>
        public class RMIFileModel
        {
            #region プロパティ

            /// <summary>
            /// アドレス
            /// </summary>
            public string Address { get; private set; }

            /// <summary>
            /// 送信ファイルレコード
            /// </summary>
            public List<UnitSendFile.Record> UnitSendFileRecordList { get; set; }

            /// <summary>
            /// 受信ファイルレコード
            /// </summary>
            public List<UnitRecvFile.Record> UnitRecvFileRecordList { get; set; }

            /// <summary>
            /// ユニット名称レコード
            /// </summary>
            public UnitNameFile.Record UnitNameFileRecord { get; set; }

            /// <summary>
            /// ユニット情報レコード
            /// </summary>
            public UnitInfoFile.Record UnitInfoFileRecord { get; set; }

            /// <summary>
            /// ユニットデータファイルレコード
            /// </summary>
            public ModelDataFile.Record ModelDataFileRecord { get; set; }

            /// <summary>
            /// ファンクション機能識別リザルトデータ
            /// </summary>
            internal MnetCommandsAnalyzer.FunctionIdentifyMonResModel FunctionIdentifyMonResData
            {
                get
                {
                    // The response is parsed again on every read, so each access yields a new
                    // model. ModelDataFileRecord must already be set. ExtractRegisterTargets
                    // ensures this for every unit it keeps by putting an empty record in place of
                    // a missing one.
                    if (string.IsNullOrEmpty(this.ModelDataFileRecord.FunctionIdentifyMonitorRes))
                    {
                        return null;
                    }

                    MnetCommandsAnalyzer.FunctionIdentifyMonResModel data = null;
                    // The analyzer fills data through its out parameter. Its return value is not
                    // used here, so whatever it leaves in data is what the property returns.
                    MnetCommandsAnalyzer.FunctionIdentifyMonRes(this.ModelDataFileRecord.FunctionIdentifyMonitorRes, out data);
                    return data;
                }
            }

            /// <summary>
            /// アドレス<整数値>
            /// </summary>
            public int? AddressAsNumber
            {
                get
                {
                    int address;
                    // The address is parsed as decimal, so "17" gives 17. A value containing hex
                    // letters, such as "1A", which GetFileSection accepts, gives null here.
                    if (!int.TryParse(this.Address, out address))
                    {
                        return null;
                    }

                    return address;
                }
            }
            #endregion

            #region コンストラクタ
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="address">アドレス</param>
            public RMIFileModel(string address)
            {
                // The address is fixed at construction. It is the key that every lookup by
                // p.Address in this class compares against, kept as the string taken from the file
                // name.
                this.Address = address;
            }
            #endregion

            /// <summary>
            /// アドレスの比較
            /// </summary>
            /// <param name="rmiFile1">比較元</param>
            /// <param name="rmiFile2">比較対象</param>
            /// <returns>0:同値 0以外:同値ではない</returns>
            public static int SortAddress(RMIFileModel rmiFile1, RMIFileModel rmiFile2)
            {
                // Addresses are compared as numbers, not as text: "5" and "12" give 5 - 12 = -7,
                // so 5 sorts first, whereas string order would put "12" first. Both addresses must
                // parse as decimal integers, or int.Parse throws during the Sort in LoadFile.
                int sendFileAdr1 = int.Parse(rmiFile1.Address);
                int sendFileAdr2 = int.Parse(rmiFile2.Address);
                return sendFileAdr1 - sendFileAdr2;
            }
        }

        /// <summary>
        /// RMIファイル内のセクションごとのファイル情報リストモデル
        /// </summary>
        public class FileBlock
        {
            /// <summary>
            /// 日時(セクション)
            /// </summary>
            public string DateTime { get; set; }

            /// <summary>
            /// ファイル名リスト(フルパス)
            /// </summary>
            public List<string> FileNameList { get; set; }
        }

        #region メンバ変数
        /// <summary>
        /// オペレーションデータファイルClass
        /// </summary>
        private OperationDataFile OperationDataFile { get; set; }

        /// <summary>
        /// モニター情報ファイルClass
        /// </summary>
        private MonitorInfoFile MonitorInfoFile { get; set; }

        /// <summary>
        /// キャンセルならtrue
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// メインテ ツールネット用ライブラリ
        /// </summary>
        private MainteToolNetLibrary MtNetPackage { get; set; }

        /// <summary>
        /// アプリケーションバージョン
        /// </summary>
        private string AppVersion { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPackage">ネットパッケージ</param>
        /// <param name="appVersion">アプリケーションバージョン</param>
        public RMIFileAnalysis(MainteToolNetLibrary mtNetPackage,
            string appVersion)
        {
            // The library is kept for its DBManager, through which every table read, write and
            // delete below goes, and for MonDataFile, which CreateUnitAttribute attaches to each
            // unit attribute.
            this.MtNetPackage = mtNetPackage;
            this.AppVersion = appVersion;

            // Both readers are replaced later. MonitorInfoFile is replaced in LoadMonitorInfoFile.
            // OperationDataFile is replaced before GetMonitorTimes and before each block in
            // LoadFile. The instances made here give SetCancel an object to forward to before
            // LoadFile starts.
            this.MonitorInfoFile = new MonitorInfoFile();
            this.OperationDataFile = new OperationDataFile();
            // The TxRx data manager is shared: clear any cancel left by an earlier import.
            this.MtNetPackage.DBManager.TxRxData.SetCancel(false);
        }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// ファイル格納
        /// </summary>
        /// <param name="fileName">解凍ファイルのフルパス</param>
        /// <param name="errAddressList">アドレス情報で、ファイルに矛盾が発生したアドレス文字列を追加するリスト</param>
        /// <param name="requestID">[IN/OUT]モニタリングデータを一意に識別する情報</param>
        /// <param name="isIdError">ID管理機能が管理データの不足、リレーションの不整合のため、対象のデータのIDを解析できなかった時、true</param>
        /// <returns>true:成功 false:失敗(キャンセルを含む)</returns>
        public bool LoadFile(
            string fileName,
            ref List<string> errAddressList,
            ref string requestID,
            out bool isIdError)
        {
            // The event is raised without a null check, unlike ProgressUpdate in UpdateProgress,
            // so a handler must be attached before LoadFile is called. Cancelling is reported as
            // available from here until the final table writes.
            this.CancelAvailableChanged(true);
            
            bool ret = false;
            string defreezedDir;
            List<string> fileList;
            MonitorInfoFile.Record record;
            List<RMIFileModel> rmiFileList;
            List<FileBlock> blockList;
            isIdError = false;

            #region 解凍格納先のディレクトリ取得

            // Progress reports 3 before unpacking, 5 before the first block, up to 90 across the
            // blocks, and 95 to 100 while the unit info rows are built.
            this.UpdateProgress(3);

            // 解凍格納先のパスを取得し、解凍する
            defreezedDir = BralefenFile.DefreezedDirFullPathName(Path.GetFileNameWithoutExtension(fileName));
            BralefenFile.Defreezeing(fileName, defreezedDir);

            // キャンセルされていたら処理を抜ける
            if (this.IsCancel)
            {
                return false;
            }

            #endregion

            #region 格納先のファイル一覧を取得する

            fileList = new List<string>();
            // Directory.GetFiles without a search option returns only the files directly in the
            // folder, so files in subfolders are never seen. Every later step filters this one
            // list, either by name prefix or by the parts that GetFileSection splits out.
            fileList.AddRange(Directory.GetFiles(defreezedDir));

            #endregion

            #region モニターファイルを読み込み

            // Nothing can be registered without the monitor info record. It supplies the monitored
            // unit addresses, the controller address, the request ID and date, and the intervals
            // stored in the monitor info row.
            ret = this.LoadMonitorInfoFile(fileList, out record);
            if (!ret)
            {
                return false;
            }

            #endregion

            #region モニターファイルに列挙されているユニットファイルのファイル一覧リストを作成

            // Only operation data files whose address appears in the monitor record produce a unit
            // entry. An archive whose data files all belong to unmonitored addresses therefore
            // stops here with false.
            rmiFileList = this.CreateRMIFileList(fileList, record);
            if (rmiFileList.Count == 0)
            {
                return false;
            }

            #endregion

            #region ユニット送受信テーブルファイルを読み込み

            // The import fails when no unit info file was read for a known address, or when the
            // last one read failed, because ReadUnitFiles reports only the result of its final
            // ReadDataFile call.
            ret = this.ReadUnitFiles(fileList, ref rmiFileList);
            if (!ret)
            {
                return false;
            }

            #endregion

            #region ユニットデータファイルを読み込み

            // The result is not checked. A unit without a readable model data file is not dropped;
            // it gets an empty ModelDataFileRecord in ExtractRegisterTargets instead.
            this.ReadModelDataFiles(fileList, ref rmiFileList);

            #endregion

            #region 処理対象ファイル一覧取得

            // rmiFileList is passed both as input and as the out target. The method reads the old
            // list through its first parameter, which still refers to that list after the out
            // assignment replaces the variable. Units missing their send, receive or info record
            // are added to errAddressList.
            if (this.ExtractRegisterTargets(rmiFileList, out rmiFileList, ref errAddressList) == 0)
            {
                return false;
            }

            #endregion

            #region アドレス情報リストを並び替える

            // Sorting here fixes the unit order before registration. SetUnitInfoTableImpl turns
            // list positions into UnitNo 1, 2, 3 and so on.
            rmiFileList.Sort(RMIFileModel.SortAddress);

            #endregion

            #region オペレーションデータファイルブロック一覧取得

            // Blocks keep the order in which their first file appears in fileList. GetMonitorTimes
            // relies on that order when it takes the first and last non-empty blocks.
            blockList = this.GetFileBlockList(fileList);

            #endregion

            #region モニター開始日時と最終送信日時取得

            DateTime[] monitorTimes = new DateTime[2];
            // This fails when no block holds any data for a monitored address, which also
            // guarantees at least one block for the loop below. From here on, ret is true until a
            // block write fails.
            ret = this.GetMonitorTimes(blockList, record, out monitorTimes);
            if (!ret)
            {
                return false;
            }

            #endregion

            #region モニターリクエストID作成
            // The two times are used only to recognise an earlier import of the same data. The
            // returned ID may be the record's own ID, an ID already stored, or the record's ID
            // with a number suffix.
            requestID = this.CreateRequestID(record.RequestID, monitorTimes);

            // An empty result means every suffix from 1 to 99999 is already taken for this ID;
            // this is reported to the caller through isIdError.
            if (string.IsNullOrEmpty(requestID))
            {
                isIdError = true;
                return false;
            }
            // Every later delete and write keys on record.RequestID, so the chosen ID replaces the
            // one read from the file.
            record.RequestID = requestID;
            #endregion

            #region 重複するリクエストIDのレコードをテーブルから削除

            // Deleting first means that a re-import under a reused ID replaces the rows stored
            // earlier instead of adding to them.
            this.MtNetPackage.DBManager.TxRxData.Delete(record.RequestID);
            this.MtNetPackage.DBManager.MonitorInfo.Delete(record.RequestID);
            this.MtNetPackage.DBManager.UnitInfo.Delete(record.RequestID);

            #endregion

            #region ユニット送信テーブル・ユニット受信テーブル・ユニット名称・ユニット情報データをDBに登録

            this.UpdateProgress(5);
            // startTime and endTime stay at DateTime.MinValue until SetTxRxDataImpl produces its
            // first frame. They then carry across blocks through ref, as do moniRecordNo and
            // sendCount.
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;
            int moniRecordNo = 0;
            int sendCount = 0;
            // The array is indexed by the decimal value of the unit address, one slot for each
            // value from 0 to 255. A slot turns true once any data file for that address loads OK,
            // and only those units reach the monitor and unit info tables.
            var registeredAddressList = new bool[256];
            
            for (int cnt = 0; cnt < blockList.Count; cnt++)
            {
                List<OperationDataInfo> operationDataInfoList = new List<OperationDataInfo>();
                FileBlock fileBlock = blockList[cnt];

                // Each block gets a new reader instance. SetCancel reaches only the instance that
                // is current at that moment; IsCancel is also polled inside this loop.
                this.OperationDataFile = new OperationDataFile();

                for (int cnt1 = 0; cnt1 < fileBlock.FileNameList.Count; cnt1++)
                {
                    if (this.IsCancel)
                    {
                        return false;
                    }

                    var fileName1 = fileBlock.FileNameList[cnt1];

                    // ファイルの情報
                    var fileSection = this.GetFileSection(fileName1);

                    // 対象のデータファイルのアドレスに対応したユニットデータファイル
                    var rmiFile = rmiFileList.Find(p => p.Address == fileSection.Address);
                    if (rmiFile != null)
                    {
                        // If a unit's model data lists A0 commands but fails CheckA0Responses,
                        // this data file is skipped and its address reported. The address is added
                        // again for each of its files, so errAddressList can hold duplicates.
                        // Files whose address has no unit entry skip this check and are still
                        // read.
                        var a0Commands = rmiFile.ModelDataFileRecord.A0Commands;

                        if (a0Commands.Any()
                            && !MonitorCommandGenerator.CheckA0Responses(a0Commands))
                        {
                            errAddressList.Add(fileSection.Address);
                            continue;
                        }
                    }

                    // The list is shared by ref across every file of the block, and it is sorted
                    // by time once the whole block has been read.
                    OperationDataFile.RMIDataFileLoadResult eCode = this.OperationDataFile.LoadFile(fileName1, fileSection, ref operationDataInfoList, record.RequestDate);

                    if (eCode == OperationDataFile.RMIDataFileLoadResult.OK)
                    {
                        // Only an OK result marks the address. A unit whose files all fail or are
                        // skipped is therefore left out of tmpRmiFileList.
                        registeredAddressList[int.Parse(fileSection.Address)] = true;
                    }
                }

                #region テーブルに追加

                // モニター情報ファイルが無いと処理できないのでチェック
                if (record != null)
                {
                    // Time order matters to SetTxRxDataImpl: it takes the first record that yields
                    // a frame as the monitor start, and it overwrites the end time with each later
                    // frame.
                    operationDataInfoList.Sort(OperationDataInfo.SortDateTime);

                    // ret stays false once any block fails. Each false result already deleted
                    // all TxRx rows for this request ID.
                    bool blockRet = this.SetTxRxData(
                        record,
                        rmiFileList,
                        operationDataInfoList,
                        ref startTime,
                        ref endTime,
                        ref moniRecordNo,
                        ref sendCount);
                    ret = ret && blockRet;

                    // キャンセルされていたら処理を抜ける
                    if (this.IsCancel)
                    {
                        return false;
                    }

                    // プログレスバー
                    int progress = (int)(85d / blockList.Count * (cnt + 1)) + 5;
                    // The cast truncates before 5 is added. With 4 blocks the values after each
                    // block are 26, 47, 68 and 90, and the last block always lands on 90.
                    this.UpdateProgress(progress);
                }
                #endregion
            }

            // 登録できたアドレスのみを対象とする
            var tmpRmiFileList = rmiFileList.FindAll(p => registeredAddressList[int.Parse(p.Address)]);

            #endregion

            // キャンセルされていたら処理を抜ける
            if (this.IsCancel)
            {
                return false;
            }

            #region モニター情報テーブルにデータを登録

            // Cancelling is reported as unavailable from here. No IsCancel check follows in the
            // rest of this method.
            this.CancelAvailableChanged(false);
            if (ret)
            {
                // This overload writes the monitor info row. It uses the start time, end time and
                // total record count gathered by SetTxRxDataImpl across all blocks.
                ret = this.SetUnitInfoTable(tmpRmiFileList, record, startTime, endTime, sendCount);
            }

            #endregion

            #region ユニット情報テーブルにデータを登録
            if (ret)
            {
                // Unit rows are written only for units that had a data file registered, and only
                // after the monitor info row was written successfully.
                ret = this.SetUnitInfoTable(tmpRmiFileList, record);
            }
            #endregion

            if (ret)
            {
                // This step reads back the unit rows just written for the request ID, so it must
                // come after them. Its outcome does not change the return value.
                this.UpdateLumpMonitorEnabled(record.RequestID, tmpRmiFileList);
            }
            

            return ret;
        }

        /// <summary>
        /// キャンセル設定
        /// </summary>
        /// <param name="isCancel">キャンセルならtrue</param>
        public void SetCancel(bool isCancel)
        {
            // Besides the local flag that LoadFile and SetTxRxDataImpl poll, the value goes to the
            // current operation data reader and to the shared TxRx data manager. The constructor
            // resets the manager's flag to false.
            this.IsCancel = isCancel;
            this.OperationDataFile.SetCancel(isCancel);
            this.MtNetPackage.DBManager.TxRxData.SetCancel(isCancel);
        }
        #endregion

        #region Privateメソッド

        /// <summary>
        /// モニター情報ファイルを特定し読み込み
        /// </summary>
        /// <param name="fileList">解凍先のファイル一覧</param>
        /// <param name="record">[Out]モニター情報ファイルレコード</param>
        /// <returns>bool</returns>
        private bool LoadMonitorInfoFile(
            List<string> fileList,
            out MonitorInfoFile.Record record)
        {
            record = null;

            // The first file whose upper-cased name starts with the monitor info prefix is used.
            // Find returns null when none does, and File.Exists returns false for null, so a
            // missing file ends in false.
            string monitorInfoFileName = fileList.Find(p => Path.GetFileName(p).ToUpper().StartsWith(Define.DEFINE_HD_MONITOR_INFO));
            if (!File.Exists(monitorInfoFileName))
            {
                return false;
            }

            this.MonitorInfoFile = new MonitorInfoFile();
            bool ret = this.MonitorInfoFile.LoadFile(monitorInfoFileName, out record);

            return ret;
        }

        /// <summary>
        /// オペレーションデータファイルリストからユニットアドレスのリストを抽出する
        /// </summary>
        /// <param name="fileList">解凍先のファイル一覧</param>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <returns>ユニットアドレス情報リスト</returns>
        private List<RMIFileModel> CreateRMIFileList(
            List<string> fileList,
            MonitorInfoFile.Record monitorInfo)
        {
            List<RMIFileModel> rmiFile = new List<RMIFileModel>();

            // Names are upper-cased before the prefix test, so file names in any case match the
            // prefix constant.
            List<string> unitModelFiles = fileList.FindAll(p => Path.GetFileName(p).ToUpper().StartsWith(Define.DEFINE_HD_OPERATION_DATA));

            if (unitModelFiles.Count <= 0)
            {
                return rmiFile;
            }

            foreach (string fileName in unitModelFiles)
            {
                FileSection fileSection = this.GetFileSection(fileName);

                // fileSection is null for a name without a dot. Address is null when neither
                // address pattern in GetFileSection matched. Files in either case, and files whose
                // address is not in the monitor record, produce no entry.
                if (fileSection == null
                    || string.IsNullOrEmpty(fileSection.Address)
                    || monitorInfo.DataRecordList.Find(p => p.UnitAddress == fileSection.Address) == null)
                {//アドレスが取得できない、またはモニター対象外
                    continue;
                }
                // One model is made per distinct address, however many data files that address
                // has. The list keeps the order in which addresses are first met.
                if (rmiFile.Find(p => p.Address == fileSection.Address) == null)
                {
                    rmiFile.Add(new RMIFileModel(fileSection.Address));
                }
            }

            return rmiFile;
        }

        /// <summary>
        /// ユニット送受信テーブルファイルを読み込み、
        /// ユニット送受信テーブル・ユニット名称情報・ユニット情報データをリストに格納
        /// </summary>
        /// <param name="fileList">解凍先のファイル一覧</param>
        /// <param name="rmiFileList">ユニットアドレスと、読み込んだデータを包含するリスト</param>
        /// <returns>bool</returns>
        private bool ReadUnitFiles(List<string> fileList, ref List<RMIFileModel> rmiFileList)
        {
            // ret keeps only the outcome of the last matching ReadDataFile, so a later success
            // overwrites an earlier failure. The method returns false when no unit info file
            // exists for a known address.
            bool ret = false;

            foreach (string fileName in fileList)
            {
                FileSection fileSection = this.GetFileSection(fileName);

                if (fileSection == null)
                {
                    continue;
                }

                // Type is always set on a non-null section, so ToUpper never meets null here.
                // Files of any other type are ignored.
                switch (fileSection.Type.ToUpper())
                {
                    case Define.DEFINE_HD_UNIT_MODEL_INFO:
                        // ユニットデータファイルを読み込み
                        RMIFileModel rmiFile = null;

                        // A found model has a non-null Address, and GetFileSection sets Address
                        // only together with Section, so ReadDataFile can upper-case Section
                        // without a null check. ReadDataFile changes the shared model object, so
                        // the update is visible through rmiFileList.
                        rmiFile = rmiFileList.Find(p => p.Address == fileSection.Address);
                        if (rmiFile != null)
                        {
                            ret = this.ReadDataFile(fileName, fileSection, ref rmiFile);
                        }

                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// ユニットモデルファイルを読み込み、
        /// モデル情報データをリストに格納
        /// </summary>
        /// <param name="fileList">解凍先のファイル一覧</param>
        /// <param name="rmiFileList">ユニットアドレスと、読み込んだデータを包含するリスト</param>
        /// <returns>bool</returns>
        private bool ReadModelDataFiles(List<string> fileList, ref List<RMIFileModel> rmiFileList)
        {
            // ret keeps only the last load result, and LoadFile does not use it.
            bool ret = false;
            var modelFileNameList = fileList.FindAll(p => Path.GetFileName(p).ToUpper().StartsWith(Define.DEFINE_HD_UNIT_MODEL_RES_INFO));
            foreach (string fileName in modelFileNameList)
            {
                FileSection fileSection = this.GetFileSection(fileName);
                if (fileSection == null)
                {
                    continue;
                }

                var foundModel = rmiFileList.Find(p => p.Address == fileSection.Address);
                if (foundModel == null)
                {
                    continue;
                }

                ModelDataFile modelDataFile = new ModelDataFile();
                // The record is stored whatever LoadFile returns. A second model file for the same
                // address replaces the first one.
                ret = modelDataFile.LoadFile(fileName, out var modelInfo);
                foundModel.ModelDataFileRecord = modelInfo;
            }

            return ret;
        }

        /// <summary>
        /// 対象モニター範囲内のオペレーションデータを取得し、<日時>ディレクトリごとにリストに設定
        /// </summary>
        /// <param name="fileList">解凍先のファイル一覧</param>
        /// <returns>日時ディレクトリ情報リスト</returns>
        private List<FileBlock> GetFileBlockList(List<string> fileList)
        {
            List<FileBlock> blockList = new List<FileBlock>();

            foreach (string fileName in fileList)
            {
                FileSection fileSection = this.GetFileSection(fileName);

                // Only operation data files are grouped. Their Section, the name part after the
                // address, is the block key, so files from every unit with the same section text
                // share one block.
                if (fileSection == null
                    || fileSection.Type.ToUpper() != Define.DEFINE_HD_OPERATION_DATA)
                {
                    continue;
                }

                // Operation data files whose names match neither address pattern have a null
                // Section, and they all fall into one block keyed by null.
                FileBlock block = blockList.Find(p => p.DateTime == fileSection.Section);

                if (block == null)
                {
                    block = new FileBlock();
                    block.DateTime = fileSection.Section;
                    block.FileNameList = new List<string>();
                    blockList.Add(block);
                }

                block.FileNameList.Add(fileName);
            }

            return blockList;
        }

        /// <summary>
        /// オペレーションデータファイル名をアドレス/セクション/拡張子に分解する
        /// </summary>
        /// <param name="fileName">オペレーションデータファイル名</param>
        /// <returns>アドレス/セクション/拡張子格納クラス</returns>
        private FileSection GetFileSection(string fileName)
        {
            // アドレス/セクション/拡張子を分離する
            FileSection sectionInfo = new FileSection();
            
            // ファイル名を取得
            Regex regex = new Regex(@"^(?<type>[^\.]+)\.(?<filename>.+)$", RegexOptions.IgnoreCase);
            // The first pattern splits the name at its first dot: for "Data.1A.S01.dat", Type is
            // "Data" and the rest is "1A.S01.dat". A name with no dot, or one that starts with a
            // dot, fails to match and gives null.
            Match match = regex.Match(Path.GetFileName(fileName));

            if (!match.Success)
            {
                return null;
            }

            sectionInfo.Type = match.Groups["type"].Value;
            string secFileName = match.Groups["filename"].Value;

            // 可変長アドレスファイルの場合
            regex = new Regex(@"^(?<address>[A-F0-9]{2,3})\.(?<filename>[^\.]+)\.(?<extension>[a-z]{3})", RegexOptions.IgnoreCase);
            // For the rest "1A.S01.dat" this pattern gives Address "1A", Section "S01" and
            // Extension "dat". The address is two or three hex digits in either case. The pattern
            // is not anchored at the end, so a longer name still matches on its first parts.
            match = regex.Match(secFileName);

            if (match.Success)
            {
                sectionInfo.Address = match.Groups["address"].Value;
                sectionInfo.Section = match.Groups["filename"].Value;
                sectionInfo.Extension = match.Groups["extension"].Value;
                return sectionInfo;
            }

            // 定長アドレスファイルの場合
            //17.220801347.dat
            regex = new Regex(@"^(?<address>[A-F0-9]{2,3})\.(?<filename>[0-9]{4,4})", RegexOptions.IgnoreCase);
            // This pattern is reached when the section is not followed by a dot and three letters.
            // For a rest such as "17.220801" it gives Address "17" and Section "2208", exactly the
            // first four digits after the dot, and it leaves Extension null.
            match = regex.Match(secFileName);

            if (match.Success)
            {
                sectionInfo.Address = match.Groups["address"].Value;
                sectionInfo.Section = match.Groups["filename"].Value;
                return sectionInfo;
            }

            // When neither pattern matched, the result is not null: Type is set, while Address,
            // Section and Extension stay null. Callers treat such a result as a file without an
            // address.
            return sectionInfo;
        }

        /// <summary>
        /// ユニットデータファイルを読み込む
        /// データ取得成功時はリストを更新
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileSection">セクション</param>
        /// <param name="rmiFileList">モデルごとのオペレーションデータファイルリスト</param>
        /// <returns>データ格納確認結果</returns>
        private bool ReadDataFile(
            string fileName,
            FileSection fileSection,
            ref RMIFileModel rmiFileList)
        {
            bool ret = false;
            // Section selects which unit table the file holds. Any value other than the four
            // listed leaves ret false and the model unchanged.
            string sectionUp = fileSection.Section.ToUpper();

            switch (sectionUp)
            {
                case Define.DEFINE_SEND_FILE:                                     // ユニット送信テーブルファイル
                    List<UnitSendFile.Record> sendRecord;

                    UnitSendFile unitSendFile = new UnitSendFile();
                    // The loaded data is stored whatever LoadFile returns. ExtractRegisterTargets
                    // later drops any unit whose send, receive or info record is still null.
                    ret = unitSendFile.LoadFile(fileName, out sendRecord);

                    rmiFileList.UnitSendFileRecordList = sendRecord;
                    break;

                case Define.DEFINE_RECV_FILE:                                     //  ユニット受信テーブルファイル
                    List<UnitRecvFile.Record> recvRecord;

                    UnitRecvFile unitRecvFile = new UnitRecvFile();
                    ret = unitRecvFile.LoadFile(fileName, out recvRecord);

                    rmiFileList.UnitRecvFileRecordList = recvRecord;
                    break;

                case Define.DEFINE_NAME_FILE:                                     //  ユニット名称ファイル
                    UnitNameFile.Record nameRecord;

                    UnitNameFile unitName = new UnitNameFile();
                    // A missing or unread name record does not stop the import;
                    // ExtractRegisterTargets replaces it with an empty one.
                    ret = unitName.LoadFile(fileName, out nameRecord);

                    rmiFileList.UnitNameFileRecord = nameRecord;
                    break;

                case Define.DEFINE_INFO_FILE:                                     // ユニット情報ファイル
                    UnitInfoFile.Record unitInfoRecord;

                    UnitInfoFile unitInfo = new UnitInfoFile();
                    ret = unitInfo.LoadFile(fileName, out unitInfoRecord);

                    rmiFileList.UnitInfoFileRecord = unitInfoRecord;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 登録対象外のデータ除外
        /// </summary>
        /// <param name="rmiFileListAll">登録対象データ</param>
        /// <param name="saveTgRmiFileList">[Out]登録対象のデータ</param>
        /// <param name="errAddressList">アドレスのパラメータに不足があるため、対象外のアドレスリスト</param>
        /// <returns>対象データ件数</returns>
        private int ExtractRegisterTargets(List<RMIFileModel> rmiFileListAll, out List<RMIFileModel> saveTgRmiFileList, ref List<string> errAddressList)
        {
            saveTgRmiFileList = new List<RMIFileModel>();
            foreach (RMIFileModel rmiFile in rmiFileListAll)
            {
                // The send and receive records drive frame building in SetTxRxDataImpl, and the
                // info record fills the unit info columns. A unit missing any of the three is
                // reported and not registered.
                if (rmiFile.UnitSendFileRecordList == null
                    || rmiFile.UnitRecvFileRecordList == null
                    || rmiFile.UnitInfoFileRecord == null)
                {//取得できなかったデータがあるアドレスの場合は除外する
                    errAddressList.Add(rmiFile.Address);
                    continue;
                }

                if (rmiFile.UnitNameFileRecord == null)
                {
                    // Name and model records are optional. Putting empty ones in place keeps later
                    // reads of their properties from meeting a null record.
                    rmiFile.UnitNameFileRecord = new UnitNameFile.Record();
                }

                if (rmiFile.ModelDataFileRecord == null)
                {
                    rmiFile.ModelDataFileRecord = new ModelDataFile.Record();
                }

                saveTgRmiFileList.Add(rmiFile);
            }

            // If no unit is kept, LoadFile returns false.
            return saveTgRmiFileList.Count;
        }

        /// <summary>
        /// データベースへ登録（モニター日時時間、総送信データ数、クリーン時間等確定が必要なデータを除く）
        /// </summary>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        /// <param name="operationDataInfoList">確定したオペレーションデータファイルリスト</param>
        /// <param name="startTime">モニター開始日時<Out></param>
        /// <param name="endTime">モニター終了日時<Out></param>
        /// <param name="moniRecordNo">モニター記録<Out></param>
        /// <param name="sendCount">総送信データ数<In-Out></param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetTxRxData(
            MonitorInfoFile.Record monitorInfo,
            List<RMIFileModel> rmiFileList,
            List<OperationDataInfo> operationDataInfoList,
            ref DateTime startTime,
            ref DateTime endTime,
            ref int moniRecordNo,
            ref int sendCount)
        {// 処理中例外発生時は一つのレコードも登録されていない状態に戻しRethrow

            bool ret = false;
            try
            {
                ret = this.SetTxRxDataImpl(
                    monitorInfo,
                    rmiFileList,
                    operationDataInfoList,
                    ref startTime,
                    ref endTime,
                    ref moniRecordNo,
                    ref sendCount);

                // A false result, including a cancel inside SetTxRxDataImpl, removes every TxRx
                // row for the request ID, not only this block's. Rows written by earlier blocks
                // are removed too.
                if (!ret)
                {
                    this.MtNetPackage.DBManager.TxRxData.Delete(monitorInfo.RequestID);
                    return ret;
                }
            }
            catch (Exception)
            {
                // On an exception the MonitorInfo rows for the ID are removed as well. The
                // exception then propagates out of LoadFile.
                this.MtNetPackage.DBManager.TxRxData.Delete(monitorInfo.RequestID);
                this.MtNetPackage.DBManager.MonitorInfo.Delete(monitorInfo.RequestID);
                throw;
            }

            return ret;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetUnitInfoTable(
            List<RMIFileModel> rmiFileList,
            MonitorInfoFile.Record monitorInfo)
        {// 処理中例外発生時は一つのレコードも登録されていない状態に戻しRethrow

            bool ret = false;
            try
            {
                // On a false result or an exception, every unit row for the ID is removed, leaving
                // the ID with no unit rows.
                ret = this.SetUnitInfoTableImpl(monitorInfo, rmiFileList);
                if (!ret)
                {
                    this.MtNetPackage.DBManager.UnitInfo.Delete(monitorInfo.RequestID);
                    return ret;
                }
            }
            catch (Exception)
            {
                this.MtNetPackage.DBManager.UnitInfo.Delete(monitorInfo.RequestID);
                throw;
            }

            return ret;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        /// <param name="startTime">モニター開始日時<Out></param>
        /// <param name="endTime">モニター終了日時<Out></param>
        /// <param name="sendCount">総送信データ数<Out></param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetUnitInfoTable(
            List<RMIFileModel> rmiFileList,
            MonitorInfoFile.Record monitorInfo,
            DateTime startTime,
            DateTime endTime,
            int sendCount)
        {// 処理中例外発生時は一つのレコードも登録されていない状態に戻しRethrow

            bool ret = false;
            try
            {
                // A false result removes the MonitorInfo row for the ID; an exception is rethrown
                // to LoadFile.
                ret = this.SetMonitorInfoTableImpl(
                    monitorInfo,
                    startTime,
                    endTime,
                    sendCount);

                if (!ret)
                {
                    this.MtNetPackage.DBManager.MonitorInfo.Delete(monitorInfo.RequestID);
                    return ret;
                }
            }
            catch (Exception)
            {
                this.MtNetPackage.DBManager.UnitInfo.Delete(monitorInfo.RequestID);
                throw;
            }

            return ret;
        }

        /// <summary>
        /// データベースの一括モニタ可否を更新する
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        private void UpdateLumpMonitorEnabled(
            string requestID,
            List<RMIFileModel> rmiFileList)
        {
            // The operational mode read here is passed as the version to the monitor library. The
            // library and the package then build the one command generator used for every unit
            // below.
            int version = Behavior.IFunctionDriveMonitor.GetOperationalMode();
            OperationMonitorLibrary operationMonitorLibrary = new OperationMonitorLibrary(this.MtNetPackage, version, requestID);
            MonitorCommandGenerator monitorCommandGenerator = new MonitorCommandGenerator(this.MtNetPackage, operationMonitorLibrary);

            // Unit rows are read back from the database for this request, so this method works
            // only after SetUnitInfoTable has written them.
            var dbUnitInfoList = this.MtNetPackage.DBManager.UnitInfo.Get(requestID);
            foreach (var rmiFile in rmiFileList)
            {
                // Only units whose model data lists A0 commands are processed. Units without them
                // keep the LumpMonitorEnabled value 0 set in SetUnitInfoTableImpl.
                if (!rmiFile.ModelDataFileRecord.A0Commands.Any())
                {
                    continue;
                }

                // The numeric address is matched against UnitAdrs. A null from AddressAsNumber
                // matches no row, and that unit is skipped.
                var address = rmiFile.AddressAsNumber;
                var unitInfo = dbUnitInfoList.Find(p => p.UnitAdrs == address);
                if (unitInfo == null)
                {
                    continue;
                }

                var unitAttr = this.CreateUnitAttribute(unitInfo);

                string[] errMonTblNames, errResMonTblNames;
                // The three yt calls run in this order, each feeding the next. The first takes the
                // A0 commands and returns a value plus two name arrays. The second takes that
                // value and the two arrays. The third takes the request ID, the arrays and the
                // second result.
                var schedule = monitorCommandGenerator.yt(
                    unitAttr,
                    rmiFile.ModelDataFileRecord.A0Commands.ToArray(),
                    out errMonTblNames,
                    out errResMonTblNames);

                var tableReplacements = monitorCommandGenerator.yt(
                    unitAttr,
                    schedule,
                    errMonTblNames,
                    errResMonTblNames);

                monitorCommandGenerator.yt(
                    requestID,
                    unitAttr,
                    errMonTblNames,
                    errResMonTblNames,
                    tableReplacements);

                // FunctionIdentifyMonResData returns null when the model record has no function
                // identify response, and that unit then keeps its LumpMonitorEnabled value.
                var data = rmiFile.FunctionIdentifyMonResData;
                if (data == null)
                {
                    continue;
                }
                // The flag is derived from the two abilities in the function identify response,
                // and it is written back to the database for each unit separately.
                unitInfo.LumpMonitorEnabled = UnitAttribute.GetLumpMonitorEnabled(
                    data.CanLumpMonitor,
                    data.CanIdentificationIndividualResponse);

                this.MtNetPackage.DBManager.UnitInfo.UpdateLumpMonitorEnabled(unitInfo);
            }
        }

        /// <summary>
        /// ユニット属性を取得する
        /// </summary>
        /// <param name="infoEntity">ユニット情報</param>
        /// <returns>ユニット属性</returns>
        private UnitAttribute CreateUnitAttribute(UnitInfoModel infoEntity)
        {
            // The factory builds the attribute from the unit address and three stored codes. The
            // monitor table loader is then attached and the full database row applied, before the
            // attribute is handed to the yt calls.
            UnitAttribute attr = new UnitAttributeFactory(this.MtNetPackage).CreateUnitAttribute(infoEntity.UnitAdrs,
                (int)infoEntity.UnitAttrCode,
                (int)infoEntity.UnitKisyuCode,
                (int)infoEntity.LocationCode);

            attr.MonTblLoader = this.MtNetPackage.MonDataFile;
            attr.FromDB(infoEntity);
            return attr;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        /// <param name="operationDataInfoList">確定したオペレーションデータファイルリスト</param>
        /// <param name="startTime">モニター開始日時<Out></param>
        /// <param name="endTime">モニター終了日時<Out></param>
        /// <param name="moniRecordNo">モニター記録<Out></param>
        /// <param name="sendCount">総送信データ数<In-Out></param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetTxRxDataImpl(
            MonitorInfoFile.Record monitorInfo,
            List<RMIFileModel> rmiFileList,
            List<OperationDataInfo> operationDataInfoList,
            ref DateTime startTime,
            ref DateTime endTime,
            ref int moniRecordNo,
            ref int sendCount)
        {
            // With no operation data nothing is written and the block counts as a success.
            // Otherwise ret is decided by the batch writes below.
            bool ret = operationDataInfoList.Count == 0;

            // sendCount counts operation data records across all blocks, not rows written. It ends
            // up as CurMoniRecordNo in the monitor info row.
            sendCount += operationDataInfoList.Count;

            var txRxDataList = new List<TxRxDataModel>();
            for (int pos = 0; pos < operationDataInfoList.Count; pos++)
            {
                // moniRecordNo is shared across blocks through ref, so numbering continues from
                // one block to the next: 3 records in the first block and 2 in the second are
                // numbered 1 to 5. Every row built from one record, including its broadcast row,
                // carries the same number.
                moniRecordNo++;
                OperationDataInfo info = operationDataInfoList[pos];

                bool updateBcast = false;
                var tempTxRxData = new List<TxRxDataModel>();
                for (int cnt = 0; cnt < info.OperationDataList.Count; cnt++)
                {
                    var operationData = info.OperationDataList[cnt];

                    // Data for an address that has no unit model, or no entry in the monitor
                    // record, yields no rows.
                    var rmiFile = rmiFileList.Find(p => p.Address == operationData.Address);

                    var monitorInfoData = monitorInfo.DataRecordList.Find(p => p.UnitAddress == operationData.Address);
                    if (rmiFile == null || monitorInfoData == null)
                    {
                        continue;
                    }

                    var sendRecordList = rmiFile.UnitSendFileRecordList;

                    // When the first send table entry is the monitor command type, the send list
                    // is rebuilt from the receive table instead. The unit's own send list is left
                    // unchanged.
                    if (rmiFile.UnitSendFileRecordList.Count > 0
                        && rmiFile.UnitSendFileRecordList[0].SendFrame == MnetSendCommands.CommandTypeMon)
                    {
                        // 受信テーブルから送信命令を作成する
                        sendRecordList = new List<UnitSendFile.Record>();

                        foreach (var recvData in rmiFile.UnitRecvFileRecordList)
                        {
                            // A receive frame shorter than six characters cannot supply the four
                            // code digits and the two digits that follow them.
                            if (recvData.ReceiveFrame.Length < 6)
                            {
                                continue;
                            }

                            // Rebuilds a send frame from a receive frame: the first four hex
                            // digits are the response code, and the request code is 0x80 lower.
                            // For example, a receive frame starting "0185" gives 0x185 - 0x80 =
                            // 0x105, written "0105" with X4, followed by the two digits at index 4.
                            int comm = int.Parse(recvData.ReceiveFrame.Substring(0, 4), NumberStyles.AllowHexSpecifier) - 0x80;

                            var sendFrame = comm.ToString("X4") + recvData.ReceiveFrame.Substring(4, 2);
                            // Receive entries that share the same code and following digits
                            // produce only one send frame.
                            if (sendRecordList.FindIndex(p => p.SendFrame == sendFrame) == -1)
                            {
                                sendRecordList.Add(new UnitSendFile.Record { SendFrame = sendFrame });
                            }
                        }
                    }

                    foreach (UnitSendFile.Record sendRecord in sendRecordList)
                    {
                        // Cancel is checked before every frame. Rows still buffered are not
                        // written, and the SetTxRxData wrapper then removes the rows already
                        // stored for the ID.
                        if (this.IsCancel)
                        {
                            return false;
                        }

                        var operationDatas = operationData.RMIData;

                        var txRxData = new TxRxDataModel();
                        txRxData.MoniRecordNo = moniRecordNo;

                        DateTime operationDateTime = info.DateTime;
                        txRxData.TxDateTime = operationDateTime;
                        txRxData.RxDateTime = operationDateTime;

                        // Both addresses are parsed as decimal bytes. The controller address comes
                        // from the monitor record and the unit address from the operation data.
                        txRxData.SelfAdrs = byte.Parse(monitorInfo.CentralizedControllerAddress);
                        txRxData.UnitAdrs = byte.Parse(operationData.Address);

                        // 電文フレーム送信データ作成
                        string hdcMop = this.CreateSendData(
                            sendRecord.SendFrame,
                            operationDatas.Item,
                            rmiFile.UnitRecvFileRecordList);

                        // CreateSendData returns an empty frame when it finds no receive entry or
                        // a data item is missing. An empty frame adds no row and does not move the
                        // start or end time.
                        if (!string.IsNullOrEmpty(hdcMop))
                        {
                            txRxData.HDCMOP = hdcMop;
                            txRxData.XML = null;
                            // Stored rows use TxOrRx 1. Their send, receive and update times are
                            // all the time of the operation record.
                            txRxData.TxOrRx = 1;
                            txRxData.Updated = operationDateTime;
                            txRxData.Comment = null;

                            tempTxRxData.Add(txRxData);

                            //操作時間
                            if (startTime == DateTime.MinValue)
                            {//送信時間が最小値＝操作時間の開始時間(一番古い時間がくる前提)
                                startTime = operationDateTime;
                            }

                            // The first frame of each operation record also gets a broadcast copy
                            // with unit address 0 and the reset command. The copy goes into
                            // txRxDataList ahead of this record's unit rows, which are appended
                            // only after the inner loops finish.
                            if (updateBcast == false)
                            {//全体(0アドレス)用の送信データを作る
                                var txRxData2 = BralefenCommon.DeepCopy(txRxData);
                                updateBcast = true;

                                txRxData2.UnitAdrs = 0;
                                txRxData2.HDCMOP = Define.BSC1_BSC2_BCAST_COMMAND_RESET;

                                txRxDataList.Add(txRxData2);
                            }

                            // endTime follows the last frame produced. Because the records are
                            // sorted by time, it ends as the newest time that yielded a frame.
                            endTime = operationDateTime;
                        }
                    }
                }

                //全部ためこむと、大きすぎるので5000件毎にしてみる
                txRxDataList.AddRange(tempTxRxData);
                // Rows are written in batches whenever more than 5000 are buffered, and always on
                // the last record. The buffer is cleared in finally, so a failed write does not
                // carry its rows into the next call. If the list is empty, Set is never called and
                // ret stays true.
                if (5000 < txRxDataList.Count || operationDataInfoList.Count == pos + 1)
                {
                    try
                    {
                        ret = this.MtNetPackage.DBManager.TxRxData.Set(
                        monitorInfo.RequestID,
                        txRxDataList,
                        startTime);
                    }
                    catch (Exception)
                    {
                        // The exception is rethrown unchanged, and the finally block still clears
                        // the buffer.
                        throw;
                    }
                    finally
                    {
                        txRxDataList.Clear();
                    }
                }


                
            }

            return ret;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="startTime">モニター開始日時<Out></param>
        /// <param name="endTime">モニター終了日時<Out></param>
        /// <param name="sendCount">総送信データ数<In-Out></param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetMonitorInfoTableImpl(
            MonitorInfoFile.Record monitorInfo,
            DateTime startTime,
            DateTime endTime,
            int sendCount)
        {
            MonitorInfoModel setInfo = new MonitorInfoModel();
            setInfo.RequestID = monitorInfo.RequestID;
            // The monitor name is a fixed prefix followed by the request date in the default date
            // format.
            setInfo.MonitorName = Define.DEFINE_MONITOR_NAME + monitorInfo.RequestDate.ToString(FormatString.DefaultDateTime);
            setInfo.G50_ProductNo = null;
            setInfo.G50_Name = null;
            setInfo.G50_LocationID = null;
            // The row is stored with Finished 0 and EndDateTime at DateTime.MinValue.
            // CurTxDateTime and Updated are both the last frame time, and CurMoniRecordNo is the
            // total record count.
            setInfo.Finished = 0;
            setInfo.DataType = Define.IMPORTED_DATA_MONITOR_NUMBER;
            setInfo.MoniType = ((int)MonitorInfoModel.RMIMonitorSetMonitorType.rm).ToString();
            setInfo.DialUpName = null;
            setInfo.G50_IpAddress = null;
            setInfo.G50_MailFrom = null;
            setInfo.SMTP_IpAddress = null;
            setInfo.G50_MailTo1 = null;
            setInfo.G50_MailTo2 = null;
            setInfo.G50_MailTo3 = null;
            setInfo.G50_MailTo4 = null;
            setInfo.G50_MailTo5 = null;
            setInfo.Comment = null;
            setInfo.StartDateTime = startTime;
            // Both intervals are parsed as decimal from the monitor record, so a non-numeric value
            // throws out of LoadFile.
            setInfo.SendInterval = int.Parse(monitorInfo.SendInterval);
            setInfo.CommandInterval = int.Parse(monitorInfo.SendCommandInterval);
            setInfo.NotifyInterval = 0;
            setInfo.PopAccessInterval = 0;
            setInfo.EndDateTime = DateTime.MinValue;
            setInfo.CurTxDateTime = endTime;
            setInfo.CurMoniRecordNo = sendCount;
            setInfo.Updated = endTime;
            setInfo.CustomerName = null;
            setInfo.DatabaseName = null;
            setInfo.TableName = null;
            setInfo.AreaName = null;
            setInfo.AcSystemName = null;
            setInfo.OperateMode = 0;
            setInfo.AccessNo = null;
            setInfo.SeriesNo = 0;
            setInfo.SeriesName = null;
            setInfo.LoginPassword = null;
            setInfo.IsFlexibleCycle = 0;
            // The tool version given to the constructor is recorded with the imported data.
            setInfo.BralefenToolVersion = this.AppVersion;
            setInfo.OSVersion = null;
            setInfo.OSLocalizeInfo = null;
            setInfo.ConnectStatus = ((int)MonitorInfoModel.RMIConnectStatus.UnConnected).ToString();
            setInfo.SupportComment = null;

            // Set reports failure with a negative number; zero or any positive value counts as
            // success.
            int ret = this.MtNetPackage.DBManager.MonitorInfo.Set(setInfo);
            if (ret <= -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// データベースへ登録
        /// </summary>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="rmiFileList">オペレーションデータファイルリスト</param>
        /// <returns>true:正常終了 false:異常終了</returns>
        private bool SetUnitInfoTableImpl(
            MonitorInfoFile.Record monitorInfo,
        List<RMIFileModel> rmiFileList)
        {
            // All unit rows are collected first and then written in a single Set call at the end.
            var entityList = new List<UnitInfoModel>();
            for (int cnt = 0; cnt < rmiFileList.Count; cnt++)
            {
                var file = rmiFileList[cnt];

                // A unit missing from the monitor record is skipped but still uses up its
                // position, so UnitNo follows list order with gaps: skipping the second of three
                // units gives 1 and 3.
                var monitorInfoData = monitorInfo.DataRecordList.Find(p => p.UnitAddress == file.Address);

                if (monitorInfoData == null)
                {
                    continue;
                }

                var unitInfo = new UnitInfoModel();

                unitInfo.RequestID = monitorInfo.RequestID;

                unitInfo.UnitNo = byte.Parse((cnt + 1).ToString());
                unitInfo.UnitAdrs = byte.Parse(file.Address);
                // Attribute, model, factory and MVer are parsed as hex, so "80" gives 0x80 = 128.
                // Any of them failing to parse throws.
                unitInfo.UnitAttrCode = short.Parse(file.UnitInfoFileRecord.Attribute, NumberStyles.AllowHexSpecifier);
                unitInfo.UnitKisyuCode = short.Parse(file.UnitInfoFileRecord.Model, NumberStyles.AllowHexSpecifier);

                // Type is optional: an empty or non-hex value becomes 999. short.TryParse writes
                // its result straight into the field.
                if (string.IsNullOrEmpty(file.UnitInfoFileRecord.Type) ||
                    !short.TryParse(file.UnitInfoFileRecord.Type, NumberStyles.AllowHexSpecifier, null, out unitInfo.UnitTypeCode))
                {
                    unitInfo.UnitTypeCode = 999;
                }

                unitInfo.LocationCode = short.Parse(file.UnitInfoFileRecord.Factory, NumberStyles.AllowHexSpecifier);
                unitInfo.MNETver = short.Parse(file.UnitInfoFileRecord.MVer, NumberStyles.AllowHexSpecifier);
                unitInfo.RomVerMain = file.UnitInfoFileRecord.SoftwareVersion;
                unitInfo.RomVerSub = file.UnitInfoFileRecord.SoftwareSubVersion;
                unitInfo.UnitRomSubNo = "";
                unitInfo.UnitType = "";

                // Group and branch numbers are parsed as decimal, with 999 when empty.
                unitInfo.GroupNo = string.IsNullOrEmpty(monitorInfoData.GroupNo) ? (short)999 : short.Parse(monitorInfoData.GroupNo);
                unitInfo.BunkiNo = string.IsNullOrEmpty(monitorInfoData.BranchNo) ? (short)999 : short.Parse(monitorInfoData.BranchNo);

                // For attribute codes 0x80 and 0x89 the capacity comes from the monitor record,
                // parsed as hex. For every other code it comes from the unit info file, parsed as
                // decimal. An empty value gives 999 in both cases.
                if (unitInfo.UnitAttrCode == 0x80
                    || unitInfo.UnitAttrCode == 0x89)
                {
                    unitInfo.UnitCapa = string.IsNullOrEmpty(monitorInfoData.UnitCapacity)
                        ? (short)999 : short.Parse(monitorInfoData.UnitCapacity, NumberStyles.AllowHexSpecifier);
                }
                else
                {
                    unitInfo.UnitCapa = string.IsNullOrEmpty(file.UnitInfoFileRecord.Capacity) ? (short)999 : short.Parse(file.UnitInfoFileRecord.Capacity);
                }

                unitInfo.ConnectInfo = monitorInfoData.ConnectionString;
                unitInfo.Comment = "";

                // UnitAttrRes is left unset when the model record has no attribute response.
                if (!string.IsNullOrEmpty(file.ModelDataFileRecord.UnitAtrRes))
                {
                    unitInfo.UnitAttrRes = file.ModelDataFileRecord.UnitAtrRes;
                }

                unitInfo.Updated = DateTime.Now;

                unitInfo.UnitTypeName = file.UnitNameFileRecord.Type;
                // The flag starts at 0. UpdateLumpMonitorEnabled may change it later for units
                // with A0 commands.
                unitInfo.LumpMonitorEnabled = 0;

                unitInfo.PreErrorDataNum = 0;
                unitInfo.MonCommGene = 0F;
                // MonCommGene is 0 by default. It is set to 3 only for attribute 0x80 when the
                // function identify response reports traffic reduction support.
                if (!String.IsNullOrEmpty(file.ModelDataFileRecord.FunctionIdentifyMonitorRes))
                {
                    MnetCommandsAnalyzer.FunctionIdentifyMonResModel modelData;
                    MnetCommandsAnalyzer.FunctionIdentifyMonRes(file.ModelDataFileRecord.FunctionIdentifyMonitorRes, out modelData);
                    if (unitInfo.UnitAttrCode == 0x80
                        && modelData.IsTrafficReductionCommandSupport)
                    {//対象リモコンの時は、通信緩和対応
                        unitInfo.MonCommGene = 3F;
                    }
                }

                unitInfo.IncidentStatus = null;

                //保守送信ツールのPAC-SF16MK-ｓｌｉｍ対応
                if (unitInfo.UnitAttrCode == 0x0080
                    && unitInfo.UnitKisyuCode == 0x000C)
                {
                    int pcb;
                    bool isSlim = UnitAttribute.IsPacSf16MkSlim_By2184KisyuCode(
                        unitInfo.UnitKisyuCode,
                        unitInfo.UnitTypeCode,
                        out pcb);
                    if (isSlim)
                    {
                        unitInfo.UnitTypeCode = (short)pcb;
                        unitInfo.InternalBit |= (int)UnitAttribute.InternalBitKind.ON_2184_KISYU_CODE_IS_PCB;
                    }
                    unitInfo.UnitKisyuCode = unitInfo.UnitTypeCode;
                    unitInfo.UnitTypeCode = 999;
                }

                // Progress after each unit is (cnt + 1) / count * 5 + 95, truncated. With 2 units
                // it reports 97, then 100.
                entityList.Add(unitInfo);

                //プログレスバー(95%～100%)を設定
                this.UpdateProgress((int)((cnt + 1.0) / rmiFileList.Count * 5.0 + 95.0));
            }

            // The same rule applies as for the monitor info write: only a negative result counts
            // as failure.
            int ret = this.MtNetPackage.DBManager.UnitInfo.Set(entityList);
            if (ret <= -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 送信情報にパラメータを差し込む
        /// </summary>
        /// <param name="resvCommand">送信情報</param>
        /// <param name="dataList">RMIデータファイルリスト</param>
        /// <param name="recvFileRecordList">ユニット受信テーブルリスト</param>
        /// <returns>差し込んだHD-CMOP</returns>
        private string CreateSendData(string resvCommand, List<RMIDataFileItem> dataList, List<UnitRecvFile.Record> recvFileRecordList)
        {
            // Reverses the conversion used when send frames are built from receive frames: the
            // request code plus 0x80 is the response code that the receive table is keyed on. For
            // example, "0105..." gives 0x105 + 0x80 = 0x185, formatted "0185" and followed by the
            // rest from index 4.
            int command = int.Parse(resvCommand.Substring(0, 4), NumberStyles.AllowHexSpecifier) + 0x80;
            resvCommand = command.ToString("X4") + resvCommand.Substring(4, resvCommand.Length - 4);

            //送信命令のデータ部を初期化する
            byte[] cmonData = new byte[14];
            for (int i = 0; i < cmonData.Length; i++)
            {
                // All 14 data bytes start as MonitorData.INIT_DATA parsed as hex, so any position
                // that no receive entry writes keeps that value.
                cmonData[i] = byte.Parse(MonitorData.INIT_DATA, NumberStyles.AllowHexSpecifier);
            }

            //送信命令に該当するリストをfind
            var foundList = recvFileRecordList.FindAll(p => p.ReceiveFrame == resvCommand);
            // If no receive entry matches the converted code, the result is an empty string and
            // the caller adds no row for this frame.
            if (foundList.Count == 0)
            {
                return string.Empty;
            }

            foreach (var recvRecord in foundList)
            {
                // Each receive entry names a data number, parsed as decimal, that must exist in
                // the operation data. One missing item drops the whole frame, even when other
                // entries matched. Entries are applied in receive table order, so a later entry
                // can overwrite bytes set by an earlier one.
                var foundValData = dataList.Find(p => p.DataNo == short.Parse(recvRecord.DataNo));

                if (foundValData == null)
                {//該当するデータが存在しない場合は戻り値を空文字とする
                    return string.Empty;
                }

                SetValue(ref cmonData, recvRecord, foundValData);
            }

            #region 送信命令，データ部表示成形
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < cmonData.Length; i++)
            {
                // Each byte is formatted with StringFormat.ByteHexDoubleDigits. At two digits per
                // byte, the data part is 28 characters.
                builder.Append(cmonData[i].ToString(StringFormat.ByteHexDoubleDigits));
            }

            string command4 = resvCommand.Substring(0, 4);
            switch (command4)
            {
                case Define.DEFINE_MON_COMMAND_NO:
                    {
                        // For the monitor command with a code shorter than eight characters, the
                        // result keeps the first two characters, puts "FF" where characters 2 and
                        // 3 were, keeps characters 4 and 5, and then adds the data from its fifth
                        // character on. For a six-character code that is 6 + 24 = 30 characters.
                        if (8 > resvCommand.Length)
                        {
                            var opWithAddr = resvCommand.Substring(0, 2) + "FF" + resvCommand.Substring(4, 2);
                            return opWithAddr + builder.ToString().Substring(4, builder.ToString().Length - 4);

                        }
                        // Longer monitor codes, the second listed command and every other code all
                        // use the joining rule in AddrAndRetCode80.
                        return AddrAndRetCode80(builder.ToString(), resvCommand);
                    }

                case Define.DEFINE_KOSINENZ_COMMAND_NO:
                    return AddrAndRetCode80(builder.ToString(), resvCommand);

                default:
                    break;
            }

            return AddrAndRetCode80(builder.ToString(), resvCommand);
            #endregion
        }

        /// <summary>
        /// RMIデータファイルのデータを送信情報に設定する
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ ref byte[14]</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valData">RMIデータファイルデータ</param>
        private void SetValue(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valData)
        {
            // An item with size zero leaves the buffer unchanged.
            if (valData.DataSize == 0)
            {
                return;
            }
            // ConvPattern picks where the item's bytes go. The four listed patterns place Data[0]
            // at OPPosition - 1 and Data[1] a fixed distance after it. Any other value copies
            // bytes side by side.
            switch (valData.ConvPattern)
            {
                case 69:                                                                    // 変換Ｅ
                    SendRecvFileSetE(ref cmonData, unitRecvRecord, valData);
                    break;
                case 73:                                                                    // 変換Ｉ
                    SendRecvFileSetI(ref cmonData, unitRecvRecord, valData);
                    break;
                case 74:                                                                    // 変換Ｊ
                    SendRecvFileSetJ(ref cmonData, unitRecvRecord, valData);
                    break;
                case 78:                                                                    // 変換Ｎ
                    SendRecvFileSetN(ref cmonData, unitRecvRecord, valData);
                    break;
                default:                                                                    // 変換なし
                    SendRecvFileSetDefault(ref cmonData, unitRecvRecord, valData);
                    break;
            }
        }



        /// <summary>
        /// 送信命令，データ部データ修正（変換Ｅ）
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ　ref byte[14]</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valuedata">RMIデータファイルデータ</param>
        private void SendRecvFileSetE(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valuedata)
        {    // 変換Ｅ
            // OPPosition is 1-based: with OPPosition 2, Data[0] goes to index 1 and Data[1] to
            // index 6. Data needs at least two bytes, and the second index, OPPosition + 4, must
            // stay below 14.
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1] = valuedata.Data[0];         // データ
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1 + 5] = valuedata.Data[1];     // データ
        }


        /// <summary>
        /// 送信命令，データ部データ修正（変換Ｉ）
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ　ref byte[14]</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valuedata">RMIデータファイルデータ</param>
        private void SendRecvFileSetI(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valuedata)
        {    // 変換Ｉ
            // This uses the same scheme with a gap of 4: OPPosition 2 writes indexes 1 and 5.
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1] = valuedata.Data[0];         // データ
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1 + 4] = valuedata.Data[1];     // データ
        }


        /// <summary>
        /// 送信命令，データ部データ修正（変換Ｊ）
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ　ref byte[14]</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valuedata">RMIデータファイルデータ</param>
        private void SendRecvFileSetJ(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valuedata)
        {    // 変換Ｊ
            // This uses a gap of 3: OPPosition 2 writes indexes 1 and 4.
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1] = valuedata.Data[0];
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1 + 3] = valuedata.Data[1];
        }


        /// <summary>
        /// 送信命令，データ部データ修正（変換N）
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ　ref byte[14]</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valuedata">RMIデータファイルデータ</param>
        private void SendRecvFileSetN(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valuedata)
        {    // 変換Ｎ
            // The placement is the same as pattern J, with a gap of 3.
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1] = valuedata.Data[0];
            cmonData[int.Parse(unitRecvRecord.OPPosition) - 1 + 3] = valuedata.Data[1];
        }


        /// <summary>
        /// 送信命令，データ部データ修正（変換なし）
        /// </summary>
        /// <param name="cmonData">送信情報格納バッファ</param>
        /// <param name="unitRecvRecord">ユニット受信テーブルレコード</param>
        /// <param name="valuedata">RMIデータファイルデータ</param>
        private static void SendRecvFileSetDefault(ref byte[] cmonData, UnitRecvFile.Record unitRecvRecord, RMIDataFileItem valuedata)
        {    // 変換なし
            // ByteCount is hex. Exactly 0x80 means one byte; otherwise only the low four bits
            // count, so "82" gives 2 and "8F" gives 15.
            int iByte = int.Parse(unitRecvRecord.ByteCount, NumberStyles.AllowHexSpecifier);
            if (iByte == 0x80)
            {
                iByte = 1;
            }
            else
            {
                iByte = iByte & 0x0F;
            }
            int setlen = iByte;
            // The count is capped at the item's data length: ByteCount "84" with 2 data bytes
            // copies 2 bytes.
            if (iByte > valuedata.Data.Length)
            {
                setlen = valuedata.Data.Length;
            }

            for (int cCount = 0; cCount < setlen; cCount++)
            {
                byte data = valuedata.Data[cCount];
                // Bytes are written side by side from OPPosition - 1: with OPPosition 3 and 2
                // bytes, indexes 2 and 3 are written.
                cmonData[int.Parse(unitRecvRecord.OPPosition) - 1 + cCount] = data;
            }
        }


        /// <summary>
        /// 送信命令にデータ部をつける
        /// </summary>
        private string AddrAndRetCode80(string setValue, string resvCommand)
        {
            // A code shorter than six characters gets the whole data part appended.
            if (6 > resvCommand.Length)
            {
                return resvCommand + setValue.ToString();
            }
            // Otherwise the data loses its first Length - 4 characters, so the total length stays
            // the same. With a 28-character data part, a six-character code drops 2 characters and
            // an eight-character code drops 4; both give 32 characters.
            int pos = resvCommand.Length - 4;
            return (resvCommand + setValue.ToString().Substring(pos, setValue.ToString().Length - pos));
        }

        /// <summary>
        /// プログレスバー制御
        /// </summary>
        /// <param name="value">設定値</param>
        private void UpdateProgress(int value, object obj = null)
        {
            // Only the value is passed on; the obj argument is not forwarded to handlers.
            if (this.ProgressUpdate != null)
            {
                this.ProgressUpdate(value);
            }
        }

        /// <summary>
        /// モニター開始日時のセット
        /// </summary>
        /// <param name="blockList">オペレーションデータファイルブロック一覧取得</param>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <param name="monitorTimes">開始時間、終了時間</param>
        /// <returns>true:成功 fasle:取得できない</returns>
        private bool GetMonitorTimes(List<FileBlock> blockList, MonitorInfoFile.Record monitorInfo, out DateTime[] monitorTimes)
        {
            monitorTimes = new DateTime[2];
            // One reader is shared by every block read below. The same block can be parsed twice,
            // once in each scan.
            this.OperationDataFile = new OperationDataFile();

            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;

            for (int cnt = 0; cnt < blockList.Count; cnt++)
            {
                // The forward scan stops at the first block with monitored data and takes its
                // earliest time, because each list comes back sorted.
                List<OperationDataInfo> operationDataInfoList = this.GetOperationDataInfoList(blockList[cnt], monitorInfo);

                if (operationDataInfoList.Count != 0)
                {
                    startTime = operationDataInfoList[0].DateTime;
                    break;
                }
            }

            // The backward scan takes the latest time of the last such block. Both scans depend on
            // block order rather than comparing times across all blocks.
            for (int cnt = blockList.Count - 1; 0 <= cnt; cnt--)
            {
                List<OperationDataInfo> operationDataInfoList = this.GetOperationDataInfoList(blockList[cnt], monitorInfo);

                if (operationDataInfoList.Count != 0)
                {
                    endTime = operationDataInfoList[operationDataInfoList.Count - 1].DateTime;
                    break;
                }
            }

            // A time still at DateTime.MinValue means that no monitored data was found in that
            // direction.
            if (startTime == DateTime.MinValue
            || endTime == DateTime.MinValue)
            {
                return false;
            }

            monitorTimes[0] = startTime;
            monitorTimes[1] = endTime;

            return true;
        }

        /// <summary>
        /// オペレーションデータからモニター対象アドレスのデータのみを取得する
        /// </summary>
        /// <param name="info">ファイル情報</param>
        /// <param name="monitorInfo">モニター情報ファイルレコード</param>
        /// <returns>オペレーションデータ情報</returns>
        private List<OperationDataInfo> GetOperationDataInfoList(FileBlock info, MonitorInfoFile.Record monitorInfo)
        {
            List<OperationDataInfo> operationDataInfoList = new List<OperationDataInfo>();

            // Unlike GetFileSection, this pattern is case-sensitive and needs the name to start
            // with "Data.". The address is the text up to the next dot: "Data.17.2208011347.dat"
            // gives "17" once the extension is removed.
            Regex regex = new Regex(@"^Data\.(?<address>[^\.]+)");

            // オペレーションデータファイル内の、アドレスで対象となるファイルのみ取得する
            foreach (string fileName in info.FileNameList)
            {
                Match match = regex.Match(Path.GetFileNameWithoutExtension(fileName));
                if (!match.Success)
                {
                    continue;
                }

                // Files for addresses that the monitor record does not list are skipped before
                // parsing.
                if (monitorInfo.DataRecordList.Find(p => p.UnitAddress == match.Groups["address"].Value) == null)
                {
                    continue;
                }

                // アドレス/セクション/拡張子を分離する
                FileSection fileSection = this.GetFileSection(fileName);

                // オペレーションデータを解析
                this.OperationDataFile.LoadFile(fileName, fileSection, ref operationDataInfoList, monitorInfo.RequestDate);
            }

            // The list is sorted by time so callers can read the earliest entry at index 0 and the
            // latest at the end.
            operationDataInfoList.Sort(OperationDataInfo.SortDateTime);

            return operationDataInfoList;
        }

        /// <summary>
        /// リクエストIDの生成
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="monitorTimes"></param>
        private string CreateRequestID(string requestID, DateTime[] monitorTimes)
        {
            // Only monitor rows of the rm monitor type take part in choosing the ID.
            var monitorInfoList = this.MtNetPackage.DBManager.MonitorInfo.GetAll(((int)MonitorInfoModel.RMIMonitorSetMonitorType.rm).ToString());

            //電文の通信時間を使って、IDの再作成の必要性の判断
            var foundList = monitorInfoList
                .FindAll(p => p.RequestID.IndexOf(requestID) == 0
                    && p.StartDateTime == monitorTimes[0]
                    && p.CurTxDateTime == monitorTimes[1])
                ;

            // A stored row counts as the same data imported before when its ID starts with this ID
            // and its start and current transmit times equal the computed times. The prefix test
            // also matches suffixed IDs, such as "R_2" for "R". That stored ID is returned, and
            // LoadFile then replaces its rows.
            if (foundList.Count > 0)
            {//ある場合は取込済のデータとみなしてそのリクエストIDを返却する
                return foundList[0].RequestID;
            }

            foundList = monitorInfoList
                .FindAll(p => p.RequestID == requestID)
                ;
            // Only an exact match forces a suffix; stored IDs that merely start with this one do
            // not.
            if (foundList.Count == 0)
            {//DB内に同じリクエストIDが存在しなければ再作成の必要なし
                return requestID;
            }

            //抽出したリクエストIDから枝番号を取得
            List<int> alreadyUseIds = new List<int>();
            foreach (var info in monitorInfoList)
            {
                // Only IDs of the form X_Y count, where X matches Const.SendToolReqRegex and
                // equals this ID, and only a decimal Y is recorded. With "R_1" and "R_3" stored,
                // the used numbers are 1 and 3.
                var match = new Regex(string.Format(@"^({0})[_](.+)$", Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common.Const.SendToolReqRegex)).Match(info.RequestID);
                if (!match.Success
                    || match.Groups[1].Value != requestID)
                {
                    continue;
                }

                int number = 0;
                if (int.TryParse(match.Groups[2].Value, out number))
                {
                    alreadyUseIds.Add(number);
                }
            }

            //1～99999の数字のリストを取得
            List<int> allEdaRange = new List<int>();
            for (int cnt = 1; cnt <= 99999; cnt++)
            {
                allEdaRange.Add(cnt);
            }

            //1～99999のリストから重複する枝番号を削除したリストを取得
            allEdaRange.RemoveAll(p => alreadyUseIds.Contains(p));

            // When every number from 1 to 99999 is in use, the result is empty, and LoadFile
            // reports that through isIdError. Otherwise the smallest free number is appended: with
            // 1 and 3 taken, the ID becomes "R_2".
            if (allEdaRange.Count == 0)
            {
                return "";
            }
            else
            {
                return string.Format("{0}_{1}", requestID, allEdaRange[0]);
            }
        }
        #endregion
    }
}
