/*
 * Converts the monitoring send and receive records stored for one request ID into open DB rows,
 * reporting progress through the ProgressChanged event. A caller first uses SelectUnitModels to
 * split the request's units into those whose table files can be found and those whose files are
 * missing. ReadTableFiles then loads, for a chosen address list, the per-unit command lists,
 * display tables and DDP tables into fields. InsertDataToDB reads those fields to write the base
 * data, then reads the raw records chunk by chunk and writes each kept record per address. These
 * fields and the IsCancel flag are state shared by every step, so ReadTableFiles must succeed with
 * the same address list before InsertDataToDB runs. SetCancel passes cancellation to both database
 * managers as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlTypes;
using Microsoft.VisualBasic;
using static Selvaro.Framework.MaintenanceTool.Database.DatabaseManager;
using System.Windows;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// オープンDB作成処理を行います。
    /// </summary>
    public class OpenDBConvert
    {
        /// <summary>
        /// オープンDB作成状況通知イベントのデリゲート
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">オープンDBユーザーステート情報</param>
        public delegate void OnOpenDBConvertProgressChanged(object sender, MakeOpenDBUserState e);

        #region プロパティ定義
        /// <summary>
        /// オープンDB作成状況通知イベント
        /// </summary>
        public event OnOpenDBConvertProgressChanged ProgressChanged;

        /// <summary>
        /// オープンDB作成処理画面のログエリアに出力するログ
        /// </summary>
        private ILogOutput ProcessLog { get; set; }
        /// <summary>
        /// メイン処理クラスのインスタンス
        /// </summary>
        private MainteToolNetLibrary MtNetPack { get; set; }
        /// <summary>
        /// DBアクセス用のクラスを提供します
        /// </summary>
        private DatabaseManager DBManager { get; set; }
        /// <summary>
        /// OPENDB作成用データベース操作用ビジネスロジック管理クラス
        /// </summary>
        private OpenDatabaseManager OpenDBManager { get; set; }
        /// <summary>
        /// G3/G50情報
        /// </summary>
        private int Edition { get; set; }
        /// <summary>
        /// 集中管理要求ID
        /// </summary>
        private string RequestID { get; set; }
        /// <summary>
        /// モニタ情報
        /// </summary>
        private MonitorInfoModel MonitorInfo { get; set; }
        /// <summary>
        /// 各アドレスの監視リスト
        /// Index0：監視リストのインデックス、Index1：何番目のアドレスに対して送信するかのインデックス
        /// </summary>
        private string[][] RxCommandList { get; set; }
        /// <summary>
        /// 各アドレスの表示テーブルのリスト
        /// Index0：各アドレスのインデックス、Index1：監視テーブルの情報配列のインデックス
        /// </summary>
        private MonitorDispTbl[][] DispTableList { get; set; }
        /// <summary>
        /// 各アドレスのDDPテーブルのリスト
        /// Index1：各アドレスのインデックス、Value：キー値に対するコマンド名
        /// </summary>
        private SortedList<int, string>[] DdpTableList { get; set; }
        /// <summary>
        /// 監視表示パターン変換テーブル
        /// </summary>
        private string[][] MonConvList { get; set; }
        /// <summary>
        /// キャンセル判定フラグ
        /// </summary>
        private bool IsCancel { get; set; }
        #endregion

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">メイン処理クラスのインスタンス</param>
        /// <param name="edition">G3/G50情報</param>
        /// <param name="requestID">集中管理要求ID</param>
        public OpenDBConvert(MainteToolNetLibrary mtNetPack, int edition, string requestID)
        {
            // Drops any handlers, so a new instance raises no progress events until a caller
            // subscribes.
            ProgressChanged = null;

            // Both database managers come from the shared main instance, so cancel flags set on
            // them here and in SetCancel are seen by anything else holding that instance.
            this.MtNetPack = mtNetPack;
            this.DBManager = mtNetPack.DBManager;
            this.OpenDBManager = mtNetPack.OpenDBManager;
            this.Edition = edition;
            // The request ID fixes the monitoring run that every later read and write in this
            // class targets.
            this.RequestID = requestID;

            //変数を初期化する
            this.MonitorInfo = this.DBManager.MonitorInfo.Get(this.RequestID);

            // Clears any cancel left on the shared managers from an earlier run, so this run starts
            // uncancelled.
            this.OpenDBManager.OperationMonitorData.SetCancel(false);
            // The send and receive data manager keeps its own flag, so it must also be cleared or
            // its reads could stop at once.
            this.DBManager.TxRxData.SetCancel(false);

            // Process log entries appear in the log area of the open DB creation screen.
            ProcessLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        /// <summary>
        /// キャンセル操作
        /// </summary>
        /// <param name="isCancel">キャンセル判定フラグ</param>
        public void SetCancel(bool isCancel)
        {
            // The local flag is checked by the read and convert loops in this class between
            // database calls.
            this.IsCancel = isCancel;
            // The flag is also passed to the open DB manager, so work that runs inside its insert
            // calls sees the same cancel state.
            this.OpenDBManager.OperationMonitorData.SetCancel(isCancel);
            // The send and receive data manager gets the flag too, so the raw record reads share
            // the cancel state of this class.
            this.DBManager.TxRxData.SetCancel(isCancel);
        }
        #endregion

        #region public メソッド
        /// <summary>
        /// オープンDB作成対象機器の取得処理
        /// </summary>
        /// <param name="requestID">集中管理要求ID</param>
        /// <param name="validUnits">オープンDBの作成対象地の一覧（リソースファイル読込成功分）</param>
        /// <param name="invalidUnits">オープンDBの作成対象地の一覧（リソースファイル読込失敗分）</param>
        public void SelectUnitModels(string requestID, out DBConvertUnitModel[] validUnits, out DBConvertUnitModel[] invalidUnits)
        {
            // Units whose table files are found go into valid; units with missing files go into
            // invalid with the missing file name set.
            List<DBConvertUnitModel> valid = new List<DBConvertUnitModel>();
            List<DBConvertUnitModel> invalid = new List<DBConvertUnitModel>();

            // Every unit recorded for the request is loaded from the database and checked in turn.
            List<UnitInfoModel> unitInfoModels = DBManager.UnitInfo.Get(requestID);
            // All unit attributes are reset to unknown first, so an address with no row for this
            // request keeps no attributes from an earlier request.
            MtNetPack.UnitInfoManager.CreateAllUnitAttributeAsUnknown();
            foreach (UnitInfoModel unitInfo in unitInfoModels)
            {
                // The unit is rebuilt from the stored address and codes before FromDB fills in the
                // rest of its attributes, so the checks below see this request's data.
                MtNetPack.UnitInfoManager.CreateUnit((int)unitInfo.UnitAdrs, (int)unitInfo.UnitAttrCode, (int)unitInfo.UnitKisyuCode, (int)unitInfo.LocationCode);
                MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)unitInfo.UnitAdrs].FromDB(unitInfo);

                // A library instance is built per unit, and its JudgeTrendDispEnabled result picks
                // which table check applies.
                OperationMonitorLibrary lib = new OperationMonitorLibrary(this.MtNetPack, this.Edition, requestID);

                DBConvertUnitModel data = new DBConvertUnitModel();
                data.Address = unitInfo.UnitAdrs;
                // The attribute name is read after the unit has been rebuilt above, so it matches
                // the stored attribute code.
                data.AttributeName = this.MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)unitInfo.UnitAdrs].AttributeName;

                //既定のテーブルが読み込めるか
                if (lib.JudgeTrendDispEnabled(this.MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)unitInfo.UnitAdrs]))
                {
                    //読み込めていた場合
                    CheckNormalTables(unitInfo, data, ref valid, ref invalid);
                }
                else
                {
                    //読み込めていなかった場合
                    CheckMcTables(unitInfo, data, ref valid, ref invalid);
                }
            }
            // Both arrays are always assigned; if the request has no units, both are empty.
            validUnits = valid.ToArray();
            invalidUnits = invalid.ToArray();
        }

        /// <summary>
        /// オープンDBデータ作成対象機器のテーブルを読み込む
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        public bool ReadTableFiles(int[] addressList)
        {
            // Returns false only when a cancel was seen while reading; a failed table read throws.
            return ReadTableInfo(addressList);
        }

        /// <summary>
        /// オープンDBのデータをデータベースに格納する（オープンDBの作成処理を実行）
        /// </summary>
        /// <param name="requestID">集中管理要求ID</param>
        /// <param name="monitorDataName">オープンDB格納データ名</param>
        /// <param name="addressList">アドレスリスト</param>
        /// <param name="startTime">集計開始日時</param>
        /// <param name="endTime">集計終了日時</param>
        /// <param name="plotInterval">プロット周期</param>
        /// <param name="fileCount">作成対象ファイル数</param>
        /// <param name="fileNo">作成済ファイル数</param>
        /// <param name="setDataCount">処理件数</param>
        public bool InsertDataToDB(string requestID, string monitorDataName, int[] addressList, DateTime startTime, DateTime endTime, int plotInterval, int fileCount, int fileNo, out int setDataCount)
        {
            // setDataCount stays 0 unless the monitor data step reaches its end and sets it.
            setDataCount = 0;

            // Forwards progress from the open DB manager's inserts to ProgressChanged with its
            // value and file name.
            this.OpenDBManager.OperationMonitorData.ProgressUpdate += this.OperationMonitorDataInsert_ProgressUpdate;

            ProcessLog.OutputLog(String.Format(MessageString.ST00022, requestID));
            // Starting progress report at 0, carrying the data name and the file counters used by
            // the caller's display.
            fireProgressChanged(new MakeOpenDBUserState() { Value = 0, MonitorDataName = monitorDataName,
                            OutputFileName = MessageString.ST00013, FileCount = fileCount, FileNo = fileNo });

            // 監視データを格納する
            try
            {
                // Base data is written first and reports progress values 1 to 5; it also resets
                // DspTblNo in the display tables that the record conversion reads after it.
                InsertBaseData(addressList);

                // A false result means cancel, no stored records (a maximum record number of 0 or
                // less) or a failed insert; it is logged and ends the call without the 100 report.
                if (! InsertMonitorDataList(addressList, startTime, endTime, plotInterval, out setDataCount))
                {
                    ProcessLog.OutputLog(String.Format(MessageString.ST00024, requestID));
                    return false;
                }
            }
            catch (Exception except)
            {
                // The stack trace is logged and the exception is rethrown, so the caller still
                // sees the failure.
                ProcessLog.OutputLog(String.Format(MessageString.ST00025, requestID, except.StackTrace));
                throw;
            }

            // The final report of 100 is sent only when both steps finished.
            fireProgressChanged(new MakeOpenDBUserState() { Value = 100, MonitorDataName = monitorDataName, FileCount = fileCount, FileNo = fileNo });

            ProcessLog.OutputLog(String.Format(MessageString.ST00026, requestID));
            return true;
        }
        #endregion

        #region 機器情報取得用のメソッド
        /// <summary>
        /// 機種情報毎の機器情報の作成
        /// </summary>
        /// <param name="unitInfo">カセットユニット情報</param>
        /// <param name="data">機器情報</param>
        /// <param name="valid">オープンDBに追加する機器のリスト</param>
        /// <param name="invalid">オープンDBに追加できない機器のリスト</param>
        private void CheckNormalTables(UnitInfoModel unitInfo, DBConvertUnitModel data, ref List<DBConvertUnitModel> valid, ref List<DBConvertUnitModel> invalid)
        {
            // A unit that can use lump monitoring is valid without any file check.
            if (!this.MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)unitInfo.UnitAdrs].CanUseLumpMonitor)
            {
                // Filled by IsExistMonFiles with the name it reports when a file is missing.
                string fileName = string.Empty;

                // モニタービューアのテーブルファイルをチェック
                if (!this.MtNetPack.MonDataFileDev.IsExistMonFiles(this.MtNetPack.UnitInfoManager.UnitAttributeInfo[(int)unitInfo.UnitAdrs], out fileName))
                {
                    // The file name is kept so the caller can show which file is missing for this
                    // unit.
                    data.FileName = fileName;
                    invalid.Add(data);
                }
                else
                {
                    valid.Add(data);
                }
            }
            else
            {
                valid.Add(data);
            }
        }

        /// <summary>
        /// マルチコネクタ機種のカセットユニットの情報
        /// </summary>
        /// <param name="unitInfo">カセットユニット</param>
        /// <param name="data">機器情報</param>
        /// <param name="valid">オープンDBに追加する機器のリスト</param>
        /// <param name="invalid">オープンDBに追加できない機器のリスト</param>
        private void CheckMcTables(UnitInfoModel unitInfo, DBConvertUnitModel data, ref List<DBConvertUnitModel> valid, ref List<DBConvertUnitModel> invalid)
        {
            // Only the master file name is checked here, first in the Develop table directory and
            // then in Default.
            OperationMonitorLibrary.FileName fileName = this.MtNetPack.MonDataFileDev.GetMonFileName(this.MtNetPack.UnitAttributeInfo[(int)unitInfo.UnitAdrs]);
            // A master DDP file in either directory is enough for the unit to count as valid.
            if ((this.MtNetPack.MonDataFileDev.IsExistDDPFile(fileName.master, MonitorTableLoader.TableDirectory.Develop))
                || (this.MtNetPack.MonDataFileDev.IsExistDDPFile(fileName.master, MonitorTableLoader.TableDirectory.Default)))
            {
                valid.Add(data); //addがOKならテーブルありということ
            }
            else
            {
                // The missing master file name is formatted into the message stored on the unit
                // model.
                data.FileName = String.Format(MessageString.ST00012, fileName.master);
                invalid.Add(data);
            }
        }
        #endregion

        #region テーブルファイルの読み込み

        /// <summary>
        /// テーブルファイルの読み込み
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>読み込みが完了した場合はtrue、キャンセルされた場合はfalse</returns>
        private bool ReadTableInfo(int[] addressList)
        {
            // Every array below has one slot per address, in the same order as addressList, and
            // later steps match them by that index.
            int cntAddress = addressList.Length;
            string[][] moniTbl = new string[cntAddress][];
            // This local array hides the field of the same name until the arrays are copied to the
            // fields at the end.
            string[][] RxCommandList = new string[cntAddress][];
            MonitorDispTbl[][] DispTbl = new MonitorDispTbl[cntAddress][];
            SortedList<int, string>[] DdpList = new SortedList<int, string>[cntAddress];

            OperationMonitorLibrary dPack = new OperationMonitorLibrary(this.MtNetPack, this.Edition, RequestID);
            // The shared library instance is passed to the command generator, which builds the
            // per-unit command and display tables below.
            MonitorCommandGenerator ocGen = new MonitorCommandGenerator(this.MtNetPack, dPack, true);

            try
            {
                // Units are handled in addressList order, so slot cntUnit always belongs to
                // addressList[cntUnit].
                for (int cntUnit = 0; cntUnit < cntAddress; cntUnit++)
                {
                    // Returning here skips the field assignments at the end, so a cancelled read
                    // leaves the fields as they were before.
                    if (IsCancel)
                    {
                        return false;
                    }

                    // The lump monitor flag of the unit is passed to the generator with the unit's
                    // address and the full address list.
                    UnitAttribute unitAttr = this.MtNetPack.UnitInfoManager.UnitAttributeInfo[addressList[cntUnit]];
                    bool flgLump = unitAttr.CanUseLumpMonitor;
                    // The three out arguments fill this unit's slot in moniTbl, RxCommandList and
                    // DispTbl.
                    ocGen.yt(addressList[cntUnit], addressList, RequestID, flgLump, false, out moniTbl[cntUnit], out RxCommandList[cntUnit], out DispTbl[cntUnit]);

                    //「監視リスト」「テーブル定義」の場合
                    if (!dPack.JudgeTrendDispEnabled(unitAttr))
                    {
                        // Units that need DDP tables get the master file name resolved for their
                        // attribute info.
                        OperationMonitorLibrary.FileName mfileName = this.MtNetPack.MonDataFileDev.GetMonFileName(this.MtNetPack.UnitAttributeInfo[addressList[cntUnit]]);
                        // The Develop directory is tried before Default, so a Develop copy is used
                        // when both exist.
                        if (this.MtNetPack.MonDataFileDev.IsExistDDPFile(mfileName.master, MonitorTableLoader.TableDirectory.Develop))
                        {
                            DdpList[cntUnit] = this.MtNetPack.MonDataFileDev.LoadDDPTable(mfileName.master, MonitorTableLoader.TableDirectory.Develop);
                        }
                        else if (this.MtNetPack.MonDataFileDev.IsExistDDPFile(mfileName.master, MonitorTableLoader.TableDirectory.Default))
                        {
                            // If the file is in neither directory, the slot stays null and the
                            // unit is later treated like a monitor list unit.
                            DdpList[cntUnit] = this.MtNetPack.MonDataFileDev.LoadDDPTable(mfileName.master, MonitorTableLoader.TableDirectory.Default);
                        }
                    }
                    else
                    {
                        // A null slot tells MakeOperationMonitorDataNameInfoModel to take item
                        // names from the display table rows.
                        DdpList[cntUnit] = null;
                    }
                }
            }
            catch (Exception)
            {
                //テーブル読み込みに失敗した場合は、上位へ例外をスローして処理打ち切りを行う。
                throw;
            }

            // The fields are set only after every unit loaded, so a failure or cancel part way
            // through never leaves half-built arrays.
            this.RxCommandList = (string[][])RxCommandList.Clone();
            this.DispTableList = (MonitorDispTbl[][])DispTbl.Clone();
            this.DdpTableList = (SortedList<int, string>[])DdpList.Clone();
            // Array.Clone copies only the outer array, so the inner rows of the conversion table
            // are still shared with MonDataFileDev.
            this.MonConvList = (string[][])this.MtNetPack.MonDataFileDev.MonConvTbl.Clone();
            return true;
        }
        #endregion

        #region 基本データ格納処理
        /// <summary>
        /// オープンDBの対象データを用意する
        /// </summary>
        /// <param name="addressList">監視対象装置リスト</param>
        private void InsertBaseData(int[] addressList)
        {
            //モニタ情報を取得・更新する
            this.MonitorInfo = this.DBManager.MonitorInfo.Get(RequestID);
            
            //処理進捗状況の報告
            fireProgressChanged(new MakeOpenDBUserState { Value = 1 });

            //オープンDB用処理結果情報モデルの作成
            OperationMonitorDataInfoModel opeMonitorDataInfo = MakeOperationMonitorDataInfoModel(addressList);

            //処理進捗状況の報告
            fireProgressChanged(new MakeOpenDBUserState{ Value = 2 });

            //オープンDB用監視結果ユニット情報モデルの作成
            List<OperationMonitorUnitInfoModel> opeMonitorUnitInfoList = MakeOperationMonitorUnitInfoModelList(addressList);

            //処理進捗状況の報告
            fireProgressChanged(new MakeOpenDBUserState{ Value = 3 });

            //オープンDB用サマリーデータ情報モデルリストの作成
            List<OperationMonitorDataNameInfoModel> opeMonitorDataNameInfoList = MakeOperationMonitorDataNameInfoModel(addressList);

            //処理進捗状況の報告
            fireProgressChanged(new MakeOpenDBUserState { Value = 4 });

            //オープンDB用監視表示パターンモデルリストの作成
            List<OperationMonitorDispPatternInfoModel> opeMonitorDispPatternInfoList = MakeOperationMonitorDispPatternInfoModelList(addressList, opeMonitorDataNameInfoList);

            //処理進捗状況の報告
            fireProgressChanged(new MakeOpenDBUserState { Value = 5 });

            //オープンDB用ユニット属性情報モデルリストの作成
            List<UnitAttributeInfoModel> unitAttributeInfoList = MakeUnitAttributeInfoModelList(addressList);

            //オープンDBの更新処理
            this.OpenDBManager.OperationMonitorData.SetOpenDBBaseData(opeMonitorDataInfo, opeMonitorUnitInfoList, opeMonitorDataNameInfoList, opeMonitorDispPatternInfoList, unitAttributeInfoList);
        }

        /// <summary>
        /// オープンDB用処理結果情報モデルの作成
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>オープンDB用処理結果情報モデル</returns>
        private OperationMonitorDataInfoModel MakeOperationMonitorDataInfoModel(int[] addressList)
        {
            // Header model written with the base data: the end time is open (DateTime.MaxValue),
            // and the block count is the current record number of the monitor info.
            OperationMonitorDataInfoModel dataInfoModel = new OperationMonitorDataInfoModel()
            {
                StartDateTime = this.MonitorInfo.StartDateTime,
                EndDateTime = DateTime.MaxValue,
                UnitCount = addressList.Length,
                BlockCount = (int)this.MonitorInfo.CurMoniRecordNo,
                CycleInterval = this.MonitorInfo.SendInterval,
                RequestID = this.RequestID,
                MonitorName = this.MonitorInfo.MonitorName,
                G50MailFrom = this.MonitorInfo.G50_MailFrom,
                Comment = this.MonitorInfo.Comment,
                AreaName = this.MonitorInfo.AreaName,
                CustomerName = this.MonitorInfo.CustomerName,
                SystemName = this.MonitorInfo.AcSystemName
            };

            // Unlike the overload used per chunk, this header carries the monitor info's own send
            // interval and record number.
            return dataInfoModel;
        }

        /// <summary>
        /// オープンDB用監視結果ユニット情報モデルリストの作成
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>オープンDB用監視結果ユニット情報モデルリスト</returns>
        private List<OperationMonitorUnitInfoModel> MakeOperationMonitorUnitInfoModelList(int[] addressList)
        {
            //戻り値用リスト
            List<OperationMonitorUnitInfoModel> infoModelList = new List<OperationMonitorUnitInfoModel>();
            // One unit model per address, in addressList order.
            foreach (int address in addressList)
            {
                //ユニット属性情報
                UnitAttribute unitAttr = this.MtNetPack.UnitAttributeInfo[address];
                
                //オープンDBに渡す情報クラス
                OperationMonitorUnitInfoModel infoModel = new OperationMonitorUnitInfoModel();
                // The casts to Byte and Int16 keep only the low bits of larger values, for example
                // an address of 300 would become 44.
                infoModel.Address = (Byte)address;
                infoModel.AttributeCode = (Int16)unitAttr.AttributeCode;
                infoModel.KisyuCode = (Int16)unitAttr.KisyuCode;
                infoModel.PlaceCode = (Int16)unitAttr.FactoryPlaceCode;
                infoModel.MSpec = (Int16)unitAttr.MSpec;
                infoModel.TypeCode = (Int16)unitAttr.TypeCode;
                // The frame count is always written as 0.
                infoModel.FrameCount = (Int16)0; //0固定
                infoModel.Version = unitAttr.SoftwareVersion;
                infoModel.SubVersion = unitAttr.SubSoftwareVersion;
                infoModel.SubNumber = unitAttr.SubNo;
                infoModel.TypeName = unitAttr.UnitTypeName;
                // The connection info is stored as text, one "(address,attribute code)" pair per
                // connected unit.
                infoModel.ConnectInfo = MakeConnectInfoFromString(unitAttr.ConnectInfo);

                // Group and branch numbers are set only for attributes that implement
                // IIndoorSeries; for other units they keep the model's defaults.
                if (unitAttr is IIndoorSeries)
                {
                    IIndoorSeries indoorSeries = (IIndoorSeries)unitAttr;
                    infoModel.GroupNo = (Int16)indoorSeries.GroupNo;
                    infoModel.BranchNo = (Int16)indoorSeries.BranchNo;
                }

                // Capacity is set only for attributes that implement IOperationStatus.
                if (unitAttr is IOperationStatus)
                {
                    IOperationStatus opeStatus = (IOperationStatus)unitAttr;
                    infoModel.Capacity = (Int16)opeStatus.Capacity;
                }

                //リストに格納
                infoModelList.Add(infoModel);
            }

            // The count and order of the list match addressList.
            return infoModelList;
        }

        /// <summary>
        /// オープンDB用ユニット属性情報モデルリストの作成
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>オープンDB用ユニット属性情報モデルリスト</returns>
        private List<UnitAttributeInfoModel> MakeUnitAttributeInfoModelList(int[] addressList)
        {
            //戻り値用リスト
            List<UnitAttributeInfoModel> infoModelList = new List<UnitAttributeInfoModel>();
            // One model per distinct attribute code: units that share a code produce a single
            // entry.
            foreach (int address in addressList)
            {
                //ユニット属性情報
                UnitAttribute unitAttr = this.MtNetPack.UnitAttributeInfo[address];
                // The code is cast once, and the Find below uses it so a later unit with the same
                // code is skipped.
                Int16 attributeCode = (Int16)unitAttr.AttributeCode;

                //既に対象の情報が格納されている場合にはスキップ
                if (infoModelList.Find(item => item.AttributeCode == attributeCode) != null) continue;

                //オープンDBに渡す情報クラス
                UnitAttributeInfoModel infoModel = new UnitAttributeInfoModel();
                infoModel.AttributeCode = attributeCode;
                // The name comes from the string attribute of the AttributeCodes enum value for
                // this code.
                string attributeName = EnumStringAttribute.GetString((AttributeCodes)attributeCode);
                // Names longer than 4 characters are cut to their first 4, so a 6-character name
                // keeps only its first 4; shorter names are stored as they are.
                if (attributeName.Length > 4)
                {
                    infoModel.AttributeName = attributeName.Substring(0, 4);
                }
                else
                {
                    infoModel.AttributeName = attributeName;
                }

                //リストに格納
                infoModelList.Add(infoModel);
            }

            // The list keeps the order in which each code was first seen in addressList.
            return infoModelList;
        }

        /// <summary>
        /// オープンDB用監視表示パターンリストの作成
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <param name="infoModelList">オープンDB用表示データ属性情報モデルリスト</param>
        /// <returns>オープンDB用監視表示パターンリスト</returns>
        private List<OperationMonitorDispPatternInfoModel> MakeOperationMonitorDispPatternInfoModelList(int[] addressList, List<OperationMonitorDataNameInfoModel> infoModelList)
        {
            // Only item names with a pattern number from 1 to 999 take part; items with pattern 0
            // get no pattern rows.
            List<OperationMonitorDataNameInfoModel> dispPatternList
                = infoModelList.FindAll(item => 1 <= item.DispIndex && item.DispIndex <= 999);

            //用意するリスト
            List<OperationMonitorDispPatternInfoModel> retModels = new List<OperationMonitorDispPatternInfoModel>();

            //重複を無くしていく
            for (int ii = 0; ii < dispPatternList.Count; ii++)
            {
                //表示パターン番号（テーブル番号に同じ）
                int dspTblNo = (int)dispPatternList[ii].DispIndex;

                //表示パターンファイルでのこの表示番号への記載判定
                if (dspTblNo > this.MonConvList.GetLength(0)) continue; //存在しなかった場合

                ////array0-4の項目より以下の内容で登録する
                //DispPattern:1  PatternValue:0		PatternName:Code
                //DispPattern:1  PatternValue:1		PatternName:名称
                //DispPattern:1  PatternValue:2		PatternName:更正_種類
                //DispPattern:1  PatternValue:3		PatternName:更正_第1wayのコード
                //DispPattern:1  PatternValue:4		PatternName:更正_第nwayのコード

                string[] wrkData = this.MonConvList[dspTblNo - 1];
                // Pattern numbers are 1-based, so pattern n reads row n-1 of the conversion table;
                // numbers past the row count were skipped above, so with 40 rows pattern 40 reads
                // row 39 and pattern 41 is skipped.
                for (int jj = 0; jj < wrkData.Length; jj++)
                {
                    // Empty cells of the row give no pattern entry, so the stored values can have
                    // gaps.
                    if (wrkData[jj] == null) continue;

                    // Many items share a pattern number, so each pair of pattern and column index
                    // is added only once.
                    if (retModels.Find(monData => monData.DispPattern == (short)dspTblNo && monData.PatternValue == (short)jj) == null)
                    {
                        OperationMonitorDispPatternInfoModel retModel = new OperationMonitorDispPatternInfoModel();
                        retModel.DispPattern = (Int16)dspTblNo;
                        retModel.PatternName = wrkData[jj];
                        // The pattern value is the column index in the row, for example column 2
                        // of pattern 3 gives DispPattern 3 and PatternValue 2.
                        retModel.PatternValue = (Int16)jj;

                        retModels.Add(retModel);
                    }
                }
            }

            // Entries are ordered by first occurrence in the item list, not sorted by pattern.
            return retModels;
        }

        /// <summary>
        /// オープンDB用表示データ属性情報モデルリストの作成
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>オープンDB用表示データ属性情報モデルリスト</returns>
        private List<OperationMonitorDataNameInfoModel> MakeOperationMonitorDataNameInfoModel(int[] addressList)
        {
            //DB用情報クラスリスト
            List<OperationMonitorDataNameInfoModel> infoModelList = new List<OperationMonitorDataNameInfoModel>();

            // Relies on DispTableList and DdpTableList having been filled by ReadTableInfo for
            // this same addressList, because index ii is matched to addressList[ii].
            for (int ii = 0; ii < addressList.Length; ii++)
            {
                //データ項目Noには実際のデータ格納個数ではなく、表示テーブルの行数を元に格納する
                for (int jj = 0; jj < this.DispTableList[ii].Length; jj++)
                {
                    //表示テーブルデータ項目
                    MonitorDispTbl tbl = this.DispTableList[ii][jj];

                    //DDPテーブルかモニタリストかで判断
                    OperationMonitorDataNameInfoModel infoModel = null;

                    //DDPテーブルのインデックスでなければ、データ項目無しにする
                    if (DdpTableList[ii] != null)
                    {
                        //DDPの場合
                        if (DdpTableList[ii].ContainsKey(jj + 1))
                        {
                            // DDP keys are 1-based row numbers, so display row jj takes its name
                            // from key jj+1; rows with no key get no item name.
                            infoModel = new OperationMonitorDataNameInfoModel();
                            infoModel.ItemName = DdpTableList[ii][(jj + 1)];
                        }
                    }
                    else if (tbl.TextEnabled)
                    {
                        //モニタリストの場合
                        infoModel = new OperationMonitorDataNameInfoModel();
                        // Without a DDP table, only rows with TextEnabled set give an item name.
                        infoModel.ItemName = tbl.ItemName;
                    }

                    if (infoModel != null)
                    {
                        infoModel.Address = (Byte)(addressList[ii]);
                        // The display row index is stored, so each stored name points back to its
                        // row in the display table.
                        infoModel.DispPosIndex = (Int16)jj;

                        // The DB pattern number is derived from the row's data length, transfer
                        // pattern and table number; this runs before DspTblNo is reset below.
                        Int16 dbPattern = TrsDispDataMethod.GetDBDispPattern(tbl.DatLen, tbl.TrsPtn, tbl.DspTblNo);
                        infoModel.DispIndex = (Int16)dbPattern;

                        // Column names number all stored items in order across all addresses, 1,
                        // 2, 3 and so on, so two units with 3 items each get 1 to 6.
                        infoModel.ColName = infoModelList.Count + 1;

                        // Items are appended in address order, then row order within an address.
                        infoModelList.Add(infoModel);
                    }

                    //ファイル出力時に該当しないパターン番号が記載された場合にエラーになるため対策
                    if (tbl.DatLen != TrsDispDataMethod.DATLEN_128B_UNIT_NO
                        && tbl.DatLen != TrsDispDataMethod.DATLEN_144B_CIRCUIT_NO
                        && tbl.DatLen != TrsDispDataMethod.DATLEN_145B_CIRCUIT_NO)
                    {
                        //ユニット番号・回路番号以外はパターン0とする
                        tbl.DspTblNo = 0;

                        // The changed row is written back into DispTableList, so later record
                        // conversion reads a DspTblNo of 0 for every row except unit and circuit
                        // number rows.
                        this.DispTableList[ii][jj] = tbl;
                    }
                }
            }

            return infoModelList;
        }

        /// <summary>
        /// ConnectInfoをStringにして返却
        /// </summary>
        /// <param name="connInfo">接続情報</param>
        /// <returns>接続情報の文字列</returns>
        private string MakeConnectInfoFromString(ConnectInfo connInfo)
        {
            // Each connected unit adds one "(address,attribute code)" pair, for example two units
            // give "(1,10)(2,20)"; an empty unit list gives an empty string.
            StringBuilder tempStrB = new StringBuilder();
            foreach(Units unitInfo in connInfo.UnitList)
            {
                tempStrB.Append(string.Format("({0},{1})", unitInfo.Address, unitInfo.AttributeCode));
            }
            return tempStrB.ToString();
        }
        #endregion

        #region 生データ抽出処理
        /// <summary>
        /// 監視データを格納する
        /// </summary>
        /// <param name="addressList">監視対象装置リスト</param>
        /// <param name="startTime">記録開始日時</param>
        /// <param name="endTime">記録終了日時</param>
        /// <param name="plotInterval">記録最大周期時間</param>
        private bool InsertMonitorDataList(int[] addressList, DateTime startTime, DateTime endTime, int plotInterval, out int setDataCount)
        {
            // loopCnt is the progress value at which the next insert starts; base data used 1 to
            // 5, so record inserts start at 5.
            int loopCnt = 5, blockNo = 1;
            // The caller gets 0 when the method ends early.
            setDataCount = 0;

            try
            {
                DateTime monDateTime;
                // The end of the time window is set in each pass before it is used.
                DateTime endDateTime = startTime;
                // The lowest and highest stored record numbers bound the loop; minRecNo moves
                // forward as chunks are converted.
                int minRecNo = this.DBManager.TxRxData.GetMinRecordNumber(this.RequestID);
                int maxRecNo = this.DBManager.TxRxData.GetMaxRecordNumber(this.RequestID);
                // readInterval is how many records make one plot step, for example a 5-minute plot
                // with a 45-second send interval gives ceil(300 / 45) = 7.
                int readInterval = CalcPlotCount(plotInterval, this.MonitorInfo.SendInterval);
                // The stored cycle interval is the plot step in seconds, 45 x 7 = 315 in the
                // example above.
                int recordInterval = this.MonitorInfo.SendInterval * readInterval;

                // A maximum record number of 0 or less means there is nothing to convert, which is
                // reported as false.
                if (maxRecNo <= 0)
                {
                    return false;
                }

                //グループ1グループあたり約50,000行（監視度数）になるように読み込み期間を調整する
                //下限1グループ50,000行
                int readLength = 50000 / (int)Math.Ceiling((addressList.Length / 3.0));

                // Each pass reads one chunk that starts at record minRecNo and spans about
                // readLength records; readLength is 50000 divided by the number of address groups
                // of 3, so 7 addresses give ceil(7/3) = 3 groups and 16666 records.
                while (true)
                {
                    // Cancellation is checked before and after every database read, so a cancel
                    // stops the loop at the next read.
                    if (this.IsCancel)
                    {
                        return false;
                    }

                    // Stops once the position reaches the highest record number.
                    if (minRecNo >= maxRecNo)
                    {
                        break;
                    }

                    //格納対象の監視時刻取得を開始する対象の監視度数
                    List<TxRxDataModel> minTxRxDataList = DBManager.TxRxData.Get(RequestID, minRecNo, false);
                    if (this.IsCancel)
                    {
                        return false;
                    }
                    // No rows at the current record number means no start time can be found, so
                    // the loop ends.
                    if (minTxRxDataList.Count <= 0)
                    {
                        //格納対象が見つからない場合
                        break;
                    }

                    // The chunk's start time is the send time of the first row at the current
                    // record number.
                    monDateTime = minTxRxDataList[0].TxDateTime;

                    //格納対象の監視時刻取得を終了する対象の監視度数
                    List<TxRxDataModel> maxTxRxDataList = DBManager.TxRxData.Get(RequestID, minRecNo + readLength, false);
                    if (this.IsCancel)
                    {
                        return false;
                    }
                    // The chunk ends at the send time of the record readLength ahead; if that
                    // record does not exist, the window stays open to DateTime.MaxValue.
                    if (maxTxRxDataList.Count > 0)
                    {
                        endDateTime = maxTxRxDataList[0].TxDateTime;
                    }
                    else
                    {
                        endDateTime = DateTime.MaxValue;
                    }

                    //集計終了時刻以降の場合：endTimeを終了日時とする
                    if (DateTime.Compare(endDateTime, endTime) > 0)
                    {
                        // The window is clamped to the requested end time, so nothing after it is
                        // read.
                        endDateTime = endTime;
                    }

                    //集計終了時刻が読み込み開始時刻より前の場合：格納対象なし
                    if (DateTime.Compare(endDateTime, monDateTime) < 0)
                    {
                        // A clamped end earlier than the start means the remaining records lie
                        // past the requested end time.
                        break;
                    }

                    //格納対象データの読み込み
                    //一定行数分だけ読み込むために、時刻でのデータ読み込み
                    List<TxRxDataModel> txRxDataList = this.DBManager.TxRxData.Get(this.RequestID, monDateTime, endDateTime, addressList);
                    // Rows are read by time window and filtered to the chosen addresses.
                    if (this.IsCancel)
                    {
                        return false;
                    }
                    if (txRxDataList.Count > 0)
                    {
                        //1時刻に対するDBデータリスト
                        List<MonitorDateTimeInfoModel> monitorDateTimeInfoList = new List<MonitorDateTimeInfoModel>();

                        //オープンDB格納用データリスト
                        List<OperationMonitorDataModel> opeMonitorDataList = new List<OperationMonitorDataModel>();

                        //生データを変換・データリストを作成する
                        SetRxList(addressList, txRxDataList, readInterval, ref minRecNo, ref blockNo, out monitorDateTimeInfoList, out opeMonitorDataList);
                        // SetRxList leaves minRecNo at the last record it kept, so adding
                        // readInterval moves past it to the next plot step.
                        minRecNo += readInterval;
                        if (this.IsCancel)
                        {
                            return false;
                        }

                        //読み込んだデータをDBに格納する
                        if (opeMonitorDataList.Count > 0)
                        {
                            // The chunk header uses the time of the last kept record, the running
                            // block number and the stored cycle interval.
                            OperationMonitorDataInfoModel dateInfoModel = MakeOperationMonitorDataInfoModel(monitorDateTimeInfoList[monitorDateTimeInfoList.Count - 1].MonDateTime, blockNo, recordInterval, addressList);

                            // Progress for this chunk ends at the share of records done scaled
                            // into 5 to 99, for example record 500 of 1000 gives 0.5 x 94 + 5 =
                            // 52.
                            int nextLoopCnt = (int)(((double)minRecNo / (double)maxRecNo) * 94) + 5;
                            // The insert reports progress from loopCnt to nextLoopCnt through the
                            // ProgressUpdate handler; a false result ends the whole conversion.
                            if (!OpenDBManager.OperationMonitorData.InsertMonitorData(RequestID, monitorDateTimeInfoList.ToArray(), addressList, opeMonitorDataList, dateInfoModel, loopCnt, nextLoopCnt))
                            {
                                return false;
                            }
                            // The next chunk's progress starts where this one ended.
                            loopCnt = nextLoopCnt;
                        }
                    }
                }
                // The count reported to the caller is the record position reached, not the number
                // of rows written.
                setDataCount = minRecNo;

                //オープンDBの監視度数の更新
                OpenDBManager.OperationMonitorData.UpdateBlockCount(RequestID, recordInterval);
            }
            catch (Exception)
            {
                //処理打ち切りを行う場合は、上位へ例外をスローして打ち切りを行う。
                throw;
            }

            // Reached only when the loop ended without a cancel or a failed insert.
            return true;

        }

        /// <summary>
        /// 処理結果情報モデルの作成
        /// </summary>
        /// <param name="endDateTime">集計終了日時</param>
        /// <param name="blockNo">読み込んだデータのプロット数</param>
        /// <param name="cycleInterval">保存周期</param>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>処理結果情報モデル</returns>
        private OperationMonitorDataInfoModel MakeOperationMonitorDataInfoModel(DateTime endDateTime, int blockNo, int cycleInterval, int[] addressList)
        {
            // Per-chunk header: the end time is the last kept record time and the block count is
            // the running block number.
            OperationMonitorDataInfoModel dataInfoModel = new OperationMonitorDataInfoModel()
            {
                RequestID = RequestID,
                UnitCount = addressList.Length,
                EndDateTime = endDateTime,
                BlockCount = (int)blockNo,
                CycleInterval = cycleInterval,
                StartDateTime = this.MonitorInfo.StartDateTime,
                MonitorName = this.MonitorInfo.MonitorName,
                G50MailFrom = this.MonitorInfo.G50_MailFrom,
                Comment = this.MonitorInfo.Comment,
                AreaName = this.MonitorInfo.AreaName,
                CustomerName = this.MonitorInfo.CustomerName,
                SystemName = this.MonitorInfo.AcSystemName
            };
            // Other text fields are taken from the monitor info loaded in InsertBaseData.
            return dataInfoModel;
        }

        /// <summary>
        /// 格納対象データの変換を行う
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <param name="txRxDataList">変換対象データ</param>
        /// <param name="monitoringDataCount">処理件数</param>
        /// <param name="minRecNo">モニタリングレコード番号</param>
        /// <param name="blockNo">ブロック番号</param>
        /// <param name="monitorDateTimeInfoList">モニタ情報の配列</param>
        /// <param name="dataInfoList">RxListの配列</param>
        /// <returns>変換が完了した場合はtrue</returns>
        private bool SetRxList(int[] addressList, List<TxRxDataModel> txRxDataList, int monitoringDataCount, ref int minRecNo, ref int blockNo, out List<MonitorDateTimeInfoModel> monitorDateTimeInfoList, out List<OperationMonitorDataModel> dataInfoList)
        {
            //初期化
            monitorDateTimeInfoList = new List<MonitorDateTimeInfoModel>();
            // Both lists are always created, so the caller gets empty lists when nothing is kept.
            dataInfoList = new List<OperationMonitorDataModel>();

            //表示単位
            ValueDisplayTypeModel convertultProject = new ValueDisplayTypeModel(ValueDisplayTypeModel.TempDisplayType.Celius, ValueDisplayTypeModel.PressureDisplayType.KgfPerCm2, ValueDisplayTypeModel.CapacityDisplayType.CapacityCode, ValueDisplayTypeModel.ProductBrandDisplayType.MelvirixElectric);

            //格納用のアドレスとインデックスリスト作成
            Dictionary<int, int> addressIndexList = MakeConvertAddressList(addressList);

            //レコード番号単位でまとめる
            SortedList<int, List<TxRxDataModel>> txRxDataRecordList = MakeTxRxDataRecordList(txRxDataList);
            // i counts records from 1 in ascending record number order within this chunk and
            // drives the skip test.
            int i = 0;
            // SortedList keys are visited in ascending order, so records are converted oldest
            // first.
            foreach (int recordNumber in txRxDataRecordList.Keys)
            {
                if (this.IsCancel)
                {
                    return false;
                }
                // The count is raised before the skip test, so the first record of a chunk has
                // count 1 and is always kept when the interval is positive.
                i++;
                string[][] HDCMOP;
                if (!JudgeTargetDataSkip(monitoringDataCount, i))
                {
                    // Set to each kept record, so it ends at the last kept record number of the
                    // chunk.
                    minRecNo = recordNumber;

                    //ある監視度数分の全アドレスについての送信履歴
                    DateTime monDateTime;
                    // Builds this record's command grid for all addresses and finds its time from
                    // the start marker row.
                    if (!SetHdcmop(txRxDataRecordList[recordNumber], addressIndexList, out monDateTime, out HDCMOP))
                    {
                        return false;
                    }

                    //1時刻に対するオープンDBの監視情報モデル
                    MonitorDateTimeInfoModel monitorDateTime = new MonitorDateTimeInfoModel();
                    // Every address row of this record shares this time entry and its block
                    // number.
                    monitorDateTime.MonDateTime = monDateTime;
                    // Block numbers run on across chunks because blockNo is passed by ref from
                    // InsertMonitorDataList.
                    monitorDateTime.RecordNo = blockNo;
                    monitorDateTimeInfoList.Add(monitorDateTime);

                    // One data row per address for each kept record, in addressList order.
                    foreach (int address in addressList)
                    {
                        if (this.IsCancel)
                        {
                            return false;
                        }
                        // The index is the address's position in addressList, which matches the
                        // slots of RxCommandList and DispTableList.
                        int addressIndex = addressIndexList[address];

                        //アドレスごとにまとめる
                        OperationMonitorDataModel data = MakeOperationMonitorDataInfoModel(convertultProject, HDCMOP, monitorDateTime, address, addressIndex);
                        dataInfoList.Add(data);
                    }

                    // Only kept records raise the block number, so skipped ones leave no gaps.
                    blockNo++;
                }
            }
            return true;
        }

        /// <summary>
        /// 時刻1に対するOperationMonitorDataを取得します
        /// </summary>
        /// <param name="convertultProject">表示単位</param>
        /// <param name="HDCMOP">受信コマンド</param>
        /// <param name="monitorDateTimeInfo">監視時刻情報</param>
        /// <param name="address">アドレス</param>
        /// <param name="addressIndex">アドレスのインデックス</param>
        /// <returns>オープンDB格納用データ</returns>
        private OperationMonitorDataModel MakeOperationMonitorDataInfoModel(ValueDisplayTypeModel convertultProject, string[][] HDCMOP, MonitorDateTimeInfoModel monitorDateTimeInfo, int address, int addressIndex)
        {
            //解析
            try
            {
                // CreateMonDataDsp updates DispTableList for this unit through ref, and the item
                // values read just below come from that update, so the call has to run first.
                MonitorCommandAnalyzer.CreateMonDataDsp(HDCMOP[addressIndex], this.RxCommandList[addressIndex], this.MtNetPack.MonDataFileDev.MonConvTbl, ref this.DispTableList[addressIndex], convertultProject);

            }
            catch (Exception)
            {
                // Analysis errors are rethrown and end the whole conversion.
                throw;
            }
            List<OperationMonitorDataModel.DataElement> elements = new List<OperationMonitorDataModel.DataElement>();
            List<DispTableItemModel> tableItemList = new List<DispTableItemModel>();
            // Values are read from DispTableList after CreateMonDataDsp has updated it for this
            // record.
            foreach (MonitorDispTbl tableItem in this.DispTableList[addressIndex])
            {
                // Only the item number and value of each display row are passed to the open DB
                // manager.
                tableItemList.Add(new DispTableItemModel() { ItemValue = tableItem.ItemValue, ItemNo = tableItem.ItemNo });
            }

            // The open DB manager builds the stored row from the address, the record's block
            // number and these item values.
            OperationMonitorDataModel dataInfo = OpenDBManager.OperationMonitorData.GetOperationMonitorDataNameInfo(address, monitorDateTimeInfo.RecordNo, tableItemList);
            return dataInfo;
        }

        /// <summary>
        /// 格納対象データをスキップするかの判定を行います
        /// </summary>
        /// <param name="monitoringDataCount">読み込み間隔（監視度数）</param>
        /// <param name="dateCount">何件目のデータか</param>
        /// <returns>スキップする場合はtrue</returns>
        private bool JudgeTargetDataSkip(int monitoringDataCount, int dateCount)
        {
            // Keeps every record when the interval is 1 and none when it is 0 or less; otherwise
            // keeps counts 1, n+1, 2n+1, so with an interval of 3 the counts 1, 4 and 7 are kept
            // and 2, 3, 5 and 6 are skipped.
            if (monitoringDataCount <= 0 || ((monitoringDataCount != 1) && ((dateCount % monitoringDataCount) != 1)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 格納対象のデータを変換してHDCMOPを取得します
        /// </summary>
        /// <param name="txRxDataList">ある監視度数分の送受信データ</param>
        /// <param name="addressIndexList">アドレスとインデックスのリスト</param>
        /// <param name="monDateTime">格納対象時刻</param>
        /// <param name="HDCMOP">受信コマンド</param>
        /// <returns>取得が完了した場合はtrue</returns>
        private bool SetHdcmop(List<TxRxDataModel> txRxDataList, Dictionary<int, int> addressIndexList, out DateTime monDateTime, out string[][] HDCMOP)
        {
            //格納対象時刻：格納対象時刻は設定される時刻を使用する
            monDateTime = System.DateTime.MinValue;

            //送信コマンドリスト
            HDCMOP = new string[this.RxCommandList.GetLength(0)][];
            // The grid has one row per address and one cell per expected command, so cell [a][c]
            // holds address a's response to command c.
            for (int ii = 0; ii < this.RxCommandList.GetLength(0); ii++)
            {
                HDCMOP[ii] = new string[this.RxCommandList[ii].Length];
            }

            //格納対象データリストよりデータを取得
            foreach (TxRxDataModel txRxData in txRxDataList)
            {
                // Cancellation is checked per row, so a large record can still stop part way
                // through.
                if (this.IsCancel)
                {
                    return false;
                }

                int addressIndex;
                // A start marker or blank command row carries the record time; if there are
                // several, the last one wins, and with none the time stays DateTime.MinValue.
                if ((txRxData.HDCMOP == OperationMonitorLibrary.MONITOR_START_STRING) || (String.IsNullOrEmpty(txRxData.HDCMOP.Trim())))
                {
                    //監視定周期で使用されているTXの場合
                    monDateTime = txRxData.TxDateTime;
                }
                else if ((addressIndex = addressIndexList[txRxData.UnitAdrs]) >= 0)
                {
                    // Other rows are placed into the grid by the address's index; every address in
                    // the rows must be in addressList, because the dictionary lookup throws for
                    // unknown keys.
                    if (!ConvertHDCMOP2OpenDb(addressIndex, txRxData, ref HDCMOP))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// ある監視度数分をレコード番号単位でListにして返却します
        /// </summary>
        /// <param name="txRxDataList">監視送受信データリスト</param>
        /// <returns>レコード番号単位の監視送受信データリスト</returns>
        private SortedList<int, List<TxRxDataModel>> MakeTxRxDataRecordList(List<TxRxDataModel> txRxDataList)
        {
            // Groups rows by record number; within a group, rows keep their order from the input
            // list.
            SortedList<int, List<TxRxDataModel>> txRxDataRecordList = new SortedList<int, List<TxRxDataModel>>();
            //同じレコード番号の監視送受信データ情報モデルをリストにまとめる
            for (int ii = 0; ii < txRxDataList.Count; ii++)
            {
                int monRecordNo = txRxDataList[ii].MoniRecordNo;
                if (!txRxDataRecordList.ContainsKey(monRecordNo))
                {
                    txRxDataRecordList.Add(monRecordNo, new List<TxRxDataModel>());
                }
                // Rows with the same record number are appended to the list already made for that
                // number.
                txRxDataRecordList[monRecordNo].Add(txRxDataList[ii]);
            }

            return txRxDataRecordList;
        }

        /// <summary>
        /// アドレスとインデックスの格納されたリストを作成して返却
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>アドレスとインデックスのリスト</returns>
        private Dictionary<int, int> MakeConvertAddressList(int[] addressList)
        {
            // Maps each address to its position in addressList; Dictionary.Add throws on a
            // duplicate, so addresses must be distinct.
            Dictionary<int, int> addressIndexList = new Dictionary<int, int>();
            for (int ii = 0; ii < addressList.Length; ii++)
            {
                addressIndexList.Add(addressList[ii], ii);
            }
            return addressIndexList;
        }

        /// <summary>
        /// 送信コマンドからOPENDB格納用のコマンドへ変換する
        /// </summary>
        /// <param name="addressIndex">アドレスのインデックス</param>
        /// <param name="txRxData">監視送受信データ</param>
        /// <param name="HDCMOP">受信コマンド</param>
        /// <returns>変換が完了した場合はtrue</returns>
        private bool ConvertHDCMOP2OpenDb(int addressIndex, TxRxDataModel txRxData, ref string[][] HDCMOP)
        {
            //送信リストにある中で何番目か
            for (int commandCount = 0; commandCount < this.RxCommandList[addressIndex].Length; commandCount++)
            {
                // The cancel check in this loop lets a long command list stop between comparisons.
                if (this.IsCancel)
                {
                    return false;
                }

                //単番地指定の場合の判定
                //少量化可能機器監視テーブルファイル内に"D4"と"D400"が
                //記述され、"D4"の最終レコードが受信した場合、"D4"を受信したに値を格納しない
                //(データ受信時刻での正しい監視データが得られない)不具合対応
                int cntLength = this.RxCommandList[addressIndex][commandCount].Length;
                //項目のコマンド長さの判定
                if (Strings.Left(this.RxCommandList[addressIndex][commandCount], cntLength) == Strings.Left(txRxData.HDCMOP, cntLength))
                {
                    // The whole command text must match the start of the response, for example
                    // command "D4" matches a response beginning "D400"; the first match in list
                    // order takes the row.
                    HDCMOP[addressIndex][commandCount] = txRxData.HDCMOP;
                    // Stopping at the first match keeps the response out of later cells; a later
                    // row that matches the same cell overwrites it.
                    break;
                }
            }
            // True unless a cancel was seen, even when no command matched the row.
            return true;
        }

        /// <summary>
        /// プロット周期から監視度数を計算する
        /// </summary>
        /// <param name="plotInterval">プロット周期（分）</param>
        /// <param name="sendingInterval">送信周期（秒）</param>
        /// <returns>監視度数</returns>
        private int CalcPlotCount(int plotInterval, int sendingInterval)
        {
            // Minutes are turned into seconds and rounded up, for example 5 minutes at a 60-second
            // send interval gives 300 / 60 = 5, and at 45 seconds gives 6.67, which rounds up to
            // 7.
            return (int)Math.Ceiling((decimal)(plotInterval * 60) / (decimal)sendingInterval);
        }
        #endregion

        #region プロックイベント呼出処理
        /// <summary>
        /// オープンDB進捗イベント呼び出し処理
        /// </summary>
        /// <param name="userState">オープンDBユーザーステート情報</param>
        private void fireProgressChanged(MakeOpenDBUserState userState)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            OnOpenDBConvertProgressChanged evt = ProgressChanged;
            {
                if (evt != null)
                {
                    // Reports are raised on the calling thread; handlers that update the screen
                    // must handle their own thread marshalling.
                    evt(this, userState);
                }
            }
        }

        /// <summary>
        /// オープンデータベース格納処理の進捗状況通知イベントハンドラー
        /// </summary>
        /// <param name="value">進捗状況</param>
        /// <param name="outputFileName">オープンDBファイル出力中のファイル名</param>
        private void OperationMonitorDataInsert_ProgressUpdate(int value, string outputFileName)
        {
            // Only the value and file name are forwarded; the data name and file counters keep
            // their defaults of an empty string and -1.
            if (ProgressChanged != null)
            {
                var arg = new MakeOpenDBUserState();
                arg.Value = value;
                arg.OutputFileName = outputFileName;
                this.ProgressChanged(this, arg);
            }
        }
        #endregion
    }

    #region 内部で使用するデータクラス
    /// <summary>
    /// オープンDBユーザーステート情報
    /// </summary>
    public class MakeOpenDBUserState
    {
        /// <summary>
        /// 割合
        /// </summary>
        public int Value { get; set; }
        /// <summary>
        /// オープンDB格納データ名
        /// </summary>
        public string MonitorDataName { get; set; }
        /// <summary>
        /// ファイル出力中のファイル名
        /// </summary>
        public string OutputFileName { get; set; }
        /// <summary>
        /// オープンDB作成対象ファイル数
        /// </summary>
        public int FileCount { get; set; }
        /// <summary>
        /// オープンDB作成済ファイル数
        /// </summary>
        public int FileNo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MakeOpenDBUserState()
        {
            // -1 marks a value that was not set, so reports that set only Value, like those from
            // InsertBaseData, leave FileCount and FileNo at -1.
            Value = -1;
            MonitorDataName = String.Empty;
            // The strings start empty rather than null, so handlers can read them without null
            // checks.
            OutputFileName = String.Empty;
            FileCount = -1;
            // With FileCount, -1 tells a handler that this report carries no file counter.
            FileNo = -1;
        }
    }
    /// <summary>
    /// オープンDB用問い合わせ送信データ
    /// </summary>
    public class OpenTxRxDataModel
    {
        /// <summary>
        /// 表示位置
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int Address { get; set; }
        /// <summary>
        /// オープンDB格納データ属性情報モデルリスト
        /// </summary>
        public OperationMonitorDataNameInfoModel[] OperationMonitorDataNameInfoList { get; set; }
        /// <summary>
        /// 送信コマンドリスト
        /// </summary>
        public String[] RxCommandList { get; set; }
        /// <summary>
        /// 監視送受信データリスト
        /// </summary>
        public List<TxRxDataModel> TxRxDataList { get; set; }
    }

    /// <summary>
    /// オープンDB作成可能機器
    /// </summary>
    public class DBConvertUnitModel
    {
        /// <summary>
        /// アドレス
        /// </summary>
        public int Address { get; set; }
        /// <summary>
        /// 属性名
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// ファイル名（ファイルが存在しない場合のみ使用）
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DBConvertUnitModel()
        {
            // Address 0 and empty strings are the defaults; FileName stays empty unless a table
            // check finds a missing file.
            Address = 0;
            AttributeName = String.Empty;
            FileName = String.Empty;
        }
    }
    #endregion
}
