/*
 * Loads the I/O data definition table from a comma-separated file in BralefenFile.TableDirectory
 * into the static AllTableData list, and UpdateTableData narrows it into TableData by spec
 * version. Model holds both the definition read from the table (command number, ranges, counts)
 * and the values a user edits (I/O number, addresses), along with checks that compare the edited
 * values with those ranges. FXFileManager deep-copies table entries into models and validates them
 * with these checks, and IsRedundantSettings uses CompareSettings to group I/O numbers that share
 * a setting. Both lists are static, so each constructor call reloads them for every user of the
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Mnet = Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX
{
    /// <summary>
    /// I/Oデータのデータテーブルを表すクラスです
    /// </summary>
    public class FXIODataTable
    {
        /// <summary>
        /// I/Oデータのカラムインデックスを表します
        /// </summary>
        private enum ColumnIndex
        {
            /// <summary> コマンドNo.のカラムインデックス </summary>
            CommandNo,
            /// <summary> コマンドのMNet/モニタ/操作のカラムインデックス </summary>
            MonitorOperation,
            /// <summary> 名称のカラムインデックス </summary>
            Name,
            /// <summary> MNet-Group-アドレスの使用可能範囲のカラムインデックス </summary>
            MnetRange,
            /// <summary> 制御部Modbus-ポートアドレスの使用可能範囲のカラムインデックス </summary>
            ModbusRange,
            /// <summary> レジスタNo.の必要有無のカラムインデックス </summary>
            requiredRegisterNo,
            /// <summary> 制御部Modbus-ポートアドレスの設定数のカラムインデックス </summary>
            SettingModbusCount,
            /// <summary> ユニット種別コードのカラムインデックス </summary>
            UnitCode,
            /// <summary> 設定バージョンNo.のカラムインデックス </summary>
            SpecVerNo,
        }

        /// <summary>
        /// I/Oデータのデータベースを表します
        /// </summary>
        public static List<FXIODataTable.Model> TableData { get; private set; }

        /// <summary>
        /// ウィンドウに表示している全項目を表します
        /// </summary>
        public static List<FXIODataTable.Model> AllTableData { get; private set; }

        /// <summary>
        /// I/Oデータのテーブルデータファイル名
        /// </summary>
        private readonly string FILE_NAME;

        /// <summary>
        /// I/Oデータの情報クラスのコンストラクタ
        /// </summary>
        public FXIODataTable()
        {
            // Both static lists are set to the same List instance. TableData keeps that shared
            // instance until UpdateTableData replaces it with a filtered copy, so until then a
            // change to one list shows in the other.
            FILE_NAME = Mnet.Value.FileMonitorIo;
            AllTableData = makeTable();
            TableData = AllTableData;
        }

        /// <summary>
        /// I/Oの重複設定の有無を判定する
        /// </summary>
        /// <param name="IODataTable">I/Oデータのリスト</param>
        /// <param name="redundantList">I/O番号の重複一覧</param>
        /// <returns>重複設定あり：true</returns>
        public static bool IsRedundantSettings(List<FXIODataTable.Model> IODataTable, out List<List<int>> redundantList)
        {
            // The caller's list is sorted in place by I/O number. Each group therefore holds its
            // I/O numbers in ascending order, and the caller sees the new order afterwards.
            redundantList = new List<List<int>>();
            // I/O番号が若い順にソートする
            IODataTable.Sort(FXIODataTable.Model.SortIoNo);

            foreach (Model data in IODataTable)
            {
                // The group for data is every entry x for which x.CompareSettings(data) is true;
                // an entry with a non-empty Modbus list matches itself, hence the need for more
                // than one member. For 101 and 105 sharing the Modbus list [16], only the group
                // {101, 105} is added, because 105 is already placed.
                List<Model> list = IODataTable.FindAll(x => x.CompareSettings(data));
                if (list != null
                    && list.Count > 1
                    && redundantList.Find(x => x.Contains(data.IONo)) == null)
                {
                    // 重複あり
                    List<int> duplicationIONos = new List<int>();
                    foreach (Model model in list)
                    {
                        duplicationIONos.Add(model.IONo);
                    }
                    redundantList.Add(duplicationIONos);
                }
            }

            // True exactly when at least one group with two or more I/O numbers was found.
            if (redundantList.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// I/Oデータのデータテーブルを更新する
        /// </summary>
        /// <param name="targetSpecVer">I/O設定情報表示対象規格バージョン</param>
        public void UpdateTableData(int targetSpecVer)
        {
            // Entries are kept when targetSpecVer lies in their inclusive SpecVerNoLower to
            // SpecVerNoUpper range. For a table field "01-03", versions 1, 2 and 3 keep the entry
            // and version 4 drops it. AllTableData stays unfiltered for FXFileManager's
            // SpecVerError check.
            TableData = AllTableData.Where(x => x.SpecVerNoLower <= targetSpecVer && targetSpecVer <= x.SpecVerNoUpper).ToList();
        }

        /// <summary>
        /// I/Oデータのデータテーブルを作成します
        /// </summary>
        /// <returns>I/Oデータのフルリスト</returns>
        private List<Model> makeTable()
        {
            List<Model> locList = new List<Model>();

            // A missing table file gives an empty table rather than an error.
            string fullPath = Path.Combine(BralefenFile.TableDirectory, FILE_NAME);
            if (!File.Exists(fullPath))
            {
                return locList;
            }

            try
            {
                using (FCReader reader = new FCReader(fullPath))
                {
                    while (!reader.EndOfStream)
                    {
                        // Lines are split against the number of ColumnIndex members, so the enum's
                        // count and order must match the table file's columns. A null result is
                        // skipped.
                        var str = BralefenFile.GetReadLine(reader.ReadLine(), Enum.GetNames(typeof(ColumnIndex)).Length, ',', true, Mnet.Value.Comma);

                        if (str != null)
                        {
                            Model data = new Model();
                            // Table entries carry I/O number 0; the real numbers are set on the
                            // deep copies FXFileManager makes.
                            data.IONo = 0;
                            data.CommandNo = int.Parse(str[(int)ColumnIndex.CommandNo]);
                            // Any token other than Mnet.Value.DisplayOperation, including an empty
                            // field, becomes Monitor.
                            data.MonitorOperation = (str[(int)ColumnIndex.MonitorOperation] == Mnet.Value.DisplayOperation) ? Model.MoniOpeEnum.Operation : Model.MoniOpeEnum.Monitor;
                            data.Name = str[(int)ColumnIndex.Name].Trim().Trim('"');
                            data.RequiredRegisterNo = int.Parse(str[(int)ColumnIndex.requiredRegisterNo]);
                            data.MNetRange = str[(int)ColumnIndex.MnetRange];
                            data.ModbusRange = str[(int)ColumnIndex.ModbusRange];
                            data.SettingModbusCount = int.Parse(str[(int)ColumnIndex.SettingModbusCount]);
                            data.UnitCode = Convert.ToInt32(str[(int)ColumnIndex.UnitCode], 16); // 16進数
                            // The spec version field holds two hex numbers joined by '-'; "0A-10"
                            // gives lower 10 and upper 16. A field without '-' makes specVer[1]
                            // throw, which empties the whole table through the catch.
                            string[] specVer = str[(int)ColumnIndex.SpecVerNo].Split(new char[] { '-' });
                            data.SpecVerNoLower = Convert.ToInt32(specVer[0], 16); // 16進数
                            data.SpecVerNoUpper = Convert.ToInt32(specVer[1], 16); // 16進数
                            locList.Add(data);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A failure on any line clears the list, so the table is either fully loaded or
                // empty, never partly loaded.
                locList.Clear();
            }

            return locList;
        }

        /// <summary>
        /// I/Oデータの情報データを表すクラスです
        /// </summary>
        [Serializable]
        public class Model
        {
            /// <summary>
            /// 動作を表す列挙子を表します
            /// </summary>
            public enum MoniOpeEnum
            {
                /// <summary> 不明 </summary>
                None = 0x00,
                /// <summary> モニタ </summary>
                Monitor = 0x01,
                /// <summary> 操作 </summary>
                Operation = 0x02,
            }

            #region メンバ属性読み込み値
            /// <summary>
            /// コマンドNo.を表します
            /// </summary>
            public int CommandNo { get; set; }

            /// <summary>
            /// 名称を表します
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// モニタ/操作を表す列挙子のタイプ名を取得または設定します
            /// </summary>
            public Model.MoniOpeEnum MonitorOperation { get; set; }

            /// <summary>
            /// 制御部Modbus-ポートアドレスの使用可能範囲を表します
            /// </summary>
            public string ModbusRange { get; set; }

            /// <summary>
            /// MNet-Group-アドレスの使用可能範囲を表します
            /// </summary>
            public string MNetRange { get; set; }

            /// <summary>
            /// 制御部Modbus-ポートアドレスの設定数を表します
            /// </summary>
            public int SettingModbusCount { get; set; }

            /// <summary>
            /// レジスタNo.の必要有無を表します
            /// </summary>
            public int RequiredRegisterNo { get; set; }

            /// <summary>
            /// ユニット種別コードを表します
            /// </summary>
            public int UnitCode { get; set; }

            /// <summary>
            /// 設定バージョンNo.下限値を表します
            /// </summary>
            public int SpecVerNoLower { get; set; }

            /// <summary>
            /// 設定バージョンNo.上限値を表します
            /// </summary>
            public int SpecVerNoUpper { get; set; }

            /// <summary>
            /// M-NET Address 設定が必要かを取得します
            /// </summary>
            public bool IsRequiredMNet
            {
                get
                {
                    // MNetRange equal to the text "999" means no M-NET address is needed. Any
                    // other value, including null or empty, requires one.
                    if (MNetRange == 999.ToString())
                    {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Register No. 設定が必要かを取得します
            /// </summary>
            public bool IsRequiredRegisterNo
            {
                get
                {
                    // Gives true for every RequiredRegisterNo value except 1, so 0 and 2 both
                    // require a register number.
                    if (RequiredRegisterNo != 1)
                    {
                        return true;
                    }
                    return false;
                }
            }
            #endregion


            #region メンバ属性編集値
            /// <summary> IOテーブルのアドレス </summary>
            public int Address { get; set; }

            /// <summary> I/O番号 </summary>
            public int IONo { get; set; }

            /// <summary> 変更フラグ </summary>
            public bool IsChanged { get; set; }

            /// <summary> 制御部Modbus-ポートアドレスのリスト </summary>
            public List<int> ModbusAddressList { get; set; }

            /// <summary> M-NET Address Group番号・アドレスのリスト </summary>
            public List<int> MNetAddressList { get; set; }

            /// <summary> Register No.のリスト </summary>
            public List<int> RegisterNoList { get; set; }

            /// <summary>
            /// 制御部Modbus-ポートアドレスの使用可能範囲を取得します
            /// </summary>
            public List<int> AvailableModbusList
            {
                get
                {
                    // The list is rebuilt on every read, so IsAvailableModbus, which reads it
                    // several times, rebuilds it each time.
                    List<int> availableList = new List<int>();
                    if (string.IsNullOrEmpty(ModbusRange))
                    {
                        return availableList;
                    }

                    // Each '|'-separated piece goes to FXCommon.IsMatchBeginEndHex for a begin and
                    // an end, and its bool result is not checked. Every integer from begin to end
                    // inclusive is added, so begin 0x10 and end 0x12 add 16, 17 and 18, while an
                    // end below begin adds nothing.
                    foreach (string c in this.ModbusRange.Split(new char[] { '|' }))
                    {
                        int beginAddress;
                        int endAddress;
                        FXCommon.IsMatchBeginEndHex(c, out beginAddress, out endAddress);

                        bool isEndCounting = true;
                        int counter = beginAddress;
                        while (isEndCounting)
                        {
                            if (counter <= endAddress)
                            {
                                availableList.Add(counter);
                                counter++;
                            }
                            else
                            {
                                isEndCounting = false;
                            }
                        }
                    }
                    return availableList;
                }
            }

            /// <summary>
            /// Group番号・アドレスの使用可能範囲を取得します
            /// </summary>
            public List<int> AvailableMNetList
            {
                get
                {
                    List<int> availableList = new List<int>();
                    if (string.IsNullOrEmpty(MNetRange))
                    {
                        return availableList;
                    }
                    foreach (string c in this.MNetRange.Split(new char[] { '|' }))
                    {
                        // Pieces equal to "999" are skipped. The remaining pieces go through
                        // FXCommon.IsMatchBeginEnd rather than the hex variant, and each adds
                        // begin to end inclusive.
                        if (c == 999.ToString())
                        {
                            continue;
                        }

                        int beginAddress;
                        int endAddress;
                        FXCommon.IsMatchBeginEnd(c, out beginAddress, out endAddress);

                        bool isEndCounting = true;
                        int counter = beginAddress;
                        while (isEndCounting)
                        {
                            if (counter <= endAddress)
                            {
                                availableList.Add(counter);
                                counter++;
                            }
                            else
                            {
                                isEndCounting = false;
                            }
                        }
                    }
                    return availableList;
                }
            }

            /// <summary>
            /// 決められた数のModbusアドレスが入力されているか、登録可能範囲か判定する
            /// </summary>
            public bool IsAvailableModbus
            {
                get
                {
                    if (ModbusAddressList == null)
                    {
                        return false;
                    }

                    // The address count must equal SettingModbusCount exactly, and an empty list
                    // fails even when SettingModbusCount is 0.
                    if (ModbusAddressList.Count == 0 || ModbusAddressList.Count != SettingModbusCount)
                    {
                        return false;
                    }

                    // Sorts ModbusAddressList in place, so reading this property reorders the
                    // model's own list.
                    ModbusAddressList.Sort();
                    if (SettingModbusCount == 3)
                    {
                        // For three addresses, the lowest must be in range and lie a multiple of 3
                        // past the first available address, and the three must be consecutive.
                        // With available addresses from 0x100, 0x103 to 0x105 pass (offset 3) and
                        // 0x101 to 0x103 fail (offset 1). This check also keeps
                        // AvailableModbusList[0] from being read when the range is empty.
                        if (!AvailableModbusList.Contains(ModbusAddressList[0]))
                        {
                            return false;
                        }

                        if ((ModbusAddressList[0] - AvailableModbusList[0]) % 3 != 0)
                        {
                            return false;
                        }
                        if (ModbusAddressList[1] - ModbusAddressList[0] != 1)
                        {
                            return false;
                        }
                        if (ModbusAddressList[2] - ModbusAddressList[1] != 1)
                        {
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        // For any other count, each address only has to be in the available list;
                        // no spacing between addresses is required.
                        if (ModbusAddressList.FindAll(x => !AvailableModbusList.Contains(x)).Count == 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }

            /// <summary>
            /// Register No.が決められた数入力されているか、登録可能範囲か判定する
            /// </summary>
            public bool IsAvailableRegisterNo
            {
                get
                {
                    // A register number that is not required, or an entry with CommandNo 0, counts
                    // as valid without any register number.
                    if (!IsRequiredRegisterNo || this.CommandNo == 0)
                    {
                        return true;
                    }

                    if (RegisterNoList == null || RegisterNoList.Count != 1)
                    {
                        return false;
                    }

                    // Exactly one register number is allowed, and it must lie in 101 to 250
                    // inclusive.
                    List<int> availableList = new List<int>();
                    for (int index = 101; index <= 250; index++)
                    {
                        availableList.Add(index);
                    }
                    if (RegisterNoList.FindAll(delegate (int a) { return !availableList.Contains(a); }).Count == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// 必要な項目が入力されているかを取得
            /// </summary>
            public bool IsFull
            {
                get
                {
                    // MoniOpeEnum.None (0) counts as missing. The register number and M-NET
                    // address are needed only when the table entry requires them, but at least one
                    // Modbus address is needed in every case.
                    if ((int)this.MonitorOperation == 0)
                    {
                        return false;
                    }
                    if (string.IsNullOrEmpty(this.Name))
                    {
                        return false;
                    }
                    if (this.IsRequiredRegisterNo && this.RegisterNoList.Count <= 0)
                    {
                        return false;
                    }
                    if (this.IsRequiredMNet && this.MNetAddressList.Count <= 0)
                    {
                        return false;
                    }
                    if (this.ModbusAddressList.Count <= 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
            #endregion

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Model()
            {
                // The lists start empty, which the Count checks in IsFull and CompareSettings rely
                // on.
                this.ModbusAddressList = new List<int>();
                this.MNetAddressList = new List<int>();
                this.RegisterNoList = new List<int>();
            }

            /// <summary>
            /// Group番号・アドレスが決められた数入力されているか、登録可能範囲か判定する
            /// </summary>
            /// <param name="address">変更許可を出したいアドレス</param>
            /// <param name="isRangeError">出力値：エラー原因が範囲エラーであればtrue</param>
            /// <returns></returns>
            public bool IsAvailableMNet(int address, out bool isRangeError)
            {
                isRangeError = false;
                // Same exemption as IsAvailableRegisterNo: when no M-NET address is required, or
                // CommandNo is 0, the entry is valid.
                if (!this.IsRequiredMNet || this.CommandNo == 0)
                {
                    return true;
                }

                // AHC-FXではGroup番号・アドレスは1つ
                if (MNetAddressList == null || MNetAddressList.Count != 1)
                {
                    // Any count other than one, an empty list included, is reported as a range
                    // error.
                    isRangeError = true;
                    return false;
                }

                // AvailableMNetList is rebuilt for each address this predicate tests.
                List<int> findAvailable = MNetAddressList.FindAll(delegate (int a) { return !AvailableMNetList.Contains(a); });
                if (0 < findAvailable.Count)
                {
                    isRangeError = true;
                    return false;
                }

                // 即値重複（自身の値は無視）
                if (MNetAddressList.Contains(address))
                {
                    // This fails without setting isRangeError, which lets callers tell a clash
                    // with the given address apart from a range problem.
                    return false;
                }

                return true;
            }


            /// <summary>
            /// Sortメソッド用I/O番号を規準とした比較メソッド
            /// </summary>
            /// <param name="ioData1">比較するI/Oの情報</param>
            /// <param name="ioData2">比較対象のI/Oの情報</param>
            /// <returns>ioData1のI/O番号がioData2より大きければ正、同じなら0、小さければ負</returns>
            public static int SortIoNo(FXIODataTable.Model ioData1, FXIODataTable.Model ioData2)
            {
                // The subtraction gives the sign Sort needs: I/O numbers 101 and 105 give -4, so
                // 101 is placed first.
                return ioData1.IONo - ioData2.IONo;
            }

            /// <summary>
            /// 設定が同じであるかを確認する
            /// </summary>
            /// <param name="other">比較するI/Oデータ</param>
            /// <returns>設定が同じならtrue</returns>
            public bool CompareSettings(FXIODataTable.Model other)
            {
                // ModbusAddressが重複しているとき
                if (0 < this.ModbusAddressList.Count
                    && this.ModbusAddressList.SequenceEqual(other.ModbusAddressList))
                {
                    // A shared non-empty Modbus list makes two entries match regardless of command
                    // number. The lists are compared in order, so the same addresses in a
                    // different order do not match.
                    return true;
                }

                // Otherwise both entries need the same non-zero command number and the same
                // non-empty M-NET list, and the register lists are compared only when this entry
                // requires a register number.
                if (this.CommandNo != other.CommandNo
                    || this.CommandNo == 0)
                {
                   return false;
                }
                if (MNetAddressList.Count == 0 || !MNetAddressList.SequenceEqual(other.MNetAddressList))
                {
                    return false;
                }

                if (this.IsRequiredRegisterNo == false)
                {
                    return true;
                }
                if (RegisterNoList.Count == 0 || !RegisterNoList.SequenceEqual(other.RegisterNoList))
                {
                    return false;
                }

                return true;
            }

        }
    }
}
