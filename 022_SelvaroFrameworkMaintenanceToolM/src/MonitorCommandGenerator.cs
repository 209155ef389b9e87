/*
 * Builds the monitor display tables (MonitorDispTbl arrays) and the paired request and response
 * frame lists used to show a unit's operation monitor data. The entry method yt(int, ...) picks
 * one source for these. It can use a symbol table or the master file. In the development path it
 * can instead use the database or a live query of the unit. A live query sends per-frame
 * data-identify requests over an M-NET converter, a G50 or a data storage, pages through the
 * answers, caches them in a file and stores the result in the database. After a table is built,
 * classic display details are copied from the master file and trend display columns are re-laid
 * out. The frames gathered during a call are kept in A0Commands, and the table loader (development
 * or normal) is fixed when the instance is built.
 */
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using Microsoft.VisualBasic;
using System.Globalization;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Instance members share MtNetPack, MonitorLib and MonDataFile, set once in the constructor;
    /// the static overload yt(string[], int[], ...), CheckA0Responses and cof need no instance.
    /// </summary>
    internal class MonitorCommandGenerator
    {
        #region フィールド

        /// <summary>
        /// Upper bound on how many page requests yu places in one CommandSet for a single
        /// MultiPolling call.
        /// </summary>
        private const int BRALEFEN_DAT_IDT_IDV_CMD_XML_MAX = 50;
        /// <summary>
        /// Marker line that WriteCache writes last; TryReadCache rejects a cache file whose last
        /// non-empty line is not this value, so a file that was cut off while being written is not
        /// used.
        /// </summary>
        private const string CACHE_FILE_OK = "OK";

        #endregion

        #region プロパティ


        /// <summary>
        /// メンテナンスツールのインスタンスを取得
        /// </summary>
        private MainteToolNetLibrary MtNetPack { get; set; }


        /// <summary>
        /// ライブラリのインスタンスを取得する
        /// </summary>
        private OperationMonitor.OperationMonitorLibrary MonitorLib { get; set; }

        /// <summary>
        /// 運転監視テーブルのインスタンスを取得する
        /// </summary>
        private MonitorTableLoader MonDataFile { get; set; }
        #endregion

        #region 初期化


        /// <summary>
        /// Chains to the three-argument constructor with isDev false, so the normal monitor table
        /// loader is used.
        /// </summary>
        internal MonitorCommandGenerator(MainteToolNetLibrary mtNetPack, OperationMonitor.OperationMonitorLibrary monitorLib )
                                                                                                            :this( mtNetPack, monitorLib, false) { }

        /// <summary>
        /// The isDev choice is made once here; every later table load in this class goes through
        /// MonDataFile, so one instance never mixes development and normal tables.
        /// </summary>
        internal MonitorCommandGenerator(MainteToolNetLibrary mtNetPack, OperationMonitor.OperationMonitorLibrary monitorLib, bool isDev)
        {
            this.MtNetPack = mtNetPack;
            this.MonitorLib = monitorLib;

            // The development loader is MonDataFileDev and the normal one is MonDataFile, both
            // taken from mtNetPack, which must therefore be non-null.
            if (isDev)
            {
                this.MonDataFile = this.MtNetPack.MonDataFileDev;
            }
            else
            {
                this.MonDataFile = this.MtNetPack.MonDataFile;
            }
        }

        #endregion

        private readonly int ITEMNO_IC_QJ = 1;

        /// <summary>
        /// Item numbers 6 and 7 are the index items for attribute code 128 in IsIndexItemOfKisyu;
        /// AlignIndexColumns and IsScItem also compare against these two values.
        /// </summary>
        private readonly int ITEMNO_IC_SH = 6;
        private readonly int ITEMNO_IC_SC = 7;

        private readonly int ITEMNO_FU_QJ = 1;
        /// <summary>
        /// Used by IsFuIndexItem for attribute code 137; they hold the same numbers, 6 and 7, as
        /// the IC pair above.
        /// </summary>
        private readonly int ITEMNO_FU_SH = 6;
        private readonly int ITEMNO_FU_SC = 7;

        private readonly int ITEMNO_LC_SA = 5;

        private readonly int ITEMNO_LC_EA = 6;
        
        /// <summary>
        /// Reset at the start of each yt(int, ...) call and filled only in GenerateFromUnit with
        /// the frames it used, whether read from the cache or from the unit; on the symbol,
        /// master-file and database paths it stays empty. The list can be passed to
        /// CheckA0Responses.
        /// </summary>
        internal List<string> A0Commands = new List<string>();
        #region メソッド
        #region パブリックメソッド

        /// <summary>
        /// 画面表示用モニタテーブルを生成する。
        /// </summary>
        /// <param name="targetUnitAttrIndex">対象機器のIndex(メンテナンスツール上で走査された順番)</param>
        /// <param name="connectionUnitNos">対象機器を含め接続しているすべての機器</param>
        /// <param name="trendFileName">TrendFile名</param>
        /// <param name="isDev">開発用テーブルを使用するかどうか</param>
        /// <param name="isCanIdentificationIndividualResponse">個別応答が可能かどうか</param>
        /// <param name="txRxFrames">生成したメッセージを格納する配列</param>
        /// <param name="txFrames">生成した送信フレームを格納する配列</param>
        /// <param name="file">生成したモニタテーブル</param>
        /// <returns>生成に成功した場合はTrue、失敗した場合はFalseを返します</returns>
        internal bool yt(int targetUnitAttrIndex, int[] connectionUnitNos, string trendFileName, bool isDev , bool isCanIdentificationIndividualResponse,
                                                                                             out string[] txRxFrames, out string[] txFrames, out MonitorDispTbl[] file)
        {
            // 初期化
            txRxFrames = null;
            // All three outputs start as null, so a false return from the master-name check leaves
            // them null for the caller.
            txFrames = null;
            file = null;
            // A new list is assigned rather than cleared, so a list a caller kept from an earlier
            // call is not emptied.
            A0Commands = new List<string>();

            // The index selects the unit's attributes from MtNetPack.UnitAttributeInfo; an index
            // outside that collection throws here.
            var unitAttr = this.MtNetPack.UnitAttributeInfo[targetUnitAttrIndex];

            OperationMonitorLibrary.FileName targetFileName = this.MonDataFile.GetMonFileName(unitAttr);
            // Without a master file name no table can be built on any path, so the method gives up
            // before touching the symbol table or the database.
            if (string.IsNullOrEmpty(targetFileName.master))
            {
                return false;
            }

            //-------------------------------
            // 一時表示用モニタテーブル作成
            //-------------------------------
            // シンボルがある場合は、シンボル情報から電文を生成する
            if (!string.IsNullOrEmpty(targetFileName.symbol))
            {
                // Symbol path: frames come from the symbol table plus per-frame timing values, and
                // the display rows come from the master file. Classic display, database storage
                // and A0Commands are all skipped on this path.
                string[] symbolTxFrames;
                int[] symbolTimingParameters;
                this.MonDataFile.LoadSymbolTable(unitAttr, out symbolTxFrames, out symbolTimingParameters);
                // The static overload fills txRxFrames with send-side frames and txFrames with
                // receive-side frames, built in the same order as symbolTxFrames.
                yt(symbolTxFrames, symbolTimingParameters, out txRxFrames, out txFrames);
                file = this.MonDataFile.LoadModelSelTable(targetFileName.master);
                // Column adjustment is still applied here because this branch returns before the
                // shared call at the end of the method.
                this.AdjustDispPosition(unitAttr, ref file);
                return true;
            }

            // Only a development-table request for a unit without individual identification
            // response builds the table from the unit or the database. Every other combination
            // reads the master file.
            if (isDev && !isCanIdentificationIndividualResponse)
            {
                // Forced log output is switched on just for the generation step and switched back
                // off before the result is checked.
                this.MtNetPack.OperationLogMng.SetForcedOutput( true );
                bool result = this.GenerateMonitorTable(targetUnitAttrIndex, connectionUnitNos, trendFileName, unitAttr, targetFileName,
                                                                                             ref txRxFrames, ref txFrames, ref file);
                this.MtNetPack.OperationLogMng.SetForcedOutput( false );
                if (!result)
                {
                    return false;
                }
            }
            else
            {
                // This path has no failure result; whatever the master file provides, even empty
                // arrays, is returned with true.
                this.CreateFromMasterFile(targetUnitAttrIndex, connectionUnitNos, unitAttr, targetFileName, out txRxFrames, out txFrames, out file);
            }


            // Both the generated table and the master-file table pass through the same column
            // adjustment before being returned.
            this.AdjustDispPosition(unitAttr, ref file);

            return true;
        }


        /// <summary>
        /// Chooses the data source by the tool's operating mode. In offline mode the unit is
        /// queried directly. Otherwise the frames and rows are read back from the database, where
        /// GenerateFromUnit stores them.
        /// </summary>
        private bool GenerateMonitorTable(int targetUnitAttrIndex, int[] connectionUnitNos, string trendFileName,
                        UnitAttribute unitAttr, OperationMonitorLibrary.FileName targetFileName,
                                                     ref string[] txRxFrames, ref string[] txFrames, ref MonitorDispTbl[] file)
        {
            // The conversion table is loaded once for the unit and the current monitor edition and
            // is shared by both branches.
            var convTable = this.MonDataFile.LoadConvTable(unitAttr, this.MonitorLib.MonitorEdition);


            //停止中の場合は機器に問い合わせて生成する
            if (this.MtNetPack.OpeMode.OnOffModeInfo == OperateMode.OnOffModeInfomation.OfflineMode)
            {
                // On failure the outputs may already hold partial data from CreateStateMon, but
                // the caller discards them because false is returned.
                if (!this.GenerateFromUnit(trendFileName, unitAttr, targetUnitAttrIndex, connectionUnitNos, convTable, targetFileName,out txRxFrames ,
                                                                                      out txFrames ,out file))
                {
                    return false;
                }
            }
            else
            {
                // Reading from the database has no failure result; if no rows are stored, empty
                // arrays are returned and the call still succeeds.
                this.CreateFromDatabase(trendFileName, unitAttr, convTable, ref txRxFrames, ref txFrames, ref file);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds monitor frames from symbol data. Each frame string gets a prefix from tv, is
        /// read by VB Val, has the matching timing parameter added, and is formatted back. The
        /// result is split into a two-character cm, a two-character adr and the remainder op1.
        /// timingParameters needs at least as many entries as txFrames.
        /// </summary>
        internal static void yt(string[] txFrames, int[] timingParameters, out string[] txRxFrames, out string[] txFrames2)
        {
            List<string> req = new List<string>();
            List<string> res = new List<string>();


            for (int i = 0; i < txFrames.Length; i++)
            {
                // Conversion.Val yields a double, which is cast to int before the timing parameter
                // is added; the formatted text must be at least four characters long or the
                // Substring calls below throw.
                var v = ((int)Conversion.Val(tv.cue() + txFrames[i]) + timingParameters[i]).ToString((string)tv.grn());
                string cm = v.Substring(0, 2);
                string adr = v.Substring(2, 2);
                string op1 = v.Substring(4);
                // The pieces are reordered as op1, adr, cm. For example, a formatted value
                // "12345678" gives cm "12", adr "34" and op1 "5678", so the request is the send
                // header followed by "56783412".
                req.Add(MnetSendCommands.M3OperationMon + op1 + adr + cm);
                res.Add(MnetRecieveCommands.M3OperationMon + op1 + adr + cm);
            }

            // The send-side list goes to txRxFrames and the receive-side list to txFrames2, index
            // by index, so both arrays have txFrames.Length entries.
            txRxFrames = req.ToArray();
            txFrames2 = res.ToArray();
        }

        //冷凍機の場合はA2コマンドを使用する
        private MnetCommandsGenerator.EMonitorTargetCommandMonitorMode monMode(UnitAttribute unitAttr)
        {
            // Refrigerating units use the A2 variant of the monitor mode; the command code used in
            // later patterns is the mode's integer value plus 0xA0.
            if (unitAttr.IsRefrigeratingUnit())
            {
                return MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationMonitor_UseA2Command;
            }

            return MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationMonitor;
        }

        /// <summary>
        /// Filters stored commands to those matching a regex built from a pattern in tv and the
        /// mode's command code (mode value + 0xA0), and returns all of them. Of the matches, only
        /// those whose fifth operand equals tv.cuq() add entries to the two out arrays, so those
        /// arrays can be shorter than the returned one.
        /// </summary>
        internal string[] yt(UnitAttribute unitAttr, string[] monCommandFilter, out string[] txFrames, out string[] rxFrames) {

            MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode = this.monMode(unitAttr);

            // Regex.IsMatch is given the formatted pattern as-is, so any regex meaning it carries
            // applies to every filter string.
            var result = monCommandFilter
                        .Where(s => Regex.IsMatch(s, string.Format(tv.dgr(), (int)mode + 0xA0 ) ))
                        .ToList();

            List<string> txListTemp = new List<string>();
            List<string> rxListTemp = new List<string>();

            foreach (var it in result)
            {
                var mnetCommand = new MnetCommand(it);
                // MnetCommand parses the string into HD, CM and OP parts; OP needs at least five
                // entries here and at least two for OP[1] below.
                if(mnetCommand.OP[4] == tv.cuq())
                {
                    // The receive frame is header, command and first operand joined; the same text
                    // is parsed as hex for the send frame below.
                    var txFrame = mnetCommand.HD + mnetCommand.CM + mnetCommand.OP[1];
                    rxListTemp.Add(txFrame);

                    string bitAndRes = "";
                    try
                    {
                        // Masking with 0xFF7FFF clears bit 15 and keeps the other 23 low bits; for
                        // example 0x12F4AB becomes 0x1274AB before being formatted again.
                        bitAndRes = ( int.Parse(txFrame, NumberStyles.AllowHexSpecifier) & 0xFF7FFF ).ToString( tv.cso() );
                    }
                    catch( Exception )
                    {
                        // 不正な書式の場合は無視
                    }
                    // When the hex parse fails, an empty string is still added, so txFrames and
                    // rxFrames stay the same length and aligned by index.
                    txListTemp.Add(bitAndRes);
                }
            }
            txFrames = txListTemp.ToArray();
            rxFrames = rxListTemp.ToArray();

            // The returned array holds every regex match, including those that added nothing to
            // the out arrays.
            return result.ToArray();
        }

        /// <summary>
        /// Builds display rows from frames the caller already has: txRxFrames are the per-frame
        /// data and rxFrames are the addresses each frame's first six characters are looked up in.
        /// Classic display details are then set from txFrames.
        /// </summary>
        internal MonitorDispTbl[] yt(UnitAttribute unitAttr, string[] txRxFrames, string[] txFrames, string[] rxFrames) {

            var convTable = this.MonDataFile.LoadConvTable(unitAttr, this.MonitorLib.MonitorEdition);
            var patternTbls = this.MonDataFile.LoadPatternTable(this.MonitorLib.MonitorEdition);

            var targetUnitPatternTbls = this.MonDataFile.LoadPatternTable(this.MonDataFile.GetMonFileName( unitAttr ), this.MonitorLib.MonitorEdition);

            // The generic pattern table comes first and the unit file's own pattern table second,
            // in the same order GenerateFromUnit passes them.
            var result = this.CreateMonitorDispTbls(unitAttr, rxFrames, txRxFrames.ToList(), convTable, patternTbls, targetUnitPatternTbls).ToArray();

            // Classic display matching is by item number for units of generation 2 and by frame
            // text and position for the rest.
            if (IsClassicDispTarget(unitAttr))
            {
                if ( this.MonDataFile.Get_UnitGeneration(unitAttr) == this.MonDataFile.UNIT_GENERATION2)
                {
                    this.SetClassicDispByItemNo(unitAttr, txFrames, ref result);
                }
                else
                {
                    this.SetClassicDispByFrame(unitAttr, txFrames, ref result);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks that the paged responses are complete. Each command is grouped by body id (OP[1],
        /// hex), declared page count (OP[3]) and page number (OP[4]). Every command of one body
        /// must declare the same count, and pages 1 to that count must all be present.
        /// </summary>
        public static bool CheckA0Responses( IEnumerable<string> A0Commands )
        {
            // Maps each body id to the page count declared by the first command seen for it.
            var resCheck = new Dictionary< int, int >();
            // Maps each body id to every page number received, kept in arrival order with
            // duplicates.
            var resNumCheck = new Dictionary< int, List< int > >();

            foreach( var cmd in A0Commands )
            {
                var mnetCommand = new MnetCommand( cmd );
                int bodyId, qty, num;
                // Any command whose id, count or page number does not parse makes the whole check
                // fail at once.
                if( !( int.TryParse( mnetCommand.OP[1], NumberStyles.AllowHexSpecifier, null, out bodyId ) &&
                       int.TryParse( mnetCommand.OP[3], out qty ) &&
                       int.TryParse( mnetCommand.OP[4], out num ) ) )
                {
                    return false;
                }

                if( !resCheck.ContainsKey(bodyId) )
                {
                    resCheck[ bodyId ] = qty;
                }
                // A later command declaring a different count for an already seen body fails the
                // check; for example counts 3 and then 4 for one body give false.
                if( resCheck[ bodyId ] != qty )
                {
                    return false;
                }
                if( !resNumCheck.ContainsKey( bodyId ) )
                {
                    resNumCheck[ bodyId ] = new List< int >();
                }
                resNumCheck[ bodyId ].Add( num );
            }

            // For a body with count 3 and pages 1 and 3, page 2 is missing and the result is
            // false; pages 1, 2, 3 pass. Extra or repeated page numbers do not cause a failure.
            foreach( int bodyId in resCheck.Keys )
            {
                for( int i = 1; i <= resCheck[bodyId]; i++ )
                {

                    if( !resNumCheck[ bodyId ].Contains( i ) )
                    {
                        return false;
                    }
                }
            }

            // With no commands at all, both dictionaries stay empty and the check passes.
            return true;
        }

        /// <summary>
        /// Formats six attribute fields of the unit with a pattern from tv; GetCachePath uses the
        /// result as the cache file name, so units with equal values for these six fields share one
        /// cache file.
        /// </summary>
        internal static string cof(UnitAttribute unitAttr)
        {
            return string.Format( (string)tv.gwu(), unitAttr.AttributeCode, unitAttr.KisyuCode, unitAttr.TypeCode, unitAttr.FactoryPlaceCode, unitAttr.MVersion, unitAttr.SoftwareVersion );
        }
        #endregion

        #region プライベートメソッド

        #region 画面表示用モニタテーブル生成

        /// <summary>
        /// Queries the unit to build the table. The first poll gives the frame list. Then the paged
        /// data-identify responses come from the cache or from the unit, and the path depends on
        /// the connection. The display rows are built from them, and classic display details are
        /// set. The result is written to the cache and, except through a data storage, to the
        /// database.
        /// </summary>
        private bool GenerateFromUnit(string trendFileName, UnitAttribute unitAttr, int targetUnitAttrIndex, int[] connectionUnitNos, ConvTbl[,] convTable, OperationMonitorLibrary.FileName targetFileName,
                    out string[] txRxFrames, out string[] txFrames, out MonitorDispTbl[] file)
        {
            // The display table starts empty so that the failure returns below leave an empty
            // array instead of null.
            file = new MonitorDispTbl[0];

            //二次元コードフレーム取得
            var bralefenDataIdentifyMonitorReq = MnetCommandsGenerator.CommandTypeMonReq(targetUnitAttrIndex);

            // One poll returns the frame-list response; CreateStateMon splits it into txRxFrames,
            // used below as the request commands, and txFrames, used as the addresses the
            // responses must begin with.
            if (!MonitorCommandAnalyzer.CreateStateMon(this.MtNetPack.MonManager.Polling(bralefenDataIdentifyMonitorReq.RequestCommand, bralefenDataIdentifyMonitorReq.SendAddress), out txRxFrames, out txFrames))
            {
                return false;
            }


            // The generic pattern table for the edition and the unit file's own pattern table are
            // both passed to CreateMonitorDispTbls.
            var targetUnitPatternTbls = this.MonDataFile.LoadPatternTable(this.MonitorLib.MonitorEdition);
            var connectionUnitPatternTbls = this.MonDataFile.LoadPatternTable(targetFileName, this.MonitorLib.MonitorEdition);
            List<string> A0FrameList = new List<string>();

            //キャッシュされていた場合は機器へのアクセスをスキップ
            if ( !this.TryReadCache( unitAttr, out A0FrameList ) )
            {
                // Reached only when the cache is disabled for the unit, the file is missing or the
                // file is rejected; a usable cache skips the unit and WriteCache entirely.
                MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode = this.monMode(unitAttr);

                // A connection type not listed here leaves A0FrameList empty, and that empty list
                // is then written to the cache.
                switch( this.MtNetPack.OpeMode.ConnectDevice )
                {
                    // Through an M-NET converter each frame is requested one at a time, with up to
                    // three attempts per frame.
                    case OperateMode.ConnectDeviceType.MnConverter:
                        if( !this.yt( targetUnitAttrIndex, txRxFrames, txFrames, out A0FrameList, mode ) )
                        {
                            return false;
                        }
                        break;
                    // Through a G50 the unit's own individual-response ability decides between the
                    // master file and a live query.
                    case OperateMode.ConnectDeviceType.G50:

                        //個別応答できない機器の場合、マスタファイルから作る
                        if(!unitAttr.CanIdentificationIndividualResponse)
                        {
                            // This master-file return happens before WriteCache, AddRange and the
                            // database write, so none of those run for this unit.
                            this.CreateFromMasterFile(targetUnitAttrIndex, connectionUnitNos, unitAttr, targetFileName, out txRxFrames, out txFrames, out file);
                            return true;
                        }
                        //G50経由

                        if(this.MtNetPack.CanGetToken() && mode != MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationMonitor_UseA2Command ) {
                            // The one-request-per-frame query is used only when a token can be
                            // obtained and the unit is not on the A2 variant; otherwise yu batches
                            // the requests.
                            if( !this.yt( targetUnitAttrIndex, txRxFrames, txFrames, out A0FrameList, mode ) )
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // The batched query sends every first page together and then the
                            // remaining pages in groups of at most 50.
                            if(!this.yu(targetUnitAttrIndex, txRxFrames, txFrames, out A0FrameList, mode))
                            {
                                return false;
                            }
                        }

                        break;
                    // Through a data storage each page is polled on its own, and a unit without
                    // individual response again falls back to the master file.
                    case OperateMode.ConnectDeviceType.DataStorage:
                        if(!unitAttr.CanIdentificationIndividualResponse)
                        {
                            this.CreateFromMasterFile(targetUnitAttrIndex, connectionUnitNos, unitAttr, targetFileName, out txRxFrames, out txFrames, out file);
                            return true;
                        }
                        // storageOperationMon receives the frames in the same order as the other
                        // query paths: requests first, then addresses.
                        if(!storageOperationMon( targetUnitAttrIndex, txRxFrames, txFrames, out A0FrameList , mode ))
                        {
                            return false;
                        }
                        break;
                }
                // Only frames from a successful query reach the cache, because every failing
                // branch above returns before this call.
                this.WriteCache(unitAttr , A0FrameList);
            }

            // The frames are copied into the shared list so the caller can check them with
            // CheckA0Responses after yt returns.
            A0Commands.AddRange(A0FrameList.ToArray());

            //モニタテーブル生成
            var monitorDispTbls = this.CreateMonitorDispTbls(unitAttr, txFrames, A0FrameList, convTable, targetUnitPatternTbls, connectionUnitPatternTbls);
            // Rows come out in the order of A0FrameList, and each row's position is found by
            // matching its frame's first six characters against txFrames.
            file = monitorDispTbls.ToArray();

            // Classic display details are matched using txRxFrames, the request side of the frame
            // pair.
            if (IsClassicDispTarget( unitAttr ))
            {
                if ( this.MonDataFile.Get_UnitGeneration(unitAttr) == this.MonDataFile.UNIT_GENERATION2)
                {
                    this.SetClassicDispByItemNo(unitAttr, txRxFrames , ref file);
                }
                else
                {
                    this.SetClassicDispByFrame(unitAttr, txRxFrames, ref file);
                }
            }

            // データストレージ経由以外の場合は、生成したモニタテーブルをDBに保存する
            if (this.MtNetPack.OpeMode.ConnectDevice != OperateMode.ConnectDeviceType.DataStorage)
            {
                // An empty trend file name means only the master tables are replaced, not the
                // per-trend-file copies.
                this.yt(string.Empty , unitAttr, txRxFrames, txFrames, file);
            }


            return true;
        }

        /// <summary>
        /// Sends one data-identify request per entry of monCommands and expects each response set
        /// to pass validation against the address at the same index, so both arrays need equal
        /// length. A0FrameList gathers all responses in order; a false return leaves it holding
        /// only the frames that passed before the failure.
        /// </summary>
        internal bool yt(int targetUnitAttrIndex, string[] monCommands, string[] sendAddresses,
                                                             out List<string> A0FrameList,
                                                                              MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode
                                                                              = MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationMonitor )
        {

            // A new list is assigned even before the first request, so a caller never sees a null
            // list after a failure.
            A0FrameList = new List<string>();
            bool result = true;
            for (int i = 0; i < monCommands.Length; i++)
            {
                // Each frame gets up to three attempts; the counter restarts for every frame.
                int retry = 0;
                bool workResult = false;
                do
                {
                    // Each MultiPolling call carries a single request, so only Commands[0] is read
                    // from its result.
                    var bralefenCmdSet = this.MtNetPack.MonManager.MultiPolling(new CommandSet(
                                    MnetCommandsGenerator.MtDataIdentifyMonReq(targetUnitAttrIndex,
                                                                                 monCommands[i],
                                                                                 mode
                                                                              )
                                   ) );

                    // The check uses all response commands from that one request against the
                    // expected address for this frame.
                    workResult = MonitorCommandAnalyzer.IsValidRxMonitorValue(bralefenCmdSet.Commands[0].ResponseCommands, sendAddresses[i]);

                    if (workResult)
                    {
                        A0FrameList.AddRange(bralefenCmdSet.Commands[0].ResponseCommands);
                        break;
                    }
                    //G50経由の場合はリトライしない
                    else if (this.MtNetPack.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                    {
                        // Through a G50 a single invalid response ends the whole query, with no
                        // further attempts.
                        return false;
                    }

                    retry++;
                } while (retry < 3);

                // After three failed attempts on one frame the method stops, so frames after it
                // are never requested.
                if (!workResult)
                {
                    return false;
                }
                result &= workResult;
            }

            return result;
        }


        /// <summary>
        /// Batched query. Page 1 of every request command is sent in one MultiPolling. Each reply's
        /// page count (OP[3]) then drives requests for pages 2 to n, split into sets of at most 50.
        /// Every reply must begin with the pattern built from one of the send addresses and the
        /// mode code, and the collected replies must pass validation for every address.
        /// </summary>
        internal bool yu(int targetUnitAttrIndex, string[] monCommands, string[] sendAddresses,
                                                             out List<string> A0FrameList,
                                                                              MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode
                                                                              = MnetCommandsGenerator.EMonitorTargetCommandMonitorMode.OperationMonitor)
        {
            // Starts true and is ANDed with the result for each address at the end, so one failing
            // address makes the result false.
            bool isCompletedMtDataIdentifyMon = true;
            A0FrameList = new List<string>();
            List <string>workResponseCommandsList = new List<string>();
            
            // Copies of the inputs are made so that List.ForEach and List.Find can be used on
            // them.
            var workMonCommands = new List<string>(monCommands);
            var workSendAddresses = new List<string>(sendAddresses);

            //A0コマンド取得
            //1枚目を多重応答で問い合わせる
            var monDataIdentifyMonReq =new CommandSet();
            // The page number 1 is passed explicitly, so this first set asks only for the first
            // page of each request command.
            workMonCommands.ForEach(s => monDataIdentifyMonReq.Add( MnetCommandsGenerator.MtDataIdentifyMonReq(targetUnitAttrIndex, s, 1, mode) ));

            // The replies come back in the order of the requests, and each one is checked before
            // its page count is read.
            var responseMonDataIdentifyMon = this.MtNetPack.MonManager.MultiPolling(monDataIdentifyMonReq);

            //2枚目以降の問い合わせはMNT_DAT_IDT_IDV_CMD_XML_MAX件ごとに分割する
            var monDataIdentifyMonReqList = new List<CommandSet>();
            // The first batch is created and listed before any page is added, so later pages go
            // into the most recently created batch.
            monDataIdentifyMonReq = new CommandSet();
            monDataIdentifyMonReqList.Add(monDataIdentifyMonReq);
            int count = 0;
            foreach( var responseCommand in responseMonDataIdentifyMon.Commands )
            {
                // A request with no reply at all fails the whole query.
                if( !responseCommand.HasResponse() )
                {
                    return false;
                }

                //送信先に対応しない応答の場合は失敗
                string responseCommandString = responseCommand.ResponseCommands[0];
                // The reply's start is compared with each address formatted with the mode code;
                // the first match is taken, and no match means the reply belongs to no requested
                // unit.
                var monCommandString = workSendAddresses.Find( s => responseCommandString.StartsWith(
                                                                                                   string.Format(tv.dgq(), s, (int)mode + 0xA0)) );
                if (string.IsNullOrEmpty(monCommandString))
                {
                    return false;
                }

                // Only the first response of each reply is kept; further responses in the same
                // reply are not used.
                workResponseCommandsList.Add(responseCommandString);

                // The reply is parsed again so its fourth operand can be read as the page count.
                var mnetCommand = new MnetCommand(responseCommandString);

                //２次元データ個数パラメータ解析
                int commandDataNum = int.TryParse( mnetCommand.OP[3], out commandDataNum ) ? commandDataNum : 0;

                //※1枚目は取得済み
                for (int i = 2; i <= commandDataNum; i++)
                {
                    // Page i is requested with the first six characters of the original request,
                    // so those characters must identify the data being paged.
                    monDataIdentifyMonReq.Add(
                                              MnetCommandsGenerator.MtDataIdentifyMonReq(
                                                                                         targetUnitAttrIndex,
                                                                                         responseCommand.RequestCommand.Substring( 0, 6 ),
                                                                                         i,
                                                                                         mode
                                                                                        )
                                             );
                    count++;
                    // Further page requests are grouped into sets of at most
                    // BRALEFEN_DAT_IDT_IDV_CMD_XML_MAX (50). For example, 120 extra pages are sent as
                    // sets of 50, 50 and 20. Because a set is added to the list before it is
                    // filled, the list always holds at least one set, and a set can be empty.
                    if (count >= BRALEFEN_DAT_IDT_IDV_CMD_XML_MAX)
                    {
                        monDataIdentifyMonReq = new CommandSet();
                        monDataIdentifyMonReqList.Add( monDataIdentifyMonReq );
                        count = 0;
                    }
                }
            }

            // The batches are sent one after another, and the replies are appended in batch order
            // after all first pages.
            foreach( var req in monDataIdentifyMonReqList )
            {
                // Each batch goes out as one MultiPolling call, however many requests it holds.
                var bralefenDataIdensityMonRes = this.MtNetPack.MonManager.MultiPolling( req );

                foreach( var responseCommand in bralefenDataIdensityMonRes.Commands )
                {
                    // As in the first round, a missing reply ends the query with false.
                    if( !responseCommand.HasResponse() )
                    {
                        return false;
                    }

                    //送信先に対応しない応答の場合は失敗
                    string responseCommandString = responseCommand.ResponseCommands[0];
                    // The same address-prefix check as for the first pages applies to every later
                    // page.
                    var monCommandString = workSendAddresses.Find( s => responseCommandString.StartsWith(
                        string.Format( tv.dgq(), s, (int)mode + 0xA0 ) ) );
                    if( string.IsNullOrEmpty( monCommandString ) )
                    {
                        return false;
                    }

                    workResponseCommandsList.Add( responseCommandString );
                }
            }

            // Each address must be satisfied by the full collected list, so a page that is missing
            // or invalid for any unit makes the result false.
            workSendAddresses.ForEach(s =>isCompletedMtDataIdentifyMon &= MonitorCommandAnalyzer.IsValidRxMonitorValue(workResponseCommandsList, s));
            // The list is handed out even when the result is false, so callers must check the
            // return value before using it.
            A0FrameList = workResponseCommandsList;

           return isCompletedMtDataIdentifyMon;
        }

        /// <summary>
        /// Sequential query for the data storage route. Each request command's first page is polled
        /// on its own, and its page count is read from OP[3]. Each further page is then polled one
        /// at a time, and every reply must begin with the pattern for one of the send addresses.
        /// Unlike yu, there is no reply-presence check, and the reply string is tested directly.
        /// </summary>
        private bool storageOperationMon(int targetUnitAttrIndex, string[] monCommands, string[] sendAddresses,
                                                             out List<string> A0FrameList,
                                                                              MnetCommandsGenerator.EMonitorTargetCommandMonitorMode mode )
        {
            bool isCompletedMtDataIdentifyMon = true;
            A0FrameList = new List<string>();
            List <string>workResponseCommandsList = new List<string>();

            var workMonCommands = new List<string>(monCommands);
            var  workSendAddresses = new List<string>(sendAddresses);

            //A0コマンド取得
            foreach (var workResponse in workMonCommands)
            {
                // The request for page 1 is built from the unchanged request command; only its
                // RequestCommand and SendAddress are sent.
                var responseCommand = MnetCommandsGenerator.MtDataIdentifyMonReq(targetUnitAttrIndex, workResponse, 1, mode);
                // Polling returns the reply as a single string, which is checked and stored as is.
                var bralefenDataIdentifyMonitorFirstResponseString = this.MtNetPack.MonManager.Polling(responseCommand.RequestCommand, responseCommand.SendAddress);


                //送信先に対応しない応答の場合は失敗
                var monCommandString = workSendAddresses.Find( s => bralefenDataIdentifyMonitorFirstResponseString.StartsWith(
                                                                                                   string.Format(tv.dgq(), s, (int)mode + 0xA0)) );
                // A reply that matches no address ends the query at once, and pages of later
                // request commands are not fetched.
                if (string.IsNullOrEmpty(monCommandString))
                {
                    return false;
                }

                // The first page goes into the list before its further pages, so each request's
                // pages stay together in page order.
                workResponseCommandsList.Add(bralefenDataIdentifyMonitorFirstResponseString);
                // The reply is parsed so its fourth operand gives the page count; a value that
                // does not parse counts as zero and no further pages are requested.
                var mnetCommand = new MnetCommand(bralefenDataIdentifyMonitorFirstResponseString);

                //２次元データ個数パラメータ解析
                int commandDataNum = int.TryParse( mnetCommand.OP[3], out commandDataNum ) ? commandDataNum : 0;

                //※1枚目は取得済み
                for (int i = 2; i <= commandDataNum; i++)
                {
                    // Further pages reuse the first six characters of the page-1 request, with
                    // only the page number changed.
                    var bralefenDataIdentifyMonitorReq = MnetCommandsGenerator.MtDataIdentifyMonReq(
                                                                                                targetUnitAttrIndex,
                                                                                                responseCommand.RequestCommand.Substring( 0, 6 ),
                                                                                                i,
                                                                                                mode
                                                                                              );

                    // Every further page is a separate poll, so a reply with page count n costs n
                    // round trips for that request.
                    var bralefenDataIdentifyMonitorResponseString = this.MtNetPack.MonManager.Polling(bralefenDataIdentifyMonitorReq.RequestCommand, bralefenDataIdentifyMonitorReq.SendAddress);

                    //送信先に対応しない応答の場合は失敗
                    var monCommandStrConfirm = workSendAddresses.Find( s => bralefenDataIdentifyMonitorResponseString.StartsWith(
                                                                                                       string.Format(tv.dgq(), s, (int)mode + 0xA0)) );
                    // The same prefix check applies to every further page; one mismatch fails the
                    // whole query.
                    if (string.IsNullOrEmpty(monCommandStrConfirm))
                    {
                        return false;
                    }

                    workResponseCommandsList.Add(bralefenDataIdentifyMonitorResponseString);
                }
            }

            // The final validation runs per address over the whole list, as in yu.
            workSendAddresses.ForEach(s =>isCompletedMtDataIdentifyMon &= MonitorCommandAnalyzer.IsValidRxMonitorValue(workResponseCommandsList, s));
            A0FrameList = workResponseCommandsList;

            return isCompletedMtDataIdentifyMon;
        }


        /// <summary>
        /// Turns each non-empty frame into display rows via MonitorCommandAnalyzer. The row
        /// position passed along is the 1-based index in sendAddresses of the frame's first six
        /// characters. Rows are appended in frame order.
        /// </summary>
        private List<MonitorDispTbl> CreateMonitorDispTbls(UnitAttribute unitAttribute, string[] sendAddresses, List<string> monParameter, ConvTbl[,] convTable, PatternTbl[] targetUnitPatternTbls, PatternTbl[] compareUnitPatternTbls)
        {
            // Empty or null frames are skipped, so a cache line or DB gap with no text adds no
            // rows.
            List<MonitorDispTbl> monitorDispTbls = new List<MonitorDispTbl>();
            foreach (string parameter in monParameter)
            {
                if (!string.IsNullOrEmpty(parameter))
                {
                    // IndexOf returns -1 when the prefix is not found, so such a frame gets
                    // position 0; a frame shorter than six characters throws at Substring.
                    MonitorDispTbl[] tbl = MonitorCommandAnalyzer.CreateMonitorDisplayTable(parameter, Array.IndexOf(sendAddresses, parameter.Substring(0, 6)) + 1, convTable, targetUnitPatternTbls, compareUnitPatternTbls, unitAttribute, this.MonitorLib.MonitorEdition);
                    monitorDispTbls.AddRange(tbl);
                }
            }

            // The list may be empty when every frame was empty.
            return monitorDispTbls;
        }

        /// <summary>
        /// 旧画面表示情報の設定対象かどうかを判別する。
        /// </summary>
        /// <returns>対象の場合はTrue、対象ではない場合はFalseを返す。</returns>
        private bool IsClassicDispTarget(UnitAttribute unitAttr)
        {
            // The decision rests entirely on the library's classic display setting for this unit.
            if (!this.MonitorLib.JudgeClassicDispEnabled(unitAttr))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region DBなどの情報を取得してモニタテーブルを生成する

        /// <summary>
        /// Reads frames and rows from the unit's master file. For attribute 128 with MSpec 3, a
        /// wind-value monitor frame pair is appended. When trend display is enabled, display
        /// settings come from the conversion tables, chosen by the unit's generation.
        /// </summary>
        private void CreateFromMasterFile(int targetUnitAttrIndex, int[] connectionUnitNos, UnitAttribute unitAttr, OperationMonitorLibrary.FileName targetFileName,
                    out string[] txRxFrames, out string[] txFrames, out MonitorDispTbl[] file)
        {
            // The three loads use the same master name, so the frame arrays and the row table
            // describe the same file.
            txRxFrames = this.MonDataFile.LoadRxModelSelTable(targetFileName.master);

            // txFrames here is the receive-side list, which the conversion-table steps below use
            // to find each row's table number.
            txFrames = this.MonDataFile.LoadRxModelSelTableEM(targetFileName.master);

            file = this.MonDataFile.LoadModelSelTable(targetFileName.master);

            // Only units with attribute code 128 and MSpec 3 get the extra frame pair; other units
            // use the master frames unchanged.
            if (unitAttr.AttributeCode == 128 && unitAttr.MSpec == 3)
            {
                // The frames are added before the conversion tables are applied, so rows whose
                // RxPos1 points at the new last entry can find it.
                this.AddWindValueMon(targetUnitAttrIndex, connectionUnitNos, ref txRxFrames, ref txFrames);
            }

            // 　2世代以降と1世代以前で監視テーブルの参照方法が異なるため分ける
            if (  this.MonitorLib.JudgeTrendDispEnabled(unitAttr )  )
            {
                // Generation 2 units use the conversion table directly; the rest go through the
                // item number tables.
                if (this.MonDataFile.Get_UnitGeneration(unitAttr) == this.MonDataFile.UNIT_GENERATION2)
                {
                    this.ApplyConvTable(unitAttr, txFrames, ref file);
                }
                else
                {
                    this.ApplyConvTableByItemNoTbl(unitAttr, txFrames, ref file);
                }
            }
        }




        /// <summary>
        /// Reads the frames and rows stored for the unit. Trend display settings are then applied
        /// from the conversion table whatever the generation, and classic display details are set
        /// when enabled.
        /// </summary>
        private void CreateFromDatabase(string trendFileName, UnitAttribute unitAttr, ConvTbl[,] convTable, ref string[] txRxFrames, ref string[] txFrames, ref MonitorDispTbl[] file)
        {
            // The DB holds position, name and classic fields, but ApplyConvTable below overwrites
            // the trend fields for rows whose frame is found.
            LoadFromDatabase(trendFileName, unitAttr, convTable, out txRxFrames, out txFrames, out file);
            // Unlike CreateFromMasterFile, the generation is not checked here before applying the
            // conversion table.
            if (this.MonitorLib.JudgeTrendDispEnabled(unitAttr))
            {
                this.ApplyConvTable(unitAttr, txFrames, ref file);
            }

            // Classic display details are matched against the master file using the frames just
            // read from the database.
            if (this.MonitorLib.JudgeClassicDispEnabled(unitAttr))
            {
                if (this.MonDataFile.Get_UnitGeneration(unitAttr) == this.MonDataFile.UNIT_GENERATION2)
                {
                    this.SetClassicDispByItemNo(unitAttr, txRxFrames, ref file);
                }
                else
                {
                    this.SetClassicDispByFrame(unitAttr, txRxFrames, ref file);
                }
            }
        }

        /// <summary>
        /// Rearranges trend display columns, only when trend display is enabled for the unit. Units
        /// needing renumbering get columns renumbered per grid; the rest may have their index items
        /// aligned.
        /// </summary>
        private void AdjustDispPosition( UnitAttribute unitAttr, ref MonitorDispTbl[] file )
        {

            // With trend display disabled the rows keep the columns they were loaded with.
            if( this.MonitorLib.JudgeTrendDispEnabled( unitAttr ) )
            {
                // NeedsColumnRenumber reads the current rows, so it must run after the table is
                // fully built.
                if( this.NeedsColumnRenumber( unitAttr, file ) )
                {
                    this.RenumberColumns( unitAttr, ref file );
                }
                else
                {
                    this.AlignIndexColumns( unitAttr, ref file );
                }
            }
        }

        /// <summary>
        /// Decides whether columns are renumbered per grid. For attribute 128, machine codes 25,
        /// 27, 30, 31 and 136 say yes, and 135 says yes only with type 148. Other machine codes say
        /// yes when any row sits in grid 2 or higher.
        /// </summary>
        private bool NeedsColumnRenumber(UnitAttribute unitAttr, MonitorDispTbl[] file)
        {
            // Attribute codes 129 and 137 are never renumbered, and every attribute code not
            // listed is.
            switch (unitAttr.AttributeCode)
            {
                case 128:
                    switch (unitAttr.KisyuCode)
                    {
                        case 25:
                        case 27:
                        case 30:
                        case 31:
                        case 136:
                            return true;
                        case 135://ERV
                            return (unitAttr.TypeCode == 148 ? true : false);
                        default:
                            // A null table is tolerated here and treated as needing no
                            // renumbering.
                            if (file != null)
                            {
                                return file.Any(monDispTbl => monDispTbl.GridNo >= 2);
                            }
                            return false;
                    }
                case 129:
                case 137:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Decides whether index items are aligned under the SC item when no renumbering took
        /// place. For attribute 128 it mirrors the machine-code cases above; attribute 137 always
        /// aligns, and other codes never do.
        /// </summary>
        private bool NeedsColumnAlign(UnitAttribute unitAttr)
        {
            // Together with NeedsColumnRenumber: an attribute-128 unit of another machine code is
            // aligned when all its rows are in grid 0 or 1, and renumbered otherwise.
            switch (unitAttr.AttributeCode)
            {
                case 128:
                    switch (unitAttr.KisyuCode)
                    {
                        case 25:
                        case 27:
                        case 30:
                        case 31:
                        case 136:
                            return false;
                        case 135://ERV
                            return (unitAttr.TypeCode == 148 ? false : true);
                        default:
                            return true;
                    }
                case 137:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// 指標項目の列位置を揃える
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="file"></param>
        private void AlignIndexColumns( UnitAttribute unitAttr, ref MonitorDispTbl[] file )
        {
            // When alignment is not wanted for the unit, the rows are left as they are.
            if( !this.NeedsColumnAlign( unitAttr ) )
            {
                return;
            }

            // The copy exists only to use List.Find; changes made below go to the shared row
            // objects.
            List< MonitorDispTbl > monDispTbls = new List< MonitorDispTbl >();
            monDispTbls.AddRange( file );

            // The first row with item number 7 (ITEMNO_IC_SC) is the reference; without one
            // nothing is moved.
            MonitorDispTbl refMonDispTbl = monDispTbls.Find( this.IsScItem );
            if( refMonDispTbl == null )
            {
                return;
            }
            // Only displayed rows placed in a grid, with a positive column and a name, are moved.
            foreach( var monDispTbl in file )
            {
                if( monDispTbl.DispEnabled && monDispTbl.GridNo > 0 && monDispTbl.Col > 0 && !string.IsNullOrEmpty( monDispTbl.ItemName ) )
                {
                    // Rows with item number 6 or 7 take the reference row's column; for example,
                    // if the first SC row is in column 4, an SH row in column 2 moves to column 4.
                    if( monDispTbl.ItemNo == this.ITEMNO_IC_SH || monDispTbl.ItemNo == this.ITEMNO_IC_SC )
                    {
                        monDispTbl.Col = refMonDispTbl.Col;
                    }
                }
            }
        }

        /// <summary>
        /// 行ごとに列番号を振り直す
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="file"></param>
        private void RenumberColumns(UnitAttribute unitAttr, ref MonitorDispTbl[] file)
        {
            // One sorted list per grid maps original column to row index, so renumbering follows
            // the original left-to-right order.
            List< SortedList<int, int> > work = new List< SortedList<int, int> >();


            // These hold array indexes: the first index item seen, and the last one seen after it.
            int smallestColidx = 0;
            int biggestColidx = 0;
            for (int i = 0; i < file.Length; i++)
            {
                MonitorDispTbl item = file[i];

                // Rows not displayed, not in a grid, without a positive column or with an empty
                // name are not placed and get column -1 below.
                if ( item.DispEnabled && item.GridNo > 0 && item.Col > 0 && item.ItemName != "" )
                {
                    // The list grows to the row's grid number; for example, a first row with
                    // GridNo 3 creates three lists so work[2] exists.
                    while (work.Count < item.GridNo) { work.Add(new SortedList<int, int>()); }

                    // Only the first index item takes a place in its grid; later index items are
                    // not placed at all.
                    if (IsIndexItem(unitAttr, item.ItemNo)) // 指標項目判定
                    {
                        // A value of 0 means no index item has been placed yet.
                        if (smallestColidx == 0)
                        {
                            if (!(work[item.GridNo - 1].ContainsKey(item.Col)))
                            {
                                work[item.GridNo - 1].Add(item.Col, i);
                            }
                            else
                            {
                                // A second row claiming a taken column in the same grid is pushed
                                // out with column -1.
                                item.Col = -1;
                            }

                            smallestColidx = i;
                        }
                        else
                        {
                            // Each later index item overwrites this, so it ends up holding the
                            // last one.
                            biggestColidx = i;
                        }
                    }
                    else
                    {
                        // Ordinary rows are placed the same way: the first row wins a column, and
                        // later rows with the same column get -1.
                        if (!(work[item.GridNo - 1].ContainsKey(item.Col)))
                        {
                            work[item.GridNo - 1].Add(item.Col, i);
                        }
                        else
                        {
                            item.Col = -1;
                        }
                    }

                    continue;
                }
                // Rows failing the placement test end here with column -1.
                item.Col = -1;
            }

            // Columns are renumbered 1, 2, 3, … in each grid's ascending original column order;
            // for example, columns 2, 5 and 9 in grid 1 become 1, 2 and 3.
            for (int w = 0; w < work.Count; w++)
            {
                for (int k = 0; k < work[w].Count; k++)
                {
                    int idx = work[w].Values[k];
                    // The sorted values are row indexes, so the new column is written straight
                    // into the matching row.
                    file[idx].Col = k + 1;
                }
            }

            // The last index item then takes the first index item's new column, so the pair share
            // one column.
            if (smallestColidx != 0 && biggestColidx != 0 )
            {
                file[biggestColidx].Col = file[smallestColidx].Col;
            }
        }


        /// <summary>
        /// 指標項目のItemNo判断
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        private bool IsIndexItem(UnitAttribute unitAttr, int itemNo)
        {
            // Attribute 128 decides by machine code, 137 uses the FU pair, and every other
            // attribute has no index items.
            switch (unitAttr.AttributeCode)
            {
                case 128:
                    return IsIndexItemOfKisyu(unitAttr, itemNo);
                case 137:
                    return IsFuIndexItem(itemNo);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Machine codes 25, 27, 30, 31 and 136 have no index items. For 135 with a type other than
        /// 148, every item number counts as an index item. For other codes only items 6 and 7 do.
        /// </summary>
        private bool IsIndexItemOfKisyu(UnitAttribute unitAttr, int itemNo)
        {
            switch (unitAttr.KisyuCode)
            {
                case 25:
                case 27:
                case 30:
                case 31:
                case 136:
                    return false;
                case 135://ERV
                    return (unitAttr.TypeCode == 148 ? false : true);
                default:
                    if (itemNo == ITEMNO_IC_SH || itemNo == ITEMNO_IC_SC)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// True only for item numbers 6 and 7.
        /// </summary>
        private bool IsFuIndexItem(int itemNo)
        {
            if (itemNo == ITEMNO_FU_SH || itemNo == ITEMNO_FU_SC)
            {
                return true;
            }

            return false;
        }

        // マスタファイルの旧画面表示情報を、テーブルNoとItemNoが一致する項目に設定する
        private void SetClassicDispByItemNo(UnitAttribute unitAttr, string[] txRxFrames, ref MonitorDispTbl[] file)
        {
            // The master frames and rows are loaded fresh on each call, from the same master name
            // used when building tables.
            OperationMonitorLibrary.FileName masterFileName = this.MonDataFile.GetMonFileName(unitAttr);
            string[] masterTxRxFrames = this.MonDataFile.LoadRxModelSelTable(masterFileName.master);
            MonitorDispTbl[] masterFile = this.MonDataFile.LoadModelSelTable(masterFileName.master);

            // Each row's classic title and coordinates are cleared first, so rows without a master
            // match end up blank.
            foreach (MonitorDispTbl currentFile in file)
            {
                currentFile.ClassicDspTitle = "";
                currentFile.ClassicDspX = 0;
                currentFile.ClassicDspY = 0;

                // Item numbers 0 and 255 never take classic details.
                if (currentFile.ItemNo != 0 && currentFile.ItemNo != 255)
                {
                    foreach (MonitorDispTbl masterTbl in masterFile)
                    {
                        // Both RxPos1 values must point inside their frame arrays; txRxFrames is
                        // used only for this range check.
                        if (currentFile.RxPos1 > 0 && masterTbl.RxPos1 > 0 && currentFile.RxPos1 <= txRxFrames.Length && masterTbl.RxPos1 <= masterTxRxFrames.Length)
                        {
                            // The master row's table number is worked out from its own frame, so
                            // it can be compared with the row's stored conversion table number.
                            int masterTableNo = MonitorCommandAnalyzer.GetTableFile(masterTxRxFrames[masterTbl.RxPos1 - 1], unitAttr);
                            if (currentFile.ItemNo == masterTbl.ItemNo && currentFile.ConvTableFileNo == masterTableNo)
                            {
                                currentFile.ClassicDspTitle = masterTbl.ClassicDspTitle;
                                currentFile.ClassicDspX = masterTbl.ClassicDspX;
                                currentFile.ClassicDspY = masterTbl.ClassicDspY;
                                break;
                            }
                        }
                    }
                }
            }
        }

        // マスタファイルの旧画面表示情報を、受信フレームと受信位置が一致する項目に設定する
        private void SetClassicDispByFrame(UnitAttribute unitAttr, string[] txRxFrames, ref MonitorDispTbl[] file)
        {
            // Same master loads as in SetClassicDispByItemNo, but here existing classic details
            // are not cleared before matching.
            OperationMonitorLibrary.FileName masterFileName = this.MonDataFile.GetMonFileName(unitAttr);
            string[] masterTxRxFrames = this.MonDataFile.LoadRxModelSelTable(masterFileName.master);
            MonitorDispTbl[] masterFile = this.MonDataFile.LoadModelSelTable(masterFileName.master);

            foreach (MonitorDispTbl currentFile in file)
            {
                if (currentFile.ItemNo != 0 && currentFile.ItemNo != 255)
                {
                    foreach (MonitorDispTbl masterTbl in masterFile)
                    {
                        // A match needs the same frame text at each side's RxPos1, plus equal
                        // RxPos2 and DatLen; the first master row that passes wins.
                        if (currentFile.RxPos1 > 0 && masterTbl.RxPos1 > 0 && currentFile.RxPos1 <= txRxFrames.Length && masterTbl.RxPos1 <= masterTxRxFrames.Length
                            && txRxFrames[currentFile.RxPos1 - 1] == masterTxRxFrames[masterTbl.RxPos1 - 1]
                            && currentFile.RxPos2 == masterTbl.RxPos2 && currentFile.DatLen == masterTbl.DatLen)
                        {
                            // With data length 128 the transfer pattern must also match; for other
                            // lengths it is ignored.
                            if (currentFile.DatLen != 128 || currentFile.TrsPtn == masterTbl.TrsPtn)
                            {
                                currentFile.ClassicDspTitle = masterTbl.ClassicDspTitle;
                                currentFile.ClassicDspX = masterTbl.ClassicDspX;
                                currentFile.ClassicDspY = masterTbl.ClassicDspY;
                                break;
                            }
                        }
                    }
                }
            }
        }

        // 監視テーブルの表示情報を設定する（2世代以降）
        private void ApplyConvTable(UnitAttribute unitAttr, string[] txFrames, ref MonitorDispTbl[] file)
        {
            // The table is indexed as [table number, item number], and an entry can be null.
            var convTables = this.MonDataFile.LoadConvTable(unitAttr, this.MonitorLib.MonitorEdition);

            foreach (MonitorDispTbl currentFile in file)
            {
                // Rows whose RxPos1 is outside the frame list are left as they are, not cleared.
                if (currentFile.RxPos1 > 0 && currentFile.RxPos1 <= txFrames.Length)
                {
                    // The table number is worked out from the row's receive frame, not taken from
                    // the stored ConvTableFileNo.
                    int currentTableNo = MonitorCommandAnalyzer.GetTableFile(txFrames[currentFile.RxPos1 - 1], unitAttr);
                    // When the table number or item number is not positive, or no entry exists,
                    // the row is cleared and hidden instead.
                    if (currentTableNo > 0 && currentFile.ItemNo > 0 && convTables[currentTableNo, currentFile.ItemNo] != null)
                    {
                        var convTable = convTables[currentTableNo, currentFile.ItemNo];
                        currentFile.ConvTableFileNo = currentTableNo;
                        currentFile.ItemName = convTable.Name;
                        currentFile.GridNo = convTable.Dsp1PosY;
                        currentFile.Row = 1;
                        currentFile.Col = convTable.Dsp1PosX;
                        currentFile.DispEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.DspFlg, this.MonitorLib.MonitorEdition);
                        currentFile.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphFlg, this.MonitorLib.MonitorEdition);
                        currentFile.TextEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.TextFlg, this.MonitorLib.MonitorEdition);
                        currentFile.ThreshEnabled = convTable.ThreshFlg;
                        currentFile.SpreadDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.SpredDisp, this.MonitorLib.MonitorEdition);
                        currentFile.GraphDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphDisp, this.MonitorLib.MonitorEdition);
                        currentFile.PosY = convTable.Dsp1PosY;
                        currentFile.PosX = convTable.Dsp1PosX;
                    }
                    else
                    {
                        // A cleared row also loses its item number, so classic matching later
                        // skips it.
                        currentFile.ConvTableFileNo = 0;
                        currentFile.ItemNo = 0;
                        currentFile.ItemName = "";
                        currentFile.GridNo = 0;
                        currentFile.Row = 0;
                        currentFile.Col = 0;
                        currentFile.DispEnabled = false;
                        currentFile.GraphEnabled = false;
                        currentFile.TextEnabled = false;
                        currentFile.ThreshEnabled = false;
                        currentFile.SpreadDisp = false;
                        currentFile.GraphDisp = false;

                        // 画面表示しないに設定しているので、'表示座標なし' として 他の座標と被らない値を設定する
                        currentFile.PosY = int.MaxValue;
                        currentFile.PosX = int.MaxValue;
                    }
                }
            }
        }
        
        // 項目番号テーブルから監視テーブルの表示情報を設定する（1世代以前）
        private void ApplyConvTableByItemNoTbl(UnitAttribute unitAttr, string[] txFrames, ref MonitorDispTbl[] file)
        {
            // Two item number tables are loaded: the EM table is searched first and the plain one
            // second.
            var itemNoTbls = this.MonDataFile.LoadItemNoTable(unitAttr, this.MonitorLib.MonitorEdition);
            var highItemNoTbls = this.MonDataFile.LoadItemNoTableEM(unitAttr, this.MonitorLib.MonitorEdition);


            //監視テーブル取得
            var convTables = this.MonDataFile.LoadConvTable(unitAttr, this.MonitorLib.MonitorEdition);
            var convTableHigh = this.MonDataFile.LoadConvTableEM(unitAttr, this.MonitorLib.MonitorEdition);

            // For each row, the EM tables are tried first; when they fail, the row is cleared and
            // filled from the plain tables if a match is found there.
            foreach (MonitorDispTbl currentFile in file)
            {
                //テーブルNoを取得する
                int currentTableNo = -1;
                int currentItemNo = -1;
                bool found = false;
                // A match needs the same frame text at RxPos1, equal data length and RxPos2 one
                // less than the table's position. For example, RxPos2 4 matches RxPos 5.
                foreach (var item in highItemNoTbls)
                {
                    if (currentFile.RxPos1 > 0 && currentFile.RxPos1 <= txFrames.Length && txFrames[currentFile.RxPos1 - 1] == item.RxFrame
                        && currentFile.RxPos2 + 1 == item.RxPos && currentFile.DatLen == item.DatLen)
                    {
                        // With data length 128 a different transfer pattern skips this entry, and
                        // the search goes on to the next one.
                        if (currentFile.DatLen == 128 && currentFile.TrsPtn != item.TrsPtn)
                        {
                            continue;
                        }
                        currentTableNo = MonitorCommandAnalyzer.GetTableFile(txFrames[currentFile.RxPos1 - 1], unitAttr);
                        currentItemNo = item.ItemNo;
                        found = true;
                        break;
                    }
                }


                //テーブルNo、ItemNoから監視テーブルを検索する

                if (found && convTableHigh[currentTableNo, currentItemNo] != null)
                {
                    // Only this branch takes data from the EM conversion table, and it ends the
                    // row's processing with continue.
                    var convTable = convTableHigh[currentTableNo, currentItemNo];
                    // On this high-table path, ConvTableFileNo is set from the table number, and
                    // ItemNo itself is left unchanged.
                    currentFile.ConvTableFileNo = currentTableNo;
                    currentFile.ItemName = convTable.Name;
                    currentFile.GridNo = convTable.Dsp1PosY;
                    currentFile.Row = 1;
                    currentFile.Col = convTable.Dsp1PosX;
                    currentFile.DispEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.DspFlg, this.MonitorLib.MonitorEdition);
                    currentFile.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphFlg, this.MonitorLib.MonitorEdition);
                    currentFile.TextEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.TextFlg, this.MonitorLib.MonitorEdition);
                    currentFile.ThreshEnabled = convTable.ThreshFlg;
                    currentFile.SpreadDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.SpredDisp, this.MonitorLib.MonitorEdition);
                    currentFile.GraphDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphDisp, this.MonitorLib.MonitorEdition);
                    currentFile.PosY = convTable.Dsp1PosY;
                    currentFile.PosX = convTable.Dsp1PosX;

                    // A found EM item without a conversion entry falls through to the plain tables
                    // below.
                    continue;
                }

                //見つからない場合は項目番号テーブルから検索する
                foreach (var item in itemNoTbls)
                {
                    // The plain item number table is matched by the same rules as the EM table.
                    if (currentFile.RxPos1 > 0 && currentFile.RxPos1 <= txFrames.Length && txFrames[currentFile.RxPos1 - 1] == item.RxFrame
                        && currentFile.RxPos2 + 1 == item.RxPos && currentFile.DatLen == item.DatLen)
                    {
                        if (currentFile.DatLen == 128 && currentFile.TrsPtn != item.TrsPtn)
                        {
                            continue;
                        }
                        // A row with RxPos1 99 is tied to table 1 instead of a table worked out
                        // from its frame.
                        if (currentFile.RxPos1 == 99 && currentFile.RxPos2 + 1 == item.RxPos)
                        {
                            currentTableNo = 1;
                            currentItemNo = item.ItemNo;
                            break;
                        }
                        currentTableNo = MonitorCommandAnalyzer.GetTableFile(txFrames[currentFile.RxPos1 - 1], unitAttr);
                        currentItemNo = item.ItemNo;
                        found = true;
                        break;
                    }
                }
                // The row is cleared and hidden before the lookup result is applied, so rows with
                // no match end up blank.
                currentFile.ConvTableFileNo = 0;
                currentFile.ItemNo = 0;
                currentFile.ItemName = "";
                currentFile.GridNo = 0;
                currentFile.Row = 0;
                currentFile.Col = 0;
                currentFile.DispEnabled = false;
                currentFile.GraphEnabled = false;
                currentFile.TextEnabled = false;
                currentFile.ThreshEnabled = false;
                currentFile.SpreadDisp = false;
                currentFile.GraphDisp = false;

                // 画面表示しないに設定しているので、'表示座標なし' として 他の座標と被らない値を設定する
                currentFile.PosY = int.MaxValue;
                currentFile.PosX = int.MaxValue;

                // With a table and an item number found and a conversion entry present, the row is
                // filled from the plain conversion table, including its item number.
                if (currentTableNo > 0 && currentItemNo > 0 && convTables[currentTableNo, currentItemNo] != null)
                {
                    var convTable = convTables[currentTableNo, currentItemNo];

                    //convtableファイルの情報をセット
                    currentFile.ConvTableFileNo = currentTableNo;
                    currentFile.ItemNo = currentItemNo;
                    currentFile.ItemName = convTable.Name;
                    currentFile.GridNo = convTable.Dsp1PosY;
                    currentFile.Row = 1;
                    currentFile.Col = convTable.Dsp1PosX;
                    currentFile.DispEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.DspFlg, this.MonitorLib.MonitorEdition);
                    currentFile.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphFlg, this.MonitorLib.MonitorEdition);
                    currentFile.TextEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable.TextFlg, this.MonitorLib.MonitorEdition);
                    currentFile.ThreshEnabled = convTable.ThreshFlg;
                    currentFile.SpreadDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.SpredDisp, this.MonitorLib.MonitorEdition);
                    currentFile.GraphDisp = MonitorCommandAnalyzer.CheckEnabled(convTable.GraphDisp, this.MonitorLib.MonitorEdition);
                    currentFile.PosY = convTable.Dsp1PosY;
                    currentFile.PosX = convTable.Dsp1PosX;
                }

            }
        }

        // 風量運転監視の電文を追加する
        private void AddWindValueMon( int targetUnitAttrIndex, int[] connectionUnitNos, ref string[] txRxFrames, ref string[] txFrames )
        {
            // 風量運転監視追加
            string[] newTxRxFrames = new string[txRxFrames.Length + 1];
            // The arrays are one entry longer, with the wind-value frames added at the end, so
            // existing RxPos1 values still point at the same frames.
            Array.Copy(txRxFrames, newTxRxFrames, txRxFrames.Length);
            newTxRxFrames[txRxFrames.Length] = MnetSendCommands.WindValueMon;
            txRxFrames = newTxRxFrames;

            // 風量運転監視追加
            string[] newTxFrames = new string[txFrames.Length + 1];
            Array.Copy(txFrames, newTxFrames, txFrames.Length);
            newTxFrames[txFrames.Length] = MnetRecieveCommands.WindValueMon;
            txFrames = newTxFrames;
        }

        /// <summary>
        /// キャッシュファイルパスの作成
        /// </summary>
        /// <param name="unitAttr"></param>
        private string GetCachePath( UnitAttribute unitAttr )
        {
            // The file name is the formatted attribute string from cof, inside the data-identity
            // cache directory.
            string cacheName = cof(unitAttr);

            // フォルダ格納型になったため
            return Path.Combine( BralefenFile.BralefenDataIdentityCacheDirectory, cacheName);
        }


        /// <summary>
        /// Predicate for List.Find in AlignIndexColumns: true when the row's item number is 7.
        /// </summary>
        private bool IsScItem( MonitorDispTbl parameter )
        {
            return parameter.ItemNo == ITEMNO_IC_SC;
        }

        /// <summary>
        /// Stores a frame list and display rows for the unit key and its two software versions,
        /// replacing what was there. txRxFrames goes to TxFrame and txFrames to RxFrame, the same
        /// mapping LoadFromDatabase reads back. With a trend file name, both sets are also written
        /// under that file and the unit's address.
        /// </summary>
        internal void yt(string trendFileName, UnitAttribute unitAttr, string[] txRxFrames, string[] txFrames, MonitorDispTbl[] file)
        {
            // txFrames needs at least as many entries as txRxFrames, because it is read at the
            // same indexes.
            var reqMonDspMasterModels = new List< MonTxRxFrameModel >();

            for (int i = 0; i < txRxFrames.Length; i++)
            {

                MonTxRxFrameModel reqMonDspMasterModel = new MonTxRxFrameModel();
                reqMonDspMasterModel.UnitKey = this.MonitorLib.MakeUnitKeyString(unitAttr);
                reqMonDspMasterModel.SWVer1 = unitAttr.SoftwareVersion;
                reqMonDspMasterModel.SWVer2 = unitAttr.SubSoftwareVersion;
                // Frame numbers are 1-based; LoadFromDatabase uses them to put each frame back at
                // index No - 1.
                reqMonDspMasterModel.No = (short)( i + 1 );
                reqMonDspMasterModel.TxFrame = txRxFrames[i];
                reqMonDspMasterModel.RxFrame = txFrames[i];
                reqMonDspMasterModel.Updated = DateTime.Now;

                reqMonDspMasterModels.Add(reqMonDspMasterModel);
            }

            // Existing rows for this key and versions are deleted before the new set is written,
            // so the stored list matches this call exactly.
            this.MtNetPack.DBManager.MonTxRxFrame.Delete(this.MonitorLib.MakeUnitKeyString(unitAttr), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion);
            this.MtNetPack.DBManager.MonTxRxFrame.Set(reqMonDspMasterModels);

            //DB
            var emamodels = new List<MonDspMasterModel>();
            // Every row is stored, including hidden ones, with its numeric fields narrowed to
            // short.
            for (int i = 0; i < file.Length; i++)
            {
                MonDspMasterModel emamodel = new MonDspMasterModel();
                emamodel.UnitKey = this.MonitorLib.MakeUnitKeyString(unitAttr);
                emamodel.SWVer1 = unitAttr.SoftwareVersion;
                emamodel.SWVer2 = unitAttr.SubSoftwareVersion;
                // The stored table number and item number are what LoadFromDatabase later uses as
                // conversion table indexes.
                emamodel.TableNo = (short)( file[i].ConvTableFileNo );
                emamodel.ItemNo = (short)( file[i].ItemNo );
                emamodel.Name = file[i].ClassicDspTitle;
                emamodel.TrendName = file[i].ItemName;
                emamodel.RxPos1 = (short)( file[i].RxPos1 );
                emamodel.RxPos2 = (short)( file[i].RxPos2 );
                emamodel.DatLen = (short)( file[i].DatLen );
                emamodel.TrsPtn = (short)( file[i].TrsPtn );
                emamodel.DspTblNo = (short)( file[i].DspTblNo );
                emamodel.DspResX = (short)( file[i].ClassicDspX );
                emamodel.DspResY = (short)( file[i].ClassicDspY );
                emamodel.Trend1DspY = (short)( file[i].Row );
                emamodel.Trend1DspX = (short)( file[i].Col );
                emamodel.Updated = DateTime.Now;
                emamodel.GridNo = (short)( file[i].GridNo );
                emamodels.Add( emamodel );
            }

            // The display rows are replaced the same way as the frames: delete by key and
            // versions, then set.
            this.MtNetPack.DBManager.MonDspMaster.Delete(this.MonitorLib.MakeUnitKeyString(unitAttr), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion);
            this.MtNetPack.DBManager.MonDspMaster.Set(emamodels);

            // The per-trend-file copy is written only when a trend file name is given.
            if (!string.IsNullOrEmpty(trendFileName))
            {
                this.MtNetPack.DBManager.TxRxData.SetMonDspMaster(trendFileName, unitAttr.Address, emamodels);
                this.MtNetPack.DBManager.TxRxData.SetMonTxRxFrame(trendFileName, unitAttr.Address, reqMonDspMasterModels);
            }
        }

        //モニタテーブル取得（テーブルNo、テーブル有無判定以外はすべてDBにアクセスするバージョン）
        private void LoadFromDatabase(string trendFileName, UnitAttribute unitAttr, ConvTbl[,] convTable, out string[] txRxFrames, out string[] txFrames, out MonitorDispTbl[] file)
        {
            //DBから監視テーブルに必要な情報を取得
            var dbfiles = this.MtNetPack.DBManager.TxRxData.GetMonTxRxFrame(trendFileName, unitAttr.Address, this.MonitorLib.MakeUnitKeyString(unitAttr), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion);

            // When the trend file holds no frames for the unit, the master frame table for the
            // same key and versions is used instead.
            if (dbfiles.Count == 0)
            {
                dbfiles = this.MtNetPack.DBManager.MonTxRxFrame.Get( this.MonitorLib.MakeUnitKeyString( unitAttr ), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion );
            }

            // These lists are filled by frame number, so rows can arrive in any order.
            List<string> rxFrame = new List<string>();
            List<string> txFrame = new List<string>();

            for (int i = 0; i < dbfiles.Count; i++)
            {
                // The lists grow with nulls up to the frame number; for example, rows No 1 and No
                // 3 give three entries with index 1 left null.
                if (rxFrame.Count < dbfiles[i].No)
                {
                    rxFrame.AddRange( new string[dbfiles[i].No - rxFrame.Count]);
                    txFrame.AddRange( new string[dbfiles[i].No - txFrame.Count]);
                }

                // TxFrame returns to txRxFrames and RxFrame to txFrames, undoing the mapping used
                // when the rows were stored.
                rxFrame[dbfiles[i].No - 1] = dbfiles[i].TxFrame;
                txFrame[dbfiles[i].No - 1] = dbfiles[i].RxFrame;
            }

            txRxFrames = rxFrame.ToArray();
            txFrames = txFrame.ToArray();

            //DBから監視テーブルに必要な情報を取得
            var highFiles = new List<MonitorDispTbl>();

            // Display rows follow the same fallback: trend-file rows first, then the master table.
            var dbMonDspMas = this.MtNetPack.DBManager.TxRxData.GetMonDspMaster(trendFileName, unitAttr.Address, this.MonitorLib.MakeUnitKeyString(unitAttr), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion);

            if (dbMonDspMas.Count == 0)
            {
                dbMonDspMas = this.MtNetPack.DBManager.MonDspMaster.Get(this.MonitorLib.MakeUnitKeyString(unitAttr), unitAttr.SoftwareVersion, unitAttr.SubSoftwareVersion);
            }

            // Each stored row becomes a display row; SpreadDisp, GraphDisp, PosX and PosY are not
            // set here.
            for (int i = 0; i < dbMonDspMas.Count; i++)
            {
                MonitorDispTbl reqFile = new MonitorDispTbl();
                reqFile.ConvTableFileNo = dbMonDspMas[i].TableNo;
                reqFile.ItemNo = dbMonDspMas[i].ItemNo;
                reqFile.ItemName = dbMonDspMas[i].TrendName;
                reqFile.RxPos1 = dbMonDspMas[i].RxPos1;
                reqFile.RxPos2 = dbMonDspMas[i].RxPos2;
                reqFile.DatLen = dbMonDspMas[i].DatLen;
                reqFile.TrsPtn = dbMonDspMas[i].TrsPtn;
                reqFile.DspTblNo = dbMonDspMas[i].DspTblNo;
                reqFile.ClassicDspX = dbMonDspMas[i].DspResX;
                reqFile.ClassicDspY = dbMonDspMas[i].DspResY;
                reqFile.ClassicDspTitle = dbMonDspMas[i].Name;
                reqFile.Row = dbMonDspMas[i].Trend1DspY;
                reqFile.Col = dbMonDspMas[i].Trend1DspX;
                reqFile.GridNo = dbMonDspMas[i].GridNo;
                // The enable flags come from the conversion table entry for the stored table and
                // item numbers; a missing entry turns all four flags off.
                if (convTable[reqFile.ConvTableFileNo, reqFile.ItemNo] != null)
                {
                    reqFile.DispEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable[reqFile.ConvTableFileNo, reqFile.ItemNo].DspFlg, this.MonitorLib.MonitorEdition);
                    reqFile.GraphEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable[reqFile.ConvTableFileNo, reqFile.ItemNo].GraphFlg, this.MonitorLib.MonitorEdition);
                    reqFile.TextEnabled = MonitorCommandAnalyzer.CheckEnabled(convTable[reqFile.ConvTableFileNo, reqFile.ItemNo].TextFlg, this.MonitorLib.MonitorEdition);
                    reqFile.ThreshEnabled = convTable[reqFile.ConvTableFileNo, reqFile.ItemNo].ThreshFlg;
                }
                else
                {
                    reqFile.DispEnabled = false;
                    reqFile.GraphEnabled = false;
                    reqFile.TextEnabled = false;
                    reqFile.ThreshEnabled = false;
                }
               
                highFiles.Add(reqFile);
            }

            // Rows keep the database's order.
            file = highFiles.ToArray();
        }
        #endregion

        #endregion


        #region キャッシュファイル

        /// <summary>
        /// Reads cached data-identify frames for the unit. The cache is used only if the unit
        /// allows it and the file exists and can be read. Its first line must equal the file's own
        /// name without extension and its last line must be "OK". The lines between them are the
        /// frames.
        /// </summary>
        private bool TryReadCache(UnitAttribute unitAttr, out List<string> A0FrameList)
        {
            A0FrameList = new List<string>();
            // When the unit does not allow the cache, the result is a miss with an empty list.
            if (!unitAttr.IUnitEnables.CanBralefenDataIdentityCache())
            {
                return false;
            }

            // The path is built the same way WriteCache builds it, so the header check below
            // compares like with like.
            var path = this.GetCachePath(unitAttr);

            if(!File.Exists(path))
            {
                return false;
            }

            // Empty lines are dropped by the split, so blank lines anywhere in the file are
            // ignored.
            List<string> rows = new List<string>();
            try
            {
                using ( var fr = new FCReader( path ) )
                {
                    // The whole file is read at once and split on Environment.NewLine, matching
                    // the WriteLine calls used when writing.
                    rows = fr.ReadLineAll().Split( new string[]{ Environment.NewLine},StringSplitOptions.RemoveEmptyEntries).ToList();

                }
            }
            catch(Exception ex)
            {
                // 読み込みに失敗した場合はログに記録し、キャッシュなしとして扱う
                var logger = LogManager.GetLogOutputInstance(LogType.Process);
                // A read failure is logged with the message and stack trace and then treated as no
                // cache.
                logger.OutputLog(string.Format((string)tv.gws(), ex.Message, tv.gwt(), ex.StackTrace));
                return false;
            }

            // A file renamed or copied under another name fails this header check and is treated
            // as no cache.
            if(rows.Count == 0 || string.Compare(rows.First(), Path.GetFileNameWithoutExtension(path)) != 0)
            {
                return false;
            }
            // The header line is dropped so only the frames and the marker remain.
            rows.Remove(rows.First());

            // A missing marker means the write did not finish, so the frames are not trusted.
            if (rows.Count == 0 || string.Compare(rows.Last(), CACHE_FILE_OK) != 0)
            {
                return false;
            }
            // With header and marker removed, what remains is the frame list; a file with nothing
            // between them gives a hit with an empty list.
            rows.Remove(rows.Last());

            A0FrameList = rows;
            return true;
        }

        /// <summary>
        /// Writes the frames as header, one frame per line, then the "OK" marker. It does nothing
        /// when the unit does not allow the cache.
        /// </summary>
        private void WriteCache(UnitAttribute unitAttr, List<string> A0FrameList)
        {
            // Same gate as TryReadCache, so a unit that cannot read a cache never writes one.
            if (!unitAttr.IUnitEnables.CanBralefenDataIdentityCache())
            {
                return;
            }

            // The directory is created on demand, and FileMode.Create overwrites an existing cache
            // file.
            var path = this.GetCachePath(unitAttr);
            try
            {
                //ディレクトリがなければ作る
                if (!Directory.Exists(Path.GetDirectoryName(path))) { Directory.CreateDirectory(Path.GetDirectoryName(path)); }
                // FCWriter writes the lines; the marker is written last, after every frame.
                using( var sw = new FCWriter( path, FileMode.Create, FileAccess.Write ) )
                {
                    // The header is the file name without extension, which TryReadCache compares
                    // with the first line.
                    sw.WriteLine( Path.GetFileNameWithoutExtension( path ) );
                    A0FrameList.ForEach( row => sw.WriteLine( row ) );
                    // An IO failure is ignored; any other failure deletes the file so it cannot be
                    // read back.
                    sw.WriteLine( CACHE_FILE_OK );
                }
            }
            catch(IOException)
            {
                //書き込めない場合は何もしない
            }
            catch(Exception)
            {
                //不完全なキャッシュを残さないよう削除する
                File.Delete(path);
            }
        }
        #endregion
        #endregion
    }
}
