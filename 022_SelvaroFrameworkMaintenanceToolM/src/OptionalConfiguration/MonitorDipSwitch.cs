/*
 * Works out which kind of switch board a unit on the network carries, reads that board's DIP
 * switch positions, and writes them to a CSV-style text file. A caller first passes a unit address
 * to GetBoardKind, which branches on the unit's attribute code and, for some units, polls the unit
 * for a pair of board codes. The resulting BoardKind goes to SendDipSwitchMonitor, which chooses
 * the matching request and parser and returns a timestamped MonitorDipSwitchModel, or null. The
 * OutputText overloads then take that model, plus an optional DOAS model, build a file path and
 * write summary rows, a header row and one row per visible switch group. All polling goes through
 * the library object passed to the constructor. The static extension class turns a BoardKind into
 * a display name.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// ディップスイッチモニタ
    /// </summary>
    public class MonitorDipSwitch
    {
        #region 定数、変数

        /// <summary>CSV用３列連結文字</summary>
        private const string CSV_DELIMITER = ",";

        /// <summary>ファイル名</summary>
        public const string FILENAME_CSV = "DipSWMonitor_{0}.csv";

        #endregion 定数、変数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">汎用ライブラリクラス</param>
        public MonitorDipSwitch(MainteToolNetLibrary mtNetPack)
        {
            // Every detection and monitor method reads MtNetPack.UnitAttributeInfo or sends
            // through MtNetPack.MonManager, so this object must be set before any of them is
            // called. The constructor stores it without checking it.
            MtNetPack = mtNetPack;
        }

        #region Mnetライブラリプロパティ

        /// <summary>Mnetライブラリ</summary>
        private MainteToolNetLibrary MtNetPack { get; set; }

        #endregion

        #region 機種からのモニタ基板を取得

        /// <summary>
        /// 機種からのモニタ基板を取得
        /// </summary>
        /// <param name="targetUnitAddress">対象アドレス</param>
        /// <returns>モニタ基板</returns>
        public BoardKind GetBoardKind(int targetUnitAddress)
        {
            // The attribute code chooses a detection route. Some routes return a fixed kind with
            // no traffic, some decide from cached attribute fields, and some poll the unit. Any
            // code not listed gives Invalid, which SendDipSwitchMonitor then turns into a null
            // model.
            switch (MtNetPack.UnitAttributeInfo[targetUnitAddress].AttributeCode)
            {
                case 131: //Mr.Slim(80形)
                case 155: //Mr.Slim2(32～100形)
                    // Both attribute codes share one routine. That routine may still return
                    // Invalid, depending on the unit's KisyuCode and on what the unit reports.
                    return getBoardKindMrSlim2(targetUnitAddress);
                case 128: //K制御室内機
                    return GetBoardKindForKimukoh(targetUnitAddress);
                case 167: //HBC親機
                case 168: //HBC子機
                    return GetBoardKindForHBC(targetUnitAddress);
                case 169: //ハイドロCITY-MULTI室内機
                    // The hydro indoor unit needs no query here. Its switches are read later by
                    // getDipSWMonitorForVrfHydro.
                    return BoardKind.Hydro_MAIN;
                case 132: //BCBS
                    return GetBoardKindForBCBS(targetUnitAddress);
                case 166: //HRファン
                    // Code 166 maps straight to BCBS. Code 132 first needs a version reply that
                    // confirms BCBS.
                    return BoardKind.BCBS;
                case 193: //BU/BU2
                    return BoardKind.BU;
                case 192: //AU
                    return BoardKind.AU;
                case 137: //FU
                    return GetBoardKindForFU(targetUnitAddress);
                case 129: //LC
                    return GetBoardKindForLC(targetUnitAddress);
                case 176: //MX（CityMulti）
                case 178: //MX（Mr.Slim）
                    return GetBoardKindForNewChiller(targetUnitAddress);
                default:
                    return BoardKind.Invalid;
            }
        }

        /// <summary>
        /// Mr.Slim2形状 モニタ基板の取得 
        /// </summary>
        /// <param name="targetAdr">アドレス</param>
        /// <returns>基板種別</returns>
        private BoardKind getBoardKindMrSlim2(int targetAdr)
        {
            // Units whose KisyuCode lies in 64..79, both ends included, are rejected before any
            // request is sent. For example, KisyuCode 70 returns Invalid at once, while 63 or 80
            // go on to polling.
            UnitAttribute unitAttribute = MtNetPack.UnitAttributeInfo[targetAdr];
            if (64 <= unitAttribute.KisyuCode && unitAttribute.KisyuCode <= 79)
            {
                return BoardKind.Invalid;
            }

            int boardKind;
            int alwaysValue;
            // The older memory DIP switch request is always sent first. Its reply decides whether
            // the newer request format is used.
            SessionInfo sessionInfo = MnetCommandsGenerator.MemoryDipSWMonReq(targetAdr);
            string response = MtNetPack.MonManager.Polling(sessionInfo.RequestCommand, sessionInfo.SendAddress);

            // A null or empty reply, or one whose upper-cased text lacks the expected prefix,
            // falls to the else branch. That branch parses the same first reply with the older
            // layout.
            if (!string.IsNullOrEmpty(response) && response.ToString().ToUpper().StartsWith(MnetRecieveCommands.MemoryMon + tv.dae()))
            {
                SessionInfo newSessionInfo = MnetCommandsGenerator.NewMemoryDipSWMonReq(targetAdr);
                // The second request goes to the send address taken from the first session, not
                // from newSessionInfo.
                response = MtNetPack.MonManager.Polling(newSessionInfo.RequestCommand, sessionInfo.SendAddress);
                // The analyzer's result code is not checked here. Whatever values it places in
                // boardKind and alwaysValue go straight into the newer lookup table.
                MnetCommandsAnalyzer.NewMemoryDipSWMonRes(response, out boardKind, out alwaysValue);
                return getBoardKind33(boardKind, alwaysValue);
            }
            else
            {
                // The reply may be null or empty at this point. The out values the analyzer leaves
                // then decide the kind through the older table.
                MnetCommandsAnalyzer.MemoryDipSWMonRes(response, out boardKind, out alwaysValue);
                return getBoardKind(boardKind, alwaysValue);
            }
        }

        /// <summary>
        /// メモリディップスイッチモニタで基板種類を取得
        /// </summary>
        /// <param name="targetAdr">アドレス</param>
        /// <param name="boardKind">基板種類</param>
        /// <param name="alwaysValue">わからない値</param>
        private void getBoardKind(int targetAdr, out int boardKind, out int alwaysValue)
        {
            // Sends the older memory DIP switch request and parses the reply into the two codes in
            // one step. It returns no BoardKind and ignores the analyzer's result code. The
            // chiller fallback in GetBoardKindForNewChiller uses it.
            SessionInfo sessionInfo = MnetCommandsGenerator.MemoryDipSWMonReq(targetAdr);
            MnetCommandsAnalyzer.MemoryDipSWMonRes(MtNetPack.MonManager.Polling(sessionInfo.RequestCommand, sessionInfo.SendAddress), out boardKind, out alwaysValue);
        }

        /// <summary>
        /// 基盤の基本をモニタ
        /// </summary>
        /// <param name="boardKind">基盤種類</param>
        /// <param name="alwaysValue">種類がわからない値</param>
        /// <returns>基盤種類 見つからない場合はinvalid</returns>
        private BoardKind getBoardKind(int boardKind, int alwaysValue)
        {
            // The first code selects a sub-table and the second code selects the entry in it. For
            // example, (0x33, 0x39) goes to getBoardKind35 and yields MAIN05. (0x31, 0x36) also
            // yields MAIN05, through getBoardKind34. A first code outside 0x30..0x37, or 0x32,
            // gives Invalid.
            switch (boardKind)
            {
                case 0x30: return GetBoardKindSpecial(alwaysValue);                                                        //MAIN02/MAIN05 オフィスタイプ専用モニタ
                case 0x31: return getBoardKind34(alwaysValue);                                                             //MAIN04S/MAIN05
                case 0x33: return getBoardKind35(alwaysValue);                                                             //ビル用マルチ室内ユニット基板 MAIN04S/MAIN05
                case 0x34: return getBoardKind36(alwaysValue);                                                             //ビル用マルチ室内ユニット基板 MAIN06
                case 0x35: return getBoardKind37(alwaysValue);                                                             //ビル用マルチ室内ユニット基板 MAIN07
                case 0x36: return getBoardKind38(alwaysValue);                                                             //ビル用マルチ室内ユニット基板 MAIN08
                case 0x37: return getBoardKind39(alwaysValue);                                                             //ビル用マルチ室内ユニット基板 MAIN09
                default: return BoardKind.Invalid;
            }
        }

        /// <summary>
        /// 基板の四種の値をから種類を取得
        /// </summary>
        /// <param name="boardKind">基盤の種類</param>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>基盤の種類 基盤がない場合はinvalid</returns>
        private BoardKind getBoardKind33(int boardKind, int alwaysValue)
        {
            // Used when the newer request format answered. Every listed first code needs a second
            // code of 48 (0x30). For example, (0x34, 48) gives MAIN12, (0x31, 48) gives MAIN10,
            // and (0x34, 49) stays Invalid.
            BoardKind kind = BoardKind.Invalid;
            switch (boardKind)
            {
                case 0x31:
                    if (alwaysValue == 48) kind = BoardKind.MAIN10;
                    break;
                case 0x32:
                    if (alwaysValue == 48) kind = BoardKind.MAIN10;
                    break;
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                    if (alwaysValue == 48) kind = BoardKind.MAIN12;
                    break;
                default:
                    kind = BoardKind.Invalid;
                    break;
            }
            return kind;
        }

        /// <summary>
        /// オフィスタイプ専用モニタ
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>オフィスタイプ専用モニタ MAIN02orMAIN05 見つからない場合は invalid</returns>
        private static BoardKind GetBoardKindSpecial(int alwaysValue)
        {
            // Reached for first code 0x30. Second codes 0x31 and 0x32 give MAIN02, 0x38 gives
            // MAIN05, and any other value gives Invalid.
            switch (alwaysValue)
            {
                case 0x31:
                case 0x32:
                    return BoardKind.MAIN02;
                case 0x38:
                    return BoardKind.MAIN05;
                default:
                    return BoardKind.Invalid;
            }
        }

        /// <summary>
        /// Mr.Slim2形状 モニタ基板の取得
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>MAIN04SorMAIN05 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind34(int alwaysValue)
        {
            // Reached for first code 0x31. Second code 0x30 gives MAIN04S and 0x36 gives MAIN05.
            // Other values give Invalid.
            switch (alwaysValue)
            {
                case 0x30: return BoardKind.MAIN04S;
                case 0x36: return BoardKind.MAIN05;
                default:
                    return BoardKind.Invalid;
            }
        }

        /// <summary>
        /// ビル用マルチ室内ユニット基板
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>ビル用マルチ室内ユニット基板 MAIN04SorMAIN05 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind35(int alwaysValue)
        {
            // Reached for first code 0x33. Here 0x31 gives MAIN04S, while 0x30 and 0x39 both give
            // MAIN05.
            switch (alwaysValue)
            {
                case 0x31:
                    return BoardKind.MAIN04S;
                case 0x30:
                case 0x39:
                    return BoardKind.MAIN05;
                default:
                    return BoardKind.Invalid;
            }
        }

        /// <summary>
        /// ビル用マルチ室内ユニット基板
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>ビル用マルチ室内ユニット基板 MAIN06 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind36(int alwaysValue)
        {
            // Reached for first code 0x34. For example, (0x34, 0x32) gives MAIN06 and (0x34, 0x33)
            // gives Invalid.
            return (alwaysValue == 0x31 || alwaysValue == 0x32) ? BoardKind.MAIN06 : BoardKind.Invalid;
        }

        /// <summary>
        /// ビル用マルチ室内ユニット基板
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>ビル用マルチ室内ユニット基板 MAIN07 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind37(int alwaysValue)
        {
            // Reached for first code 0x35, accepting 0x33 or 0x34. Second code 0x34 also appears
            // in getBoardKind38, with a different result.
            return (alwaysValue == 0x33 || alwaysValue == 0x34) ? BoardKind.MAIN07 : BoardKind.Invalid;
        }

        /// <summary>
        /// ビル用マルチ室内ユニット基板
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>ビル用マルチ室内ユニット基板 MAIN08 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind38(int alwaysValue)
        {
            // Reached for first code 0x36. The same second code yields a different board here than
            // under 0x35, so the first code must be matched before the second.
            return (alwaysValue == 0x34 || alwaysValue == 0x35) ? BoardKind.MAIN08 : BoardKind.Invalid;
        }

        /// <summary>
        /// ビル用マルチ室内ユニット基板
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>ビル用マルチ室内ユニット基板 MAIN09 見つからない場合は Invalid</returns>
        private static BoardKind getBoardKind39(int alwaysValue)
        {
            // Reached for first code 0x37. For example, (0x37, 0x35) gives MAIN09 and (0x37, 0x31)
            // gives Invalid.
            return (alwaysValue == 0x32 || alwaysValue == 0x35) ? BoardKind.MAIN09 : BoardKind.Invalid;
        }

        /// <summary>
        /// K制御室内機の基板種類取得
        /// </summary>
        /// <param name="targetAdr">対象アドレス</param>
        /// <returns>基板種類</returns>
        private BoardKind GetBoardKindForKimukoh(int targetAdr)
        {
            UnitAttribute unitAttribute = MtNetPack.UnitAttributeInfo[targetAdr];
            // The checks run in a fixed order, and the first one that matches wins. The DOAS kind
            // is returned only when the development option is on. Otherwise a DOAS unit goes on to
            // the later checks.
            if (Options.IsDevelop && unitAttribute.IsDOAS())
            {
                return BoardKind.IndoorUnitDOAS;
            }
            if (unitAttribute.IsKimukoh())
            {
                return BoardKind.IndoorUnit;
            }
            if (unitAttribute.IsHVRFIC())
            {
                return BoardKind.IndoorUnit;
            }
            // An Mds unit is rejected only after the Kimukoh and HVRFIC checks. A unit that passes
            // one of those earlier checks returns IndoorUnit before this one is reached.
            if (unitAttribute.IsMds())
            {
                return BoardKind.Invalid;
            }

            // These KisyuCode values end detection as Invalid before any TypeCode test or polling.
            switch (MtNetPack.UnitAttributeInfo[targetAdr].KisyuCode)
            {
                case 0x0C: /*機種コードがFSの室内機*/
                case 0x51: /*手元リモコン*/
                case 0x52: /*小型無線リモコン*/
                case 0x70: /*お知らせボード*/
                case 0x71: /*全熱交換器制御システム*/
                case 0x72: /*換気*/
                case 0x73: /*空調*/
                case 0x74: /*冷凍*/
                case 0x75: /*天吊型APP*/
                case 0x78: /*KPI AHU*/
                    return BoardKind.Invalid;
            }

            // Any TypeCode below 0x40 is rejected here, so the switch below only sees codes 0x40
            // and above.
            if (MtNetPack.UnitAttributeInfo[targetAdr].TypeCode < 0x40) return BoardKind.Invalid;

            switch (MtNetPack.UnitAttributeInfo[targetAdr].TypeCode)
            {
                // TypeCode 0x7F gives FU even though the unit's attribute code routed it here and
                // not to GetBoardKindForFU.
                case 0x7F: return BoardKind.FU;  //FU
                case 0x48: //Slim外気
                case 0x49: //ZIU漏電リレーフラグ
                case 0x58: //PC-ALMB100JE
                case 0x60: //MCC-1000
                    return BoardKind.Invalid;
            }

            // MCode starts at 0 so that a unit which does not answer still gets a defined value.
            // isModel(0) is false, so a silent unit ends up as IndoorUnit.
            UnitAtrInfo atrInfo = new UnitAtrInfo() { MCode = 0 };
            CommandSet command = new CommandSet();
            command.Add(MnetCommandsGenerator.UnitAtrMonReq(targetAdr));
            CommandSet resCommands = MtNetPack.MonManager.MultiPolling(command);
            // Only the first reply to the single queued request is parsed. With no reply, atrInfo
            // keeps the preset MCode of 0.
            if (resCommands.Commands[0].ResponseCommands.Count > 0)
            {
                MnetCommandsAnalyzer.UnitAtrMonRes(resCommands[0].ResponseCommands[0], out atrInfo);
            }

            // For example, an MCode of 0xa2 gives IndoorUnit8Pole, while an MCode of 0x90 gives
            // IndoorUnit.
            if (isModel(atrInfo.MCode))
            {
                return BoardKind.IndoorUnit8Pole;
            }

            return BoardKind.IndoorUnit;
        }

        /// <summary>
        /// 機種判定
        /// </summary>
        /// <param name="modelCode">機種コード</param>
        /// <returns>True:8PⅡ</returns>
        private bool isModel(int modelCode)
        {
            // Returns true for four model codes only. Every other value, including the default 0,
            // returns false.
            switch (modelCode)
            {
                case 0xa1:  /*4方向天カセ１バンク 8形Ⅱ*/
                case 0xa2:  /*4方向天カセ１バンク 10～15/20形Ⅱ*/
                case 0xa5:  /*コンパクト1方向天カセ 8越*/
                case 0xa8:  /*1方向天カセV 8越*/
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// HBC基板仕様の取得
        /// </summary>
        /// <param name="targetAdr">モニタ対象</param>
        /// <returns>有効な結果：HY_M01orHBC</returns>
        private BoardKind GetBoardKindForHBC(int targetAdr)
        {
            // Decided from cached attribute data alone, with no request sent. Vertical HBC units
            // get the HY_M01 layout, and all others get HBC.
            if (MtNetPack.UnitAttributeInfo[targetAdr].IsHbcVertical())
            {
                return BoardKind.HY_M01;
            }
            return BoardKind.HBC;
        }

        /// <summary>
        /// BCBS基板仕様の取得
        /// </summary>
        /// <param name="targetAdr">モニタ対象のアドレス</param>
        /// <returns>有効な結果：BCBS　Invalid値：BCBS基板未対応機種</returns>
        private BoardKind GetBoardKindForBCBS(int targetAdr)
        {
            // One version request is queued and sent through MultiPolling. The kind is BCBS only
            // when the unit replies and the parsed flag is true. No reply, or a false flag, gives
            // Invalid.
            SessionInfo sessionInfo = MnetCommandsGenerator.VersionMonReq(targetAdr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);

            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                bool bcbs;
                MnetCommandsAnalyzer.VersionMonRes(monResult[0].ResponseCommands[0], out bcbs);
                if (bcbs)
                {
                    return BoardKind.BCBS;
                }
            }
            return BoardKind.Invalid;
        }

        /// <summary>
        /// FUの基盤種類取得
        /// </summary>
        /// <param name="targetAdr">モニタ対象のアドレス</param>
        /// <returns>有効な結果：FU　Invalid値：非対応機種</returns>
        private BoardKind GetBoardKindForFU(int targetAdr)
        {
            // Uses the same TypeCode test (0x7F) that the K-control route also applies.
            if (MtNetPack.UnitAttributeInfo[targetAdr].TypeCode == 0x7F)
                return BoardKind.FU;

            return BoardKind.Invalid;
        }

        /// <summary>
        /// LCの基盤種類取得
        /// </summary>
        /// <param name="targetAdr">モニタ対象のアドレス</param>
        /// <returns>有効な結果：LC Invalid値：非対応機種</returns>
        private BoardKind GetBoardKindForLC(int targetAdr)
        {
            // An LC unit is accepted only with TypeCode 0x72. This check reads cached attribute
            // data and sends nothing.
            if (MtNetPack.UnitAttributeInfo[targetAdr].TypeCode == 0x72)
                return BoardKind.LC;
            else
                return BoardKind.Invalid;
        }

        /// <summary>
        /// 新型Chillerの取得
        /// </summary>
        /// <param name="targetAdr">モニタ対象アドレス</param>
        /// <returns>MAIN12_CHorCH11 見つからない場合は Invalid</returns>
        private BoardKind GetBoardKindForNewChiller(int targetAdr)
        {
            int alwaysValue;
            int boardKind;
            // Tries the newer request format first. This request is addressed to targetAdr itself,
            // not to a session send address.
            SessionInfo sessionInfo = MnetCommandsGenerator.NewMemoryDipSWMonReq(targetAdr);
            string response = MtNetPack.MonManager.Polling(sessionInfo.RequestCommand, targetAdr);
            // The new-format answer is trusted only when the analyzer reports OK and the codes map
            // to a known kind. For example, (0x38, 0x30) returns MAIN12_CH at once, while (0x38,
            // 0x31) or a failed parse falls through to the older request.
            if (MnetCommandsAnalyzer.NewMemoryDipSWMonRes(response, out boardKind, out alwaysValue) == MnetCommandAnalyzerResult.OK)
            {
                var boardKindNewChiller = GetBoardKindNewChiller(boardKind, alwaysValue);
                if (boardKindNewChiller != BoardKind.Invalid)
                    return boardKindNewChiller;
            }

            // Fallback path: a second request in the older format is sent, and only the pair
            // (0x39, 0x30) is accepted, giving CH11. Every other pair gives Invalid.
            getBoardKind(targetAdr, out boardKind, out alwaysValue);
            return GetBoardKind3A(boardKind, alwaysValue);
        }

        /// <summary>
        /// 新型チラーの基板種類
        /// </summary>
        /// <param name="boardKind">基板種類</param>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>新型のチラー メイン12 見つからない場合は invalid</returns>
        private BoardKind GetBoardKindNewChiller(int boardKind, int alwaysValue)
        {
            BoardKind kind = BoardKind.Invalid;
            // Both codes must match. For example, (0x38, 0x30) gives MAIN12_CH, while (0x38, 0x31)
            // or (0x39, 0x30) stay Invalid.
            if (boardKind == 0x38 && alwaysValue == 0x30)
                kind = BoardKind.MAIN12_CH;
            return kind;
        }

        /// <summary>
        /// 基板種類 何が違うのかはわからない
        /// </summary>
        /// <param name="boardKind">基板種類</param>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>モニタ基板 見つからない場合は Invalid </returns>
        private BoardKind GetBoardKind3A(int boardKind, int alwaysValue)
        {
            // Only first code 0x39 is passed on. Every other first code gives Invalid without
            // looking at alwaysValue.
            if (boardKind == 0x39)
                return GetBoardKindNewChiller2(alwaysValue);

            return BoardKind.Invalid;
        }

        /// <summary>
        /// 新型チラーの基板種類 何が違うのかはわからない
        /// </summary>
        /// <param name="alwaysValue">わからない値</param>
        /// <returns>モニタ基板 基板がない場合は Invalid</returns>
        private static BoardKind GetBoardKindNewChiller2(int alwaysValue)
        {
            // For example, 0x30 gives CH11, and any other value gives Invalid.
            if (alwaysValue == 0x30)
                return BoardKind.CH11;

            return BoardKind.Invalid;
        }
        #endregion

        #region モニタ出力
        /// <summary>
        /// ディップスイッチモニタ データ送信
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">種別</param>
        /// <returns></returns>
        public MonitorDipSwitchModel SendDipSwitchMonitor(int adr, BoardKind board)
        {
            // Kinds that no case lists, including Invalid, skip the switch and leave model null.
            // Callers must therefore handle null both for unsupported kinds and for units that did
            // not answer.
            MonitorDipSwitchModel model = null;
            switch (board)
            {
                case BoardKind.MAIN04S:
                case BoardKind.MAIN02:
                case BoardKind.MAIN05:
                case BoardKind.MAIN06:
                case BoardKind.MAIN07:
                case BoardKind.MAIN08:
                case BoardKind.MAIN09:
                case BoardKind.MAIN10:
                case BoardKind.MAIN12:
                    // All the MAIN boards share one reader. The board value is passed to the
                    // parsers, which use it to map reply bits into SwitchValue.
                    model = sendDipSwitchMonitorForIndoorUnit(adr, board);
                    break;
                case BoardKind.IndoorUnit:
                case BoardKind.IndoorUnit8Pole:
                case BoardKind.IndoorUnitDOAS:
                    model = sendDipSwitchMonitorForKimukoh(adr, board);
                    break;
                case BoardKind.HBC:
                    model = sendDipSwitchMonitorForHBC(adr, board);
                    break;
                case BoardKind.BCBS:
                    model = sendDipSwitchMonitorForBCBS(adr, board);
                    break;
                case BoardKind.BU:
                case BoardKind.AU:
                    model = sendDipSwitchMonitorForBUAU(adr, board);
                    break;
                case BoardKind.FU:
                    model = sendDipSwitchMonitorForFU(adr, board);
                    break;
                case BoardKind.LC:
                    model = sendDipSwitchMonitorForLC(adr, board);
                    break;
                case BoardKind.CH11:
                case BoardKind.MAIN12_CH:
                    // Both chiller kinds send the same request. The handler picks the parser from
                    // the board value.
                    model = sendDipSwitchMonitorForNewChiller(adr, board);
                    break;
                case BoardKind.Hydro_MAIN:
                case BoardKind.HY_M01:
                    model = getDipSWMonitorForVrfHydro(adr, board);
                    break;
            }
            return model;
        }

        /// <summary>
        /// 室内ユニットを示す基板のディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種別</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForIndoorUnit(int adr, BoardKind board)
        {
            // Two requests, one per DIP switch group, are queued in one CommandSet. MultiPolling's
            // results are read back by the same indexes 0 and 1 in which they were added.
            SessionInfo scDip1 = MnetCommandsGenerator.DipSwitch1MonReq(adr);
            SessionInfo scDip2 = MnetCommandsGenerator.DipSwitch2MonReq(adr);
            CommandSet command = new CommandSet();
            command.Add(scDip1);
            command.Add(scDip2);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            // Each request must have at least one reply before either is inspected. Otherwise
            // indexing ResponseCommands[0] would fail.
            if (monResult.Commands[0].ResponseCommands.Count > 0 && monResult.Commands[1].ResponseCommands.Count > 0)
            {
                var rc1 = MnetCommandsAnalyzer.CheckResponse(monResult.Commands[0].ResponseCommands[0]);
                var rc2 = MnetCommandsAnalyzer.CheckResponse(monResult.Commands[1].ResponseCommands[0]);
                // The model is built when at least one of the two replies checks OK. Both replies
                // are still passed to their parsers, each writing into the same SwitchValue array.
                if (rc1 == MnetCommandsAnalyzer.MonitorCommandResponseCheckKind.OK ||
                    rc2 == MnetCommandsAnalyzer.MonitorCommandResponseCheckKind.OK)
                {
                    MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                    // SwitchValue is passed by ref, so the two parse calls fill one shared array.
                    // The second call can add to or overwrite what the first wrote.
                    MnetCommandsAnalyzer.DipSwitch1MonRes(monResult[0].ResponseCommands[0], board, ref dipSwitch.SwitchValue);
                    MnetCommandsAnalyzer.DipSwitch2MonRes(monResult[1].ResponseCommands[0], board, ref dipSwitch.SwitchValue);
                    dipSwitch.MonitorDateTime = DateTime.Now;
                    return dipSwitch;
                }
            }
            return null;
        }

        /// <summary>
        /// 古型の室内ユニットを示す基板のディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForKimukoh(int adr, BoardKind board)
        {
            // Sends one IC-format request. The model is built whenever any reply arrives, with no
            // separate OK check before parsing. No reply returns null.
            SessionInfo sessionInfo = MnetCommandsGenerator.DipSwitchICMonReq(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                MnetCommandsAnalyzer.DipSwitchICMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue, board);
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;
            }
            return null;
        }

        /// <summary>
        /// HBC室内機ユニットのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForHBC(int adr, BoardKind board)
        {
            // Same single-request pattern for HBC. The HBC parser takes no board argument, so it
            // uses one layout.
            SessionInfo sessionInfo = MnetCommandsGenerator.DipSwitchHBMonReq(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                MnetCommandsAnalyzer.DipSwitchHBMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue);
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;
            }
            return null;
        }

        /// <summary>
        /// BCBSユニットのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForBCBS(int adr, BoardKind board)
        {
            // Same pattern for BCBS. The board value goes to the parser, which fills SwitchValue
            // in place.
            SessionInfo sessionInfo = MnetCommandsGenerator.DipSwitchBCBSMonReq(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                MnetCommandsAnalyzer.DipSwitchBCBSMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue, board);
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;

            }
            return null;
        }

        /// <summary>
        /// BU/AU ユニットのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">対象アドレス</param>
        /// <param name="board">基板種別</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForBUAU(int adr, BoardKind board)
        {
            // BU and AU share one request and parser. The board value tells the parser which unit
            // it is reading.
            Selvaro.Framework.CommunicationEngine.Mnet.SessionInfo sessionInfo = MnetCommandsGenerator.DipSwitchAUBUMonReq(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                MnetCommandsAnalyzer.DipSwitchAUBUMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue, board);
                // After parsing, the element at row index 4, column index 4 is forced off whatever
                // the reply said. That switch therefore always reads as off in the model and in
                // the CSV body.
                dipSwitch.SwitchValue[4, 4] = false;
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;
            }
            return null;
        }

        /// <summary>
        /// FUユニットのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForFU(int adr, BoardKind board)
        {
            // FU, LC and the chillers all send the same SwitchMonitor request. Only the parser
            // differs.
            SessionInfo sessionInfo = MnetCommandsGenerator.SwitchMonitor(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                MnetCommandsAnalyzer.DipSwitchFUMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue);
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;

            }
            return null;
        }

        /// <summary>
        /// LCコントローラのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタ対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForLC(int adr, BoardKind board)
        {
            SessionInfo sessionInfo = MnetCommandsGenerator.SwitchMonitor(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                DipSwitchBoardDisplayModel customDisplayInfo;
                // Besides the switch bits, the LC parser returns display settings.
                // SetCustomDisplay stores them on the model. When SwitchCustomDisplay is enabled,
                // OutputText writes an empty board name in the first CSV row.
                MnetCommandsAnalyzer.DipSwitchLCMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue, out customDisplayInfo);
                dipSwitch.MonitorDateTime = DateTime.Now;
                dipSwitch.SetCustomDisplay(customDisplayInfo);
                return dipSwitch;
            }
            return null;
        }

        /// <summary>
        /// 新型チラーのディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタの対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>有効な結果：ディップスイッチモニタ設定情報　値円：null</returns>
        private MonitorDipSwitchModel sendDipSwitchMonitorForNewChiller(int adr, BoardKind board)
        {
            SessionInfo sessionInfo = MnetCommandsGenerator.SwitchMonitor(adr);
            CommandSet command = new CommandSet();
            command.Add(sessionInfo);
            CommandSet monResult = MtNetPack.MonManager.MultiPolling(command);
            if (monResult.Commands[0].ResponseCommands.Count > 0)
            {
                MonitorDipSwitchModel dipSwitch = new MonitorDipSwitchModel(board);
                if (board == BoardKind.MAIN12_CH)
                {
                    //各応答が異なるため、分けて解析
                    MnetCommandsAnalyzer.DipSwitchNewChillerMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue);
                }
                else
                {
                    // CH11 takes this branch. Any board other than MAIN12_CH passed to this method
                    // would be parsed in the same way.
                    MnetCommandsAnalyzer.DipSwitchChillerMonRes(monResult[0].ResponseCommands[0], ref dipSwitch.SwitchValue);
                }
                dipSwitch.MonitorDateTime = DateTime.Now;
                return dipSwitch;
            }
            return null;
        }

        /// <summary>
        /// ハイドロ室内機のディップスイッチモニタを送信し戻り値を解析する
        /// </summary>
        /// <param name="adr">モニタの対象アドレス</param>
        /// <param name="board">基板種類</param>
        /// <returns>モニタ結果 エラーはnullを渡す</returns>
        private MonitorDipSwitchModel getDipSWMonitorForVrfHydro(int adr, BoardKind board)
        {
            // Unlike the other readers, this one polls with a raw command string and does not
            // check for a reply count. The analyzer's result alone decides success.
            string response = MtNetPack.MonManager.Polling(MnetSendCommands.SwitchMon, adr);
            // The timestamp is set before parsing. The model is dropped if parsing fails, so
            // callers never see a timestamp without switch data.
            MonitorDipSwitchModel monitorModel = new MonitorDipSwitchModel(board)
            {
                MonitorDateTime = DateTime.Now,
            };

            if (MnetCommandsAnalyzer.DipSwitchHydroMonRes(response, ref monitorModel.SwitchValue) != MnetCommandAnalyzerResult.OK)
            {
                return null;
            }
            return monitorModel;
        }

        #endregion

        #region ファイルへディップスイッチ情報を出力
        /// <summary>
        /// ディップスイッチの情報をデフォルトのディレクトリ上にファイルで出力する
        /// </summary>
        /// <param name="unitAddr">対象アドレス</param>
        /// <param name="unitInfo">ユニット情報</param>
        /// <param name="boardName">基板名称</param>
        /// <param name="monitorModel">スイッチ情報</param>
        /// <param name="monitorDOASModel">ドアス情報情報</param>
        /// <returns>有効な結果：出力ファイルパス　値円：空文字か、null</returns>
        public string OutputText(int unitAddr, UnitAttribute unitInfo, string boardName, MonitorDipSwitchModel monitorModel, MonitorDOASDipSwitchModel monitorDOASModel)
        {
            // Writes under the application's data directory by passing it to the overload that
            // builds a timestamped file name.
            return OutputText(unitAddr, unitInfo, boardName, monitorModel, monitorDOASModel, BralefenFile.DataDirectory);
        }

        /// <summary>
        /// ディップスイッチの情報をファイルで出力する
        /// </summary>
        /// <param name="unitAddr">対象アドレス</param>
        /// <param name="unitInfo">ユニット情報</param>
        /// <param name="boardName">基板名称</param>
        /// <param name="monitorModel">スイッチ情報</param>
        /// <param name="monitorDOASModel">ドアス情報</param>
        /// <param name="outDirectory">出力先ディレクトリパス</param>
        /// <returns>有効な結果：出力ファイルパス　値円：空文字か、null</returns>
        public string OutputText(int unitAddr, UnitAttribute unitInfo, string boardName, MonitorDipSwitchModel monitorModel, MonitorDOASDipSwitchModel monitorDOASModel, string outDirectory)
        {
            // The file name is a format string filled with the current time, so each call normally
            // creates a new file. Two calls that format to the same time text overwrite each
            // other.
            string fileName = string.Format(tv.fct(), DateTime.Now.ToString(tv.daq()));
            string outputFilePath = Path.Combine(outDirectory, fileName);

            // Returns what the path-based overload returns: the path on success, or null for the
            // file errors it catches.
            return OutputText(outputFilePath, unitInfo, boardName, monitorModel, monitorDOASModel);
        }

        /// <summary>
        /// ディップスイッチの情報をファイルで出力する
        /// </summary>
        /// <param name="outputFilePath">出力ファイルパス</param>
        /// <param name="unitInfo">ユニット情報</param>
        /// <param name="boardName">基板名称</param>
        /// <param name="monitorModel">スイッチ情報</param>
        /// <param name="monitorDOASModel">ドアス情報</param>
        /// <returns>有効な結果：出力ファイルパス　値円：空文字か、null</returns>
        public string OutputText(string outputFilePath, UnitAttribute unitInfo, string boardName, MonitorDipSwitchModel monitorModel, MonitorDOASDipSwitchModel monitorDOASModel)
        {
            // Starts as the requested path and becomes null if one of the caught exceptions
            // occurs. This variable is the method's only result.
            string outFile = outputFilePath;
            // Any missing parent folders are created first, and FileMode.Create truncates an
            // existing file. The encoding is chosen by name. Exceptions other than the four caught
            // below reach the caller.
            try
            {
                // 出力先のフォルダが存在しない場合はフォルダ作成
                Directory.CreateDirectory(Path.GetDirectoryName(outFile));

                // ファイルが存在した場合は上書き
                using (StreamWriter writer = new StreamWriter(File.Open(outFile, FileMode.Create), Encoding.GetEncoding(tv.czy())))
                {
                    // The writer overload does the actual formatting. The using block disposes the
                    // StreamWriter, which flushes it and closes the file, even if that overload
                    // throws.
                    OutputText(writer, unitInfo, boardName, monitorModel, monitorDOASModel);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // PathTooLongException and DirectoryNotFoundException derive from IOException. C#
                // requires them to be listed before it, and all four catches end the same way,
                // returning null.
                outFile = null;
            }
            catch (PathTooLongException)
            {
                outFile = null;
            }
            catch (DirectoryNotFoundException)
            {
                outFile = null;
            }
            catch (IOException)
            {
                outFile = null;
            }
            return outFile;
        }

        /// <summary>
        /// ディップスイッチの情報をファイルで出力する
        /// </summary>
        /// <param name="writer">writer</param>
        /// <param name="unitInfo">ユニット情報</param>
        /// <param name="boardName">基板名称</param>
        /// <param name="monitorModel">スイッチ情報</param>
        /// <param name="monitorDOASModel">ドアス情報</param>
        public void OutputText(StreamWriter writer, UnitAttribute unitInfo, string boardName, MonitorDipSwitchModel monitorModel, MonitorDOASDipSwitchModel monitorDOASModel)
        {
            // Row order: identity row, monitor time row, blank row, column header, then the switch
            // body. monitorModel is dereferenced here, so it must not be null even though
            // makeCsv02 tolerates null.
            writer.WriteLine(makeCsv01(unitInfo.Address, unitInfo, monitorModel.SwitchCustomDisplay.Enable ? "" : boardName));
            writer.WriteLine(makeCsv02(monitorModel));
            writer.WriteLine("");
            writer.WriteLine(makeCsvHeader());
            // For a DOAS board, the body comes from the separate DOAS model and monitorModel's own
            // switch rows are ignored. A null DOAS model gives an empty body.
            if (monitorModel.Board == BoardKind.IndoorUnitDOAS)
            {
                writer.WriteLine(makeCsvBody(monitorDOASModel));
            }
            else
            {
                writer.WriteLine(makeCsvBody(monitorModel));
            }
        }

        /// <summary>
        /// １行目
        /// </summary>
        /// <param name="address">機器アドレス</param>
        /// <param name="unitInfo">ユニット情報</param>
        /// <param name="boardName">基板名</param>
        /// <returns>1行目</returns>
        private static string makeCsv01(int address, UnitAttribute unitInfo, string boardName)
        {
            // Nine label-and-value pairs are written in a fixed order. The address is formatted
            // with a fixed format string. Every pair except the last is followed by the same
            // trailing token, so the row does not end with one.
            StringBuilder line = new StringBuilder();
            line.Append(tv.fho() + address.ToString(tv.ewv()) + tv.cua());
            line.Append(tv.fhp() + unitInfo.AttributeName + tv.cua());
            line.Append(tv.fhq() + unitInfo.ProductBrandUnitTypeName + tv.cua());
            line.Append(tv.fhr() + boardName + tv.cua());
            line.Append(tv.fhs() + unitInfo.AttributeCode + tv.cua());
            line.Append(tv.fht() + unitInfo.KisyuCode + tv.cua());
            line.Append(tv.fhu() + unitInfo.FactoryPlaceCode + tv.cua());
            line.Append(tv.fhv() + unitInfo.MSpec + tv.cua());
            line.Append(tv.fhw() + unitInfo.TypeCode);
            return line.ToString();
        }

        /// <summary>
        /// ２行目
        /// </summary>
        /// <param name="monitorModel">モニタデータ</param>
        /// <returns>２行目</returns>
        private static string makeCsv02(MonitorDipSwitchModel monitorModel)
        {
            StringBuilder line = new StringBuilder();
            // With a null model the time text stays empty, so this row still holds its label.
            string dateTimeString = "";
            if (monitorModel != null)
            {
                // The date text follows the current language setting, so the same time can be
                // written differently from one file to the next.
                dateTimeString = Common.BralefenCommon.ToDateTimeString(English.IsEnglish, monitorModel.MonitorDateTime);
            }
            line.Append(tv.fhn());
            line.Append(dateTimeString);
            return line.ToString();
        }

        /// <summary>
        /// ４行目
        /// </summary>
        /// <returns>４行目</returns>
        private static string makeCsvHeader()
        {
            // Writes a label and then the numbers 1 to 10, each followed by the same token. Remove
            // then drops the line's last character, which trails after 10. Ten columns are written
            // whatever each board's knob count is.
            StringBuilder line = new StringBuilder();
            line.Append(tv.fhm());
            for (int i = 1; i <= 10; i++)
            {
                line.Append(i.ToString() + tv.cua());
            }
            line.Remove(line.Length - 1, 1);
            return line.ToString();
        }

        /// <summary>
        /// ５行目以降のスイッチ内容
        /// </summary>
        /// <param name="monitorModel">モニタデータ</param>
        /// <returns>５行目以降のスイッチ内容</returns>
        private static string makeCsvBody(MonitorDipSwitchModel monitorModel)
        {
            // Only the first 15 rows of SwitchDispInfo are read, and hidden rows are skipped. Each
            // visible row gets its caption plus KnobCount cells. A row with KnobCount 3 therefore
            // yields a caption and three cells, fewer than the header's ten.
            if (monitorModel == null)
            {
                return "";
            }
            StringBuilder bodys = new StringBuilder();
            for (int row = 0; row < 15; row++)
            {
                MonitorDipSwitchModel.DispInfo disp = monitorModel.SwitchDispInfo[row];
                if (disp.Visible)
                {
                    StringBuilder line = new StringBuilder();
                    line.Append(disp.Caption + tv.cua());

                    for (int col = 0; col < disp.KnobCount; col++)
                    {
                        string state = tv.cvp();
                        // A null SwitchValue writes the default state token in every cell instead
                        // of failing. Only a true element switches the cell to the other token.
                        if (monitorModel.SwitchValue != null && monitorModel.SwitchValue[row, col])
                        {
                            state = tv.cvs();
                        }
                        line.Append(state + tv.cua());
                    }
                    // Each line loses its final character before being appended with a line break.
                    // The returned body ends with a line break, so WriteLine in OutputText adds
                    // one more empty line.
                    line.Remove(line.Length - 1, 1);
                    bodys.AppendLine(line.ToString());
                }
            }
            return bodys.ToString();
        }

        /// <summary>
        /// ５行目以降のスイッチ内容2
        /// </summary>
        /// <param name="monitorModel">モニタデータ</param>
        /// <returns>５行目以降のスイッチ内容2</returns>
        private static string makeCsvBody(MonitorDOASDipSwitchModel monitorModel)
        {
            // Seven switch groups are written in fixed order, SW1 to SW5, then SWA and SWC, one
            // line each. A null DOAS model gives an empty string.
            if (monitorModel == null)
            {
                return "";
            }

            StringBuilder bodys = new StringBuilder();
            bodys.AppendLine(makeCsvBody(monitorModel.SW1));
            bodys.AppendLine(makeCsvBody(monitorModel.SW2));
            bodys.AppendLine(makeCsvBody(monitorModel.SW3));
            bodys.AppendLine(makeCsvBody(monitorModel.SW4));
            bodys.AppendLine(makeCsvBody(monitorModel.SW5));
            bodys.AppendLine(makeCsvBody(monitorModel.SWA));
            bodys.AppendLine(makeCsvBody(monitorModel.SWC));

            return bodys.ToString();
        }

        /// <summary>
        /// ５行目以降の個別スイッチ内容2
        /// </summary>
        /// <param name="monitorModel">スイッチ個別情報</param>
        /// <returns>５行目以降の個別スイッチ内容2</returns>
        private static string makeCsvBody(MonitorDOASDipSwitchInfoModel monitorModel)
        {
            // Each value is looked up in LabelDictionary, and a value with no label writes an
            // empty cell. For example, values [0, 2] with labels only for 0 give the label for 0,
            // then an empty cell. With no values, the trimmed character comes from the token
            // appended after Name.
            StringBuilder line = new StringBuilder();

            line.Append(monitorModel.Name + tv.cua());
            for (int index = 0; index < monitorModel.Values.Count; index++)
            {
                var value = monitorModel.Values[index];
                var valueLabel = "";
                if (monitorModel.LabelDictionary.ContainsKey(value))
                {
                    valueLabel = monitorModel.LabelDictionary[value];
                }

                line.Append(valueLabel + tv.cua());
            }
            line.Remove(line.Length - 1, 1);
            return line.ToString();
        }

        #endregion
    }

    /// <summary>
    /// ディップスイッチで使用する共通メソッド
    /// </summary>
    public static class DisSwitchExMothods
    {
        /// <summary>
        /// 基盤種類を渡された際に基板名に変換する
        /// </summary>
        /// <param name="kind">基盤種類</param>
        /// <returns>渡された基板に対応した基板名 基板情報がなければ基板種類のままの表記で返す。</returns>
        public static string BoardKindToString(this BoardKind kind)
        {
            // Built fresh on every call. Kinds listed here use resource names. MAIN12_CH reuses
            // MAIN12's generic name, so both are shown with the same text.
            var boardKindDict = new Dictionary<BoardKind, string>()
            {
                {BoardKind.IndoorUnit,             Resources.BoardName_IndoorUnit },
                {BoardKind.IndoorUnit8Pole,        Resources.BoardName_IndoorUnit8Pole},
                {BoardKind.IndoorUnitDOAS,         Resources.BoardName_IndoorUnitDOAS },
                {BoardKind.HBC,                    Resources.BoardName_HBC },
                {BoardKind.BCBS,                   Resources.BoardName_BCBS },
                {BoardKind.BU,                     Resources.BoardName_BU },
                {BoardKind.AU,                     Resources.BoardName_AU },
                {BoardKind.FU,                     Resources.BoardName_FU },
                {BoardKind.LC,                     Resources.BoardName_LC },
                {BoardKind.MAIN12_CH,              BoardKind.MAIN12.BoardKindCommon()},
            };

            if (boardKindDict.ContainsKey(kind))
            {
                return boardKindDict[kind];
            }

            // Kinds not in the table use the generic conversion. For example, HY_M01 gives
            // "HY-M01" and MAIN04S stays "MAIN04S".
            return kind.BoardKindCommon();
        }

        /// <summary>
        /// 基盤種類を渡された際に基板名に変換する
        /// ディップスイッチ基板モニタ 基板表記で当てはまらなかった場合は基板種類名を「_」から「-」にして返す。
        /// </summary>
        /// <param name="kind">基盤種類</param>
        /// <returns>渡された基板に対応した基板名 基板情報がなければ基板種類のままの表記で返す。</returns>
        private static string BoardKindCommon(this BoardKind kind)
        {
            // Enum names come from ToString, with every underscore replaced by a hyphen. A value
            // not defined in the enum turns into its number text.
            return kind.ToString().Replace("_", "-");
        }
    }
}
