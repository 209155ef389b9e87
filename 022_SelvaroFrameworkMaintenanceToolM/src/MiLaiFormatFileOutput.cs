/*
 * Writes a Shift_JIS CSV-style report for a list of request ids. For each request it loads that
 * request's system data through the shared MainteToolNetLibrary. It then walks every outdoor unit
 * with attribute code 131 and builds one block of rows for it. Row 0 holds that unit as the
 * typical unit. The other outdoor units in its connection list fill rows 1 onward, and its
 * controlled units fill rows 0 onward in their own columns. Helper methods split type names, count
 * and pick units by code or address, and map raw capacities through fixed tables. Each block of
 * rows is written out before the next outdoor unit is handled.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using Selvaro.Framework.CommunicationEngine;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region MiLaiFormatFile共通定義

    /// <summary>
    /// Holds two lookup tables filled by the constructor and one row buffer rebuilt for each
    /// outdoor unit, so an instance should not be used by two callers at once.
    /// </summary>
    public class MiLaiFormatFileOutput
    {
        /// <summary>
        /// Maps a unit's KisyuCode to the series label written to the coolant column; a code
        /// missing from the table makes the indexer throw.
        /// </summary>
        private Dictionary<int, string> _ocKishuName;
        /// <summary>
        /// Maps a FactoryPlaceCode to a two-item array, where index 0 is written to the code column
        /// and index 1 to the name column.
        /// </summary>
        private Dictionary<int, string[]> _factoryPlace;

        private MainteToolNetLibrary _mtNetPackage;   //MTライブラリのワーク
        private const string CSV_DELIMITER = ",";     //CSV区切り文字
        /// <summary>
        /// Row buffer for the outdoor unit being processed; each array is one output row with one
        /// slot per column in MiLaiFormatColState.
        /// </summary>
        private List<string[]> _str = null;

        /// <summary>
        /// 生産情報に使用する定義
        /// </summary>
        private enum MiLaiFormatColState
        {
            // 未使用
            No,

            // 全般情報
            AllState,

            // 代表機
            TypicalUnitState,                   // 使用する場合は、空白""
            /// <summary>
            /// Member order sets column order, because each member's integer value is used as the
            /// array index. Members never assigned below (No, AllState, the *State members and
            /// others) stay null and come out as empty cells.
            /// </summary>
            TypicalUnitFacilities,              // 設備名
            TypicalUnitNumber,                  // 客先番号
            TypicalUnitDecision,                // 採否決
            TypicalUnitBeforeContract,          // 契約前申請
            TypicalUnitTypeName,                // 型名
            TypicalUnitSubNumber,               // 末尾番号
            TypicalUnitMachineNumber,           // 号機
            TypicalUnitInstallationLocation,    // 設置場所
            TypicalUnitWorkingDays,             // 稼働日数
            TypicalUnitKishu,                   // 機種名称
            TypicalUnitFactoryPlaceCade,        // 製品号機
            TypicalUnitFactoryPlaceName,        // 製品号機
            TypicalUnitCapacity,                // 能力
            TypicalUnitUse,                     // 使用
            TypicalUnitFirstContractDay,        // 契約開始日
            TypicalUnitCoolant,                 // 冷媒
            TypicalUnitExecution,               // 実行
            TypicalUnitDrivePattern,            // 駆動方式
            TypicalUnitPoolNumber,              // プールNo
            TypicalUnitICNumber,                // IC No
            TypicalUnitRidgeNumber,             // 畦Ｎｏ
            TypicalUnitS_RNumber,               // S/R
            TypicalUnitLongTrainOrder,          // 長配管指数
            TypicalUnitTestRun,                 // 試験運転
            TypicalUnitClientUnitNumber,        // お客様機器番号
            TypicalUnitNote,                    // 備考

            // 室外機
            OutdoorUnitState,                   // 使用する場合は、空白""
            OutdoorUnitNumber,                  // No
            OutdoorUnitTypeName,                // 型名
            OutdoorUnitSubNumber,               // 末尾番号
            OutdoorUnitMachineNumber,           // 号機
            OutdoorUnitCapacity,                // 能力
            OutdoorUnitGasFacilities,           // ガス設備
            OutdoorUnitCompressor1TypeName,     // 圧縮機１型名
            OutdoorUnitCompressor1SubNumber,    // 圧縮機１末尾番号
            OutdoorUnitCompressor1Type,         // 圧縮機１品モ
            OutdoorUnitCompressor2TypeName,     // 圧縮機２型名
            OutdoorUnitCompressor2SubNumber,    // 圧縮機２末尾番号
            OutdoorUnitCompressor2Type,         // 圧縮機２品モ
            OutdoorUnitCompressor3TypeName,     // 圧縮機３型名
            OutdoorUnitCompressor3SubNumber,    // 圧縮機３末尾番号
            OutdoorUnitCompressor3Type,         // 圧縮機３品モ
            OutdoorUnitCompressor4TypeName,     // 圧縮機４型名
            OutdoorUnitCompressor4SubNumber,    // 圧縮機４末尾番号
            OutdoorUnitCompressor4Type,         // 圧縮機４品モ

            // 被制御機器
            RelatedUnitState,                   // 使用する場合は、空白""
            RelatedUnitNumber,                  // No
            RelatedUnitTypeName,                // 型名
            RelatedUnitSubNumber,               // 末尾番号
            RelatedUnitFactoryPlaceCade,        // 製品号機（生産工場記号）
            RelatedUnitFactoryPlaceName,        // 製品号機（生産工場記号）
            RelatedUnitType,                    // 品モ
            RelatedUnitMachineNumber,           // 号機
            RelatedUnitInstallationLocation,    // 設置場所
            RelatedUnitClientUnitNumber,        // お客様機器番号

            // 項目総数
            MaxNum
        };

        #endregion

        /// <summary>
        ///コンストラクタ
        /// </summary>
        /// <param name="MtNetPackage">MTライブラリのワーク</param>
        public MiLaiFormatFileOutput(MainteToolNetLibrary MtNetPackage)
        {
            // The package is stored before the tables are built; all later reads of unit data go
            // through it.
            _mtNetPackage = MtNetPackage;
            _ocKishuName = SetOCKishuName();
            _factoryPlace = SetFactoryPlace();
        }

        /// <summary>
        /// 生産情報を出力する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="requestIDList">リクエストIDリスト</param>
        /// <returns>成功か失敗か</returns>
        public bool CreateMiLaiFormatFile(string filePath, List<string> requestIDList)
        {
            // Any exception from here on is turned into a false return, including a missing
            // KisyuCode key. Lines already written stay in the file when that happens.
            try
            {
                //指定されたパスにディレクトリが存在しない場合はディレクトリを生成する
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                //MiLaiフォーマットファイルを書き出す
                using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.GetEncoding("Shift_JIS")))
                {

                    // The fixed header lines must be written before the data rows, since both go
                    // to the same writer in sequence.
                    CreateMiLiaFile(sw);

                    // The writer is flushed and closed by the using block, even when this call
                    // throws.
                    WriteToMiLiaFile(sw, requestIDList);
                }
                // True is returned only after every request has been written without an exception.
                return true;
            }
            catch
            {
                //エラーが発生した場合はfalseを返す
                return false;
            }
        }


        /// <summary>
        /// MiLai出力ファイルを作る処理
        /// </summary>
        /// <param name="sw"></param>
        private void CreateMiLiaFile(StreamWriter sw)
        {
            // Writes the fixed heading lines, some of them blank, that precede all data rows.
            sw.WriteLine("");
            sw.WriteLine("");
            sw.WriteLine("代表機");
            sw.WriteLine("全般");
            sw.WriteLine("");
            sw.WriteLine("");

            sw.WriteLine("室外機");
            sw.WriteLine("圧縮機");


        }

        /// <summary>
        /// MiLaiFormatFileに書き込む
        /// </summary>
        /// <param name="sw">StreamWriter</param>
        /// <param name="requestIDList">リクエストIDのリスト</param>
        private void WriteToMiLiaFile(StreamWriter sw, List<string> requestIDList)
        {

            // Declared outside the request loop, but the TryParse further down resets it for each
            // outdoor unit, since TryParse always assigns its out value (0 on failure).
            int maxCapacity = 0;
            foreach (string requestId in requestIDList)
            {
                // Number of rows needed for the current outdoor unit, taken from GetMaxAddress.
                int halfMakedUnitNumber = 0;
                List<int> okUnitMaxAddress;
                List<int> halfUnitMakedUnitMaxAddress;
                // Addresses of outdoor units with attribute code 131 in the loaded request; each
                // one starts its own block of rows.
                List<int> okUnitAddress = new List<int>();

                // The library is initialized and SystemInfo is loaded for this request before
                // UnitAttributeInfo is read below. The collection is read only after this step.
                _mtNetPackage.InitializeUnitInfoManager();
                var makeData = new SystemInfo(_mtNetPackage);
                makeData.Load(requestId);


                // 室外機のアドレスを取得
                foreach (UnitAttribute unitAttribute in _mtNetPackage.UnitAttributeInfo)
                {
                    // Only units with code 131 start a block. Units with code 155 are picked up
                    // later as extra outdoor units inside a block through GetOkUnitAddress.
                    if (unitAttribute.AttributeCode == 131)
                    {
                        okUnitAddress.Add(unitAttribute.Address);
                    }
                }

                //各室外機ごとに処理する
                for (int i = 0; i < okUnitAddress.Count; i++)
                {
                    // UnitAttributeInfo is indexed by a unit's Address, and ConnectInfo.UnitList
                    // lists the units tied to this outdoor unit.
                    halfMakedUnitNumber = GetMaxAddress(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].ConnectInfo.UnitList);
                    _str = new List<string[]>();
                    for (int j = 0; j < halfMakedUnitNumber; j++)
                    {
                        // Each row has MaxNum slots, one per enum member before MaxNum. The row
                        // count from GetMaxAddress is always at least 1, so row 0 exists.
                        string[] str = new string[(int)MiLaiFormatColState.MaxNum];
                        _str.Add(str);
                    }
                    // Extra outdoor units (codes 131 or 155) go to rows 1 and on. Controlled units
                    // (address 1–50 or codes 132/166) go to rows 0 and on.
                    okUnitMaxAddress = GetOkUnitAddress(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].ConnectInfo.UnitList);
                    halfUnitMakedUnitMaxAddress = GetHalfMakedUnitAddress(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].ConnectInfo.UnitList);

                    //一行目（室外機の処理）******************************************************************************
                    _str[0][(int)MiLaiFormatColState.TypicalUnitFacilities] = "VRF室外機";
                    _str[0][(int)MiLaiFormatColState.TypicalUnitNumber] = "";

                    // Splits the type name into the part through its first run of digits and the
                    // rest. For example, "AB123CD" gives "AB123" and "CD".
                    GetTypeName(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].UnitTypeName, out _str[0][(int)MiLaiFormatColState.TypicalUnitTypeName], out _str[0][(int)MiLaiFormatColState.TypicalUnitSubNumber]);

                    // When other outdoor units are connected, the typical type name is cut at its
                    // first numeric character and "空" is added. For example, "AB123" becomes
                    // "AB空".
                    if(okUnitMaxAddress.Count >0)
                    {
                        for (int k = 0;k < _str[0][(int)MiLaiFormatColState.TypicalUnitTypeName].Length; k++)
                        {
                            if(Information.IsNumeric (_str[0][(int)MiLaiFormatColState.TypicalUnitTypeName].Substring(k,1)))
                            {
                                _str[0][(int)MiLaiFormatColState.TypicalUnitTypeName] = _str[0][(int)MiLaiFormatColState.TypicalUnitTypeName].Remove(k);
                                _str[0][(int)MiLaiFormatColState.TypicalUnitTypeName] += "空";
                                break;
                            }
                        }
                    }
                    // Codes not in the factory table leave both factory columns blank rather than
                    // throwing.
                    if(_factoryPlace.ContainsKey(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].FactoryPlaceCode))
                    {
                        _str[0][(int)MiLaiFormatColState.TypicalUnitFactoryPlaceCade] = _factoryPlace[_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].FactoryPlaceCode][0];
                        _str[0][(int)MiLaiFormatColState.TypicalUnitFactoryPlaceName] = _factoryPlace[_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].FactoryPlaceCode][1];
                    }
                    else
                    {
                        _str[0][(int)MiLaiFormatColState.TypicalUnitFactoryPlaceCade] = "";
                        _str[0][(int)MiLaiFormatColState.TypicalUnitFactoryPlaceName] = "";
                    }

                    string requireCapa = TrimChr(_str[0][(int)MiLaiFormatColState.TypicalUnitTypeName]);
                    // This capacity is provisional; it is overwritten below with the summed
                    // capacity of all outdoor rows.
                    _str[0][(int)MiLaiFormatColState.TypicalUnitCapacity] = GetCapa(((UnitAttributeOC)_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]]).Capacity, requireCapa);

                    // Indexing the dictionary throws if the KisyuCode is not one of its keys. The
                    // outer catch then returns false.
                    _str[0][(int)MiLaiFormatColState.TypicalUnitCoolant] = _ocKishuName[_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].KisyuCode];
                    // The IC number column holds how many connected units have an address from 1
                    // to 50.
                    _str[0][(int)MiLaiFormatColState.TypicalUnitICNumber] = GetHalfMakedUnitNumber(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].ConnectInfo.UnitList).ToString();
                    _str[0][(int)MiLaiFormatColState.OutdoorUnitNumber] = "";

                    GetTypeName(_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].UnitTypeName, out _str[0][(int)MiLaiFormatColState.OutdoorUnitTypeName],
                                                                                                out _str[0][(int)MiLaiFormatColState.OutdoorUnitSubNumber]);

                    // The machine number text wraps the address. For example, address 51 gives
                    // "(I/C51)VRF室外機".
                    _str[0][(int)MiLaiFormatColState.OutdoorUnitMachineNumber] = "(I/C" + _mtNetPackage.UnitAttributeInfo[okUnitAddress[i]].Address + ")VRF室外機";

                    string requireCapa2 = TrimChr(_str[0][(int)MiLaiFormatColState.OutdoorUnitTypeName]);
                    _str[0][(int)MiLaiFormatColState.OutdoorUnitCapacity] = GetCapa(((UnitAttributeOC)_mtNetPackage.UnitAttributeInfo[okUnitAddress[i]]).Capacity, requireCapa2);
                    // Seeds the running total with the main unit's mapped capacity. A non-numeric
                    // result gives 0.
                    int.TryParse(_str[0][(int)MiLaiFormatColState.OutdoorUnitCapacity], out maxCapacity);

                    _str[0][(int)MiLaiFormatColState.OutdoorUnitGasFacilities] = "";

                    // 他室外機がある限り処理をする
                    for (int j = 0; j < okUnitMaxAddress.Count; j++)
                    {
                        // A unit of type UnitAttributeNONE still gets a row, but only its machine
                        // number column is filled.
                        if (!(_mtNetPackage.UnitAttributeInfo[okUnitMaxAddress[j]] is UnitAttributeNONE))
                        {
                            int outdoorUnitCapacity = 0;
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitNumber] = "";
                            GetTypeName(_mtNetPackage.UnitAttributeInfo[okUnitMaxAddress[j]].UnitTypeName,
                                out _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitTypeName],
                                out _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitSubNumber]);
                            
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitMachineNumber] = "(I/C" + _mtNetPackage.UnitAttributeInfo[okUnitMaxAddress[j]].Address + ")VRF室外機";
                            requireCapa2 = TrimChr(_str[j + 1][(int)MiLaiFormatColState.OutdoorUnitTypeName]);
                            // The cast assumes every non-NONE extra outdoor unit is a
                            // UnitAttributeOS.
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitCapacity] = GetCapa(((UnitAttributeOS)_mtNetPackage.UnitAttributeInfo[okUnitMaxAddress[j]]).Capacity, requireCapa2);
                            int.TryParse(_str[j + 1][(int)MiLaiFormatColState.OutdoorUnitCapacity], out outdoorUnitCapacity);
                            // The total adds each mapped capacity. For example, "16" for the main
                            // unit plus "12" and "8" for two extra units gives 36.
                            maxCapacity += outdoorUnitCapacity;
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitGasFacilities] = "";
                        }
                        else
                        {
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitNumber] = "";
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitTypeName] = "";
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitSubNumber] = "";
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitMachineNumber] = "(I/C" + _mtNetPackage.UnitAttributeInfo[okUnitMaxAddress[j]].Address + ")VRF室外機";
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitCapacity] = "";
                            _str[j + 1][(int)MiLaiFormatColState.OutdoorUnitGasFacilities] = "";
                        }
                    }

                    // Replaces the typical unit's capacity with the total over the main unit and
                    // every extra outdoor row.
                    _str[0][(int)MiLaiFormatColState.TypicalUnitCapacity] = maxCapacity.ToString();

                    //室外機 までの処理******************************************************************************

                    //以下被制御機器 ******************************************************************************
                    for (int j = 0; j < halfUnitMakedUnitMaxAddress.Count; j++)
                    {
                        // 999 is used when the unit does not expose IOperationStatus. It matches
                        // no case in GetOkCapa, so "100" is written.
                        int capacity = 999;
                        
                        // Controlled units share rows with the outdoor columns: row j here is the
                        // same array as outdoor row j, and only the related-unit columns are
                        // written.
                        if (!(_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]] is UnitAttributeNONE))
                        {
                            _str[j][(int)MiLaiFormatColState.RelatedUnitNumber] = "";

                            // Because of the filter in GetHalfMakedUnitAddress, every listed
                            // address either falls in 1–50 or has code 132 or 166. So one of these
                            // two branches fills the type name.
                            if (halfUnitMakedUnitMaxAddress[j] >= 1 && halfUnitMakedUnitMaxAddress[j] <= 50)
                            {
                                if(_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]] is IOperationStatus)
                                {
                                    capacity = ((IOperationStatus)_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]]).Capacity;
                                }

                                // Uses the requireCapa2 value left from the last outdoor unit
                                // handled above to pick the mapping table in GetOkCapa.
                                _str[j][(int)MiLaiFormatColState.RelatedUnitTypeName] = GetOkCapa(capacity, requireCapa2);
                            }
                            else if (_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].AttributeCode == 132 ||
                                     _mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].AttributeCode == 166)
                            {
                                // Units with code 132 or 166 outside 1–50 keep their raw
                                // UnitTypeName with no mapping.
                                _str[j][(int)MiLaiFormatColState.RelatedUnitTypeName] = _mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].UnitTypeName;
                            }

                            // Same factory lookup as for the typical unit; an unknown code gives
                            // two blank columns.
                            if(_factoryPlace.ContainsKey(_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].FactoryPlaceCode))
                            {
                                _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceCade] = _factoryPlace[_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].FactoryPlaceCode][0];
                                _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceName] = _factoryPlace[_mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].FactoryPlaceCode][1];
                            }
                            else
                            {
                                _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceCade] = "";
                                _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceName] = "";
                            }

                            // Uses the same "(I/C<address>)VRF室外機" pattern as the outdoor rows,
                            // built from the controlled unit's own address.
                            _str[j][(int)MiLaiFormatColState.RelatedUnitMachineNumber] = "(I/C" + _mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].Address + ")VRF室外機";
                        }
                        else
                        {
                            _str[j][(int)MiLaiFormatColState.RelatedUnitNumber] = "";
                            _str[j][(int)MiLaiFormatColState.RelatedUnitTypeName] = "";
                            _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceCade] = "";
                            _str[j][(int)MiLaiFormatColState.RelatedUnitFactoryPlaceName] = "";
                            _str[j][(int)MiLaiFormatColState.RelatedUnitMachineNumber] = "(I/C" + _mtNetPackage.UnitAttributeInfo[halfUnitMakedUnitMaxAddress[j]].Address + ")VRF室外機";
                        }
                    }
                    // ******************************************************************************
                    // Csvファイル出力

                    foreach (string[] csv in _str)
                    {
                        // Every column is written, null slots write nothing, and each value is
                        // followed by the delimiter. So every line has MaxNum values and ends with
                        // a comma.
                        for (int j = 0; j < csv.Length; j++)
                        {
                            sw.Write(csv[j]);
                            sw.Write(CSV_DELIMITER);
                        }
                        // Ends the row. Rows for the next outdoor unit follow directly, with no
                        // separator line between blocks.
                        sw.WriteLine("");
                    }
                }
            }
        }

        /// <summary>
        /// Splits a type name after the first run of numeric characters. With no numeric character,
        /// or an empty input, both outputs are "". With digits running to the end, typeName is the
        /// whole input and subNum is "".
        /// </summary>
        private void GetTypeName(string unitTypeName, out string typeName, out string subNum)
        {
            int startIndex = -1;
            int endIndex = -1;

            // An empty input skips both scans and falls through to the blank outputs at the end.
            if (unitTypeName != "")
            {
                for (int i = 0; i < unitTypeName.Length; i++)
                {
                    if (Information.IsNumeric(unitTypeName.Substring(i, 1)))
                    {
                        startIndex = i;
                        break;
                    }
                }

                // Starts after the first numeric character and stops at the next non-numeric one.
                // If no numeric character was found this scan still runs from 0, but its result is
                // ignored by the check below.
                for (int i = startIndex + 1; i < unitTypeName.Length; i++)
                {
                    if (!Information.IsNumeric(unitTypeName.Substring(i, 1)))
                    {
                        endIndex = i;
                        break;
                    }
                }

                // Both out parameters must be assigned on every path, so each branch sets both
                // before returning.
                if (startIndex != -1)
                {
                    if (endIndex != -1)
                    {
                        typeName = unitTypeName.Substring(0, endIndex);
                        subNum = unitTypeName.Substring(endIndex);
                        return;
                    }
                    else
                    {
                        typeName = unitTypeName;
                        subNum = "";
                        return;
                    }
                }
            }
            // Reached for an empty input or one with no numeric character.
            typeName = "";
            subNum = "";
        }

        /// <summary>
        /// Returns the value of the match group named "capa", or "" when the input has no digit.
        /// The result selects the table in GetCapa and GetOkCapa.
        /// </summary>
        private string TrimChr(string str)
        {
            string trimedStr;
            Match match = Regex.Match(str, "([0-9]+)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                trimedStr = match.Groups["capa"].Value;
            }
            else
            {
                // An empty result selects the "" table in GetCapa and GetOkCapa.
                trimedStr = "";
            }
            return trimedStr;
        }

        /// <summary>
        /// Collects addresses of units with attribute code 131 or 155, in list order. Duplicates
        /// are kept.
        /// </summary>
        private List<int> GetOkUnitAddress(List<Units> list)
        {
            List<int> retlist = new List<int>();
            foreach (Units unit in list)
            {
                // Uses the same codes that GetMaxAddress counts, so the row count covers one row
                // per extra outdoor unit plus row 0.
                if (unit.AttributeCode == 131 || unit.AttributeCode == 155)
                {
                    retlist.Add(unit.Address);
                }
            }
            return retlist;
        }

        /// <summary>
        /// Collects addresses in 1–50 plus any unit with code 132 or 166. A unit meeting both tests
        /// is added once.
        /// </summary>
        private List<int> GetHalfMakedUnitAddress(List<Units> list)
        {
            List<int> retlist = new List<int>();
            foreach (Units unit in list)
            {
                // Must match the condition in GetMaxAddress, or related-unit rows could index past
                // the end of the row buffer.
                if ((unit.Address >= 1 && unit.Address <= 50) || unit.AttributeCode == 132 || unit.AttributeCode == 166)
                {
                    retlist.Add(unit.Address);
                }
            }
            return retlist;
        }

        /// <summary>
        /// Counts only units addressed 1–50. Units with codes 132 or 166 outside that range are not
        /// counted.
        /// </summary>
        private int GetHalfMakedUnitNumber(List<Units> list)
        {
            int number = 0;

            foreach (Units unit in list)
            {
                if (unit.Address >= 1 && unit.Address <= 50)
                {
                    number++;
                }

            }
            return number;

        }

        /// <summary>
        /// Returns the number of rows a block needs, the larger of two counts. For example, two
        /// extra outdoor units give 3 (including row 0), and five controlled units give 5, so 5 is
        /// returned.
        /// </summary>
        private int GetMaxAddress(List<Units> list)
        {
            // Starts at 1 to reserve row 0 for the main outdoor unit, since extra outdoor units
            // are written at index j + 1.
            int okUnitNumber = 1;
            int halfMadeUnitNumber = 0;

            foreach (Units unit in list)
            {
                if (unit.AttributeCode == 131 || unit.AttributeCode == 155)
                {
                    okUnitNumber++;
                }
            }
            foreach (Units unit in list)
            {
                if ((unit.Address >= 1 && unit.Address <= 50) || unit.AttributeCode == 132 || unit.AttributeCode == 166)
                {
                    halfMadeUnitNumber++;
                }
            }

            // On a tie the outdoor count is returned. Both values are equal then, so the result is
            // the same.
            if (okUnitNumber >= halfMadeUnitNumber)
            {
                return okUnitNumber;
            }

            return halfMadeUnitNumber;
        }


        #region SetSystemInfo

        /// <summary>
        /// Keys are KisyuCode values, and gaps between keys are codes that make the lookup throw. A
        /// new series label only needs a new entry here.
        /// </summary>
        private Dictionary<int, string> SetOCKishuName()
        {
            // 機種名称を定義
            return new Dictionary<int, string>()
            {
                {1 , "PURY"                },
                {2,  "G5+"                 },
                {3,  "G5+"                 },
                {4,  "G5+"                 },
                {5,  "G5+"                 },
                {6,  "G5+"                 },
                {7,  "G5+"                 },
                {8,  "G5+"                 },
                {9,  "G5+"                 },
                {10, "G5+"                 },
                {11, "G5+"                 },
                {12, "G5+"                 },
                {13, "G5+"                 },
                {14, "PURY"                },
                {15, "PURY"                },
                {16, "PURY"                },
                {17, "G5+"                 },
                {25, "PURY"                },
                {34, "PURY"                },
                {39, "PURY"                },
                {40, "PURY"                },
                {41, "PURY"                },
                {42, "PURY"                },
                {46, "PURY"                },
                {48, "PURY"                },
                {49, "PURY"                },
                {50, "PURY"                },
                {66, "PURY"                },
                {67, "PURY"                },
                {68, "PURY"                },
                {69, "PURY"                },
                {70, "H2i"                 },
                {71, "H2i"                 },
                {72, "H2i"                 },
                {73, "H2i"                 },
                {81, "PURY"                },
                {86, "PURY"                },
                {87, "PURY"                },
                {88, "PURY"                },
                {89, "H2i"                 },
                {90, "H2i"                 },
                {91, "H2i"                 },
                {92, "H2i"                 },
                {93, "H2i"                 },
                {97, "PURY"                },
                {98, "PURY"                },
                {99, "PURY"                },
                {100,"PURY"                },
                {101,"PURY"                },
                {102,"PURY"                },
                {103,"PURY"                },
                {104,"PURY"                },
                {105,"PURY"                },
                {106,"PURY"                },
                {107,"H2i"                 },
                {108,"H2i"                 },
                {109,"H2i"                 },
                {112,"PURY"                },
                {113,"H2i"                 },
                {114,"H2i"                 },
                {162,"H2i"                 },
                {167,"H2i"                 },
                {169,"H2i"                 },
                {177,"H2i"                 }
            };
        }

        /// <summary>
        /// Four factory codes from 0 to 3 are defined. Any other code makes callers leave both
        /// factory columns blank.
        /// </summary>
        private Dictionary<int, string[]> SetFactoryPlace()
        {
            Dictionary<int, string[]> list = new Dictionary<int, string[]>();

            // 実量産2015年6月5日
            list.Add(0, new string[2] { "U0", "アメリカUSA-P" });
            list.Add(1, new string[2] { "U3", "タイTIM" });
            list.Add(2, new string[2] { "U8", "協力工場 NJE" });
            list.Add(3, new string[2] { "U9", "大阪工場OFS" });

            return list;
        }

        /// <summary>
        /// Maps a raw capacity to a label using one table for "OC" or "OS" and another for "". For
        /// example, GetCapa(224, "OC") gives "16" and GetCapa(200, "") gives "16". An unknown
        /// capacity or key gives "100".
        /// </summary>
        private string GetCapa(int caurace, string str)
        {
            switch (str)
            {
                // "OC" and "OS" share one table through case fall-through.
                case "OC":  //室外機器の場合
                case "OS":
                    switch (caurace)
                    {
                        case 140: return "8";
                        case 160: return "12";
                        case 224: return "16";
                        case 280: return "20";
                        case 335: return "24";
                        case 355: return "26";
                        case 400: return "28";
                        case 450: return "32";
                        case 500: return "36";
                        case 560: return "40";
                        default: return "100";
                    }
                // The empty-key table maps values such as 400 to "32", where the OC/OS table maps
                // 400 to "28".
                case "":
                    switch (caurace)
                    {
                        case 100: return "8";
                        case 150: return "12";
                        case 200: return "16";
                        case 250: return "20";
                        case 300: return "24";
                        case 325: return "26";
                        case 350: return "28";
                        case 400: return "32";
                        case 450: return "36";
                        case 500: return "40";
                        default: return "100";
                    }
                // Any other key string, including one made of digits, returns "100" without
                // looking at the capacity.
                default: //それ以外
                    return "100";
            }

        }

        /// <summary>
        /// Maps a controlled unit's capacity to a two-digit label, with one table for "OC"/"OS" and
        /// another for "". For example, 10 gives "08" with "OC" and "06" with "". Unlisted values,
        /// such as the 999 default, give "100".
        /// </summary>
        private string GetOkCapa(int caurace, string str)
        {
            switch (str)
            {
                // "OC" and "OS" share this table through case fall-through.
                case "OC":  //室外機器の場合
                case "OS":
                    switch (caurace)
                    {
                        case 3: return "02";
                        case 4: return "03";
                        case 5: return "04";
                        case 6: return "05";
                        case 8: return "06";
                        case 10: return "08";
                        case 13: return "10";
                        case 14: return "11";
                        case 16: return "12";
                        case 20: return "16";
                        case 25: return "20";
                        case 28: return "22";
                        case 40: return "32";
                        case 50: return "40";
                        default: return "100";
                    }
                // In the empty-key table, both 3 and 4 map to "02".
                case "":
                    switch (caurace)
                    {
                        case 3: return "02";
                        case 4: return "02";
                        case 5: return "03";
                        case 6: return "04";
                        case 8: return "05";
                        case 10: return "06";
                        case 13: return "08";
                        case 14: return "10";
                        case 16: return "11";
                        case 20: return "13";
                        case 25: return "16";
                        case 28: return "20";
                        case 40: return "25";
                        case 50: return "32";
                        default: return "100";
                    }
                default: //それ以外
                    return "100";
            }

        }
        #endregion
    }
}
