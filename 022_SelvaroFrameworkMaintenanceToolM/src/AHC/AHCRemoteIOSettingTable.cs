/*
 * Holds the Remote IO setting tables for the maintenance tool: a fixed catalogue of content codes
 * and two lists of setting rows read from CSV files in the table directory. Constructing
 * AHCRemoteIOSettingTable fills the static ContentsList first and then reads both CSV files,
 * because each parsed row looks up its content kind in that list. All three collections are
 * static, so each new instance replaces what earlier instances loaded. RemoteIOTableModel carries
 * one row plus the chosen addresses, converts address text to and from integer lists, and checks
 * those addresses against the row's allowed range. The static checks IsRedundantSettings and
 * HasDuplicateAddressSettings scan a whole table for rows whose settings or addresses collide.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using FR = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common.BralefenFile;

    /// <summary>
    /// Remote IO設定テーブルクラス
    /// </summary>
    public class AHCRemoteIOSettingTable
    {
        /// <summary>
        /// 項目種別
        /// </summary>
        public enum PropertyKind
        {
            /// <summary>
            /// オンオフ
            /// </summary>
            OnOff = 0x02,

            /// <summary>
            /// IN/OUT
            /// </summary>
            INConnector = 0x03,

            /// <summary>
            /// IN/OUT
            /// </summary>
            OUTConnector = 0x04,

            /// <summary>
            /// Numeric
            /// </summary>
            OUTConnectorAO = 0x05,

            /// <summary>
            /// MODE
            /// </summary>
            Mode = 0x08,

            /// <summary>
            /// PORT
            /// </summary>
            Port = 0xFE,

            /// <summary>
            /// None
            /// </summary>
            None = 0xFF,
        }

        /// <summary>
        /// AndOr
        /// </summary>
        public enum AndOr
        {
            /// <summary>
            /// AND
            /// </summary>
            AND = 0,

            /// <summary>
            /// OR
            /// </summary>
            OR = 1
        }

        /// <summary>
        /// 設定種別
        /// </summary>
        public enum SettingMode
        {
            /// <summary>
            /// センサー
            /// </summary>
            Sensor = 0x00,

            /// <summary>
            /// 稼動状態
            /// </summary>
            OperationalStatus = 0x01,

            /// <summary>
            /// 作動
            /// </summary>
            Operation = 0x02,
        }

        /// <summary>
        /// 表示カラムの列挙（Remote IO設定）
        /// </summary>
        private enum Column
        {
            /// <summary>
            /// 設定No
            /// </summary>
            SettingNo = 0,

            /// <summary>
            /// 表示No
            /// </summary>
            DispNo = 1,

            /// <summary>
            /// 設定種別
            /// </summary>
            SettingKind = 2,

            /// <summary>
            /// 設定項目名
            /// </summary>
            SettingName = 3,

            /// <summary>
            /// 設定最大単体数
            /// </summary>
            SettingMaxUnitNum = 4,

            /// <summary>
            /// 内容種類
            /// </summary>
            PropertyKind = 5,

            /// <summary>
            /// 設定アドレス範囲
            /// </summary>
            SettingAddressRange = 6,

            /// <summary>
            /// 単位コード
            /// </summary>
            UnitCode = 7,

            /// <summary>
            /// 単位換算種類
            /// </summary>
            UnitConvertType = 8,

            /// <summary>
            /// IO
            /// </summary>
            IO = 9,

            /// <summary>
            /// 項目数
            /// </summary>
            Count = 10
        }

        /// <summary>
        /// 表示カラムの列挙（フレキシブルRemote IO設定）
        /// </summary>
        private enum FlexibleColumn
        {
            /// <summary>
            /// コマンドNo
            /// </summary>
            CommandNo = 0,

            /// <summary>
            /// 表示No
            /// </summary>
            DispNo = 1,

            /// <summary>
            /// 設定種別
            /// </summary>
            SettingKind = 2,

            /// <summary>
            /// 設定項目名
            /// </summary>
            SettingName = 3,

            /// <summary>
            /// 設定最大単体数
            /// </summary>
            SettingMaxUnitNum = 4,

            /// <summary>
            /// 内容種類
            /// </summary>
            PropertyKind = 5,

            /// <summary>
            /// 設定アドレス範囲
            /// </summary>
            SettingAddressRange = 6,

            /// <summary>
            /// 単位コード
            /// </summary>
            UnitCode = 7,

            /// <summary>
            /// 単位換算種類
            /// </summary>
            UnitConvertType = 8,

            /// <summary>
            /// コマンド範囲
            /// </summary>
            SettingCommandRange = 9,

            /// <summary>
            /// 設定IONo範囲
            /// </summary>
            SettingIONoRange = 10,

            /// <summary>
            /// IO
            /// </summary>
            IO = 11,

            /// <summary>
            /// 項目数
            /// </summary>
            Count = 12
        }


        /// <summary>
        /// 内容データ
        /// </summary>
        [Serializable]
        public class ContentsModel : IEquatable<ContentsModel>
        {
            #region プロパティ

            /// <summary>
            /// 内容種類
            /// </summary>
            public PropertyKind ContentsKind { get; private set; }

            /// <summary>
            /// 内容
            /// </summary>
            public int Contents { get; private set; }

            /// <summary>
            /// 内容名
            /// </summary>
            private string ContentsName { get; set; }

            /// <summary>
            /// 内容名Disp
            /// </summary>
            public string ContentsNameDisp
            {
                // Looks the name up in the shared ContentsList rather than returning this
                // instance's own ContentsName. It tries kind and code first, then falls back to
                // the first catalogue entry of the same kind. For example, an OnOff model with
                // code 0x05 has no exact entry, so it shows the name of the OnOff entry 0x01. The
                // catalogue must already be filled by the constructor before this is read.
                get
                {
                    // 内容種類と値が等しい
                    ContentsModel content = AHCRemoteIOSettingTable.ContentsList.Find(a => a.ContentsKind == this.ContentsKind && a.Contents == this.Contents);
                    // An exact kind-and-code hit wins, so the name comes from the catalogue even
                    // when this instance was built with a different name.
                    if (content != null)
                    {
                        return content.ContentsName;
                    }

                    // 内容種類が等しい
                    content = AHCRemoteIOSettingTable.ContentsList.Find(a => a.ContentsKind == this.ContentsKind);

                    // Placeholder contents made by the readers use kind None, which has no
                    // catalogue entry, so this check returns an empty name before the name lookup
                    // below is reached.
                    if (ContentsKind == PropertyKind.None)
                    {
                        return "";
                    }

                    return content.ContentsName;
                }
            }

            #endregion

            #region メソッド

            /// <summary>
            /// 等しいかどうか
            /// </summary>
            /// <param name="obj">内容種類</param>
            /// <returns>Tru/False</returns>
            public override bool Equals(object obj)
            {
                // Only reference identity counts in this overload; comparison by kind and code is
                // done by the typed Equals below.
                if (obj == null) return false;
                if (System.Object.ReferenceEquals(this, obj))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// 等しいかどうか
            /// </summary>
            /// <param name="other">内容データ</param>
            /// <returns>Tru/False</returns>
            public bool Equals(ContentsModel other)
            {
                // Two models are equal when both kind and code agree. The name is not compared, so
                // a placeholder and a catalogue entry with the same kind and code count as equal.
                if (other == null) return false;
                if (System.Object.ReferenceEquals(this, other)) return true;

                // Kind is checked before code because the same code value, such as 0x01, is reused
                // across OnOff, INConnector, OUTConnector and Port.
                if (this.ContentsKind != other.ContentsKind) return false;
                if (this.Contents != other.Contents) return false;

                return true;
            }
            #endregion

            #region コンストラクタ

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ContentsModel(PropertyKind contentsKind, int contents, string contentsName)
            {
                // The setters are private, so a model's kind, code and name cannot change after
                // construction; shared catalogue entries handed out by the list properties stay as
                // built.
                this.ContentsKind = contentsKind;
                this.Contents = contents;
                this.ContentsName = contentsName;
            }

            #endregion
        }

        /// <summary>
        /// 内容リスト
        /// </summary>
        public static List<ContentsModel> ContentsList { get; private set; }

        /// <summary>
        /// オンオフリスト
        /// </summary>
        public static List<ContentsModel> ONOFFList
        {
            get
            {
                // Each of these list properties builds a new filtered list from ContentsList on
                // every read. Adding to or removing from the returned list leaves the catalogue
                // unchanged, but the ContentsModel objects in it are the shared catalogue
                // instances.
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.OnOff);
            }
        }

        /// <summary>
        /// モードリスト
        /// </summary>
        public static List<ContentsModel> ModeList
        {
            get
            {
                // Mode entries come back in catalogue order, so the first element is code 0x07,
                // the same entry the readers pick by default for a Mode row.
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.Mode);
            }
        }

        /// <summary>
        /// INConnectorリスト
        /// </summary>
        public static List<ContentsModel> INConnectorList
        {
            get
            {
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.INConnector);
            }
        }

        /// <summary>
        /// OUTConnectorリスト
        /// </summary>
        public static List<ContentsModel> OUTConnectorList
        {
            get
            {
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.OUTConnector);
            }
        }

        /// <summary>
        /// OUTConnector(AO)リスト
        /// </summary>
        public static List<ContentsModel> OUTConnectorAOList
        {
            get
            {
                // Only the two analog output codes 0x0E and 0x0F are returned here.
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.OUTConnectorAO);
            }
        }

        /// <summary>
        /// PORTリスト
        /// </summary>
        public static List<ContentsModel> PortList
        {
            get
            {
                // Port holds codes 0x01 through 0x0F, including two entries that carry the same
                // names as the OUTConnectorAO entries but belong to a different kind.
                return ContentsList.FindAll(a => a.ContentsKind == PropertyKind.Port);
            }
        }

        /// <summary>
        /// RemoteIO設定テーブルデータ（RemoteIO設定）を保持するリスト
        /// </summary>
        public static List<RemoteIOTableModel> RemoteIOTable { get; private set; }

        /// <summary>
        /// RemoteIO設定テーブルデータ（フレキシブルRemoteIO設定）を保持するリスト
        /// </summary>
        public static List<RemoteIOTableModel> FlexibleRemoteIOTable { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AHCRemoteIOSettingTable()
        {
            // Remote IO設定テーブル内容リスト初期化処理
            this.InitRIOTablesContents();

            // Remote IO設定テーブル（RemoteIO設定）読み込み
            RemoteIOTable = this.ReadRemoteIOSetting();

            // Remote IO設定テーブル（フレキシブルRemoteIO設定）読み込み
            FlexibleRemoteIOTable = this.ReadFlexibleRemoteIOSetting();
        }

        #region メソッド

        /// <summary>
        /// Remote IO設定テーブル（RemoteIO設定）読み込み処理
        /// </summary>
        /// <returns>Remote IO設定テーブル情報</returns>
        private List<RemoteIOTableModel> ReadRemoteIOSetting()
        {
            // Returns an empty list both when RIOSETA.csv is absent and when any row fails to
            // parse, so a caller never receives a partial table and cannot tell the two cases
            // apart by the result.
            var result = new List<RemoteIOTableModel>();
            string fileName = Path.Combine(FR.TableDirectory, @"RIOSETA.csv");
            try
            {
                if (!File.Exists(fileName))
                {
                    return result;
                }

                // FCReader is disposed by the using block even when a parse error jumps to the
                // catch below.
                using (FCReader reader = new FCReader(fileName))
                {
                    while (!reader.EndOfStream)
                    {
                        // Splits the line into Column.Count (ten) fields on commas; lines for
                        // which the helper returns null are skipped instead of producing a row.
                        string[] readLine = FR.GetReadLine(reader.ReadLine(), (int)Column.Count, ',');
                        if (readLine != null)
                        {
                            RemoteIOTableModel riOTable = new RemoteIOTableModel();
                            // In this table the setting number column becomes IONo and CommandNo
                            // stays 0; the flexible reader does the reverse.
                            riOTable.IONo = int.Parse(readLine[(int)Column.SettingNo]);
                            riOTable.DispNo = int.Parse(readLine[(int)Column.DispNo]);
                            // SettingCount starts at 0 and AddressList starts empty, so a freshly
                            // read row has no addresses chosen yet.
                            riOTable.SettingCount = 0;
                            riOTable.CommandNo = 0;
                            // Casting an int to the enum accepts any integer, so a value outside
                            // Sensor, OperationalStatus and Operation is stored unchanged rather
                            // than rejected.
                            riOTable.SettingMode = (SettingMode)int.Parse(readLine[(int)Column.SettingKind]);
                            // Outer whitespace is removed before the double quotes, so a quoted
                            // name with spaces around the quotes is cleaned; spaces inside the
                            // quotes remain.
                            riOTable.Name = readLine[(int)Column.SettingName].Trim().Trim('\"');
                            riOTable.SettingAddressCount = int.Parse(readLine[(int)Column.SettingMaxUnitNum]);
                            riOTable.AddressList = new List<int>();
                            riOTable.IsRC = false;
                            // The kind column is parsed as hexadecimal and compared with the enum
                            // values, so "08" selects Mode and "FE" selects Port. Find returns the
                            // first catalogue entry of that kind, so a Mode row starts with code
                            // 0x07. The column is parsed again for each entry examined, and text
                            // that is not hexadecimal throws, which empties the whole result.
                            riOTable.Contents = ContentsList.Find(a => (int)a.ContentsKind == int.Parse(readLine[(int)Column.PropertyKind], System.Globalization.NumberStyles.AllowHexSpecifier));
                            // A kind with no catalogue entry, such as FF for None or an unknown
                            // value, gets a placeholder of kind None with code 0 and an empty
                            // name, so Contents is never null after reading.
                            if (riOTable.Contents == null)
                            {
                                riOTable.Contents = new ContentsModel(PropertyKind.None, 0, "");
                            }

                            // The range text is kept raw; AvailableAddressList,
                            // GetAvailableAddressList and the RC checks split and parse it when
                            // they are read.
                            riOTable.SettingAddressRange = readLine[(int)Column.SettingAddressRange].Trim();
                            // The unit code column is hexadecimal, while the unit conversion type
                            // and IO columns below are decimal.
                            riOTable.UnitCode = (AHCIOSettingTable.UnitCode)int.Parse(readLine[(int)Column.UnitCode], NumberStyles.AllowHexSpecifier);
                            riOTable.UnitConvertType = (AHCIOSettingTable.TempUnitConvertType)int.Parse(readLine[(int)Column.UnitConvertType]);
                            // IO value 1 is shown as output by IODisp; every other value is shown
                            // as input.
                            riOTable.IO = int.Parse(readLine[(int)Column.IO]);
                            result.Add(riOTable);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // リストをクリアする
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// Remote IO設定テーブル（フレキシブルRemoteIO設定）読み込み処理
        /// </summary>
        /// <returns>Remote IO設定テーブル情報</returns>
        private List<RemoteIOTableModel> ReadFlexibleRemoteIOSetting()
        {
            // Mirrors ReadRemoteIOSetting for RIOCMDA.csv with twelve columns. IONo starts at 0,
            // CommandNo comes from the first column, and the command and IONo range columns are
            // kept as raw text. A missing file or any bad row again gives an empty list.
            var result = new List<RemoteIOTableModel>();
            string fileName = Path.Combine(FR.TableDirectory, @"RIOCMDA.csv");
            try
            {
                if (!File.Exists(fileName))
                {
                    return result;
                }

                using (FCReader reader = new FCReader(fileName))
                {
                    while (!reader.EndOfStream)
                    {
                        string[] readLine = FR.GetReadLine(reader.ReadLine(), (int)FlexibleColumn.Count, ',');
                        if (readLine != null)
                        {
                            RemoteIOTableModel riOTable = new RemoteIOTableModel();
                            // IONo is left at 0 here; IsAvailableIONo later checks whatever IONo
                            // is assigned against SettingIONoRange.
                            riOTable.IONo = 0;
                            riOTable.DispNo = int.Parse(readLine[(int)FlexibleColumn.DispNo]);
                            riOTable.SettingCount = 0;
                            riOTable.CommandNo = int.Parse(readLine[(int)FlexibleColumn.CommandNo]);
                            riOTable.SettingMode = (SettingMode)int.Parse(readLine[(int)FlexibleColumn.SettingKind]);
                            riOTable.Name = readLine[(int)FlexibleColumn.SettingName].Trim().Trim('\"');
                            riOTable.SettingAddressCount = int.Parse(readLine[(int)FlexibleColumn.SettingMaxUnitNum]);
                            riOTable.AddressList = new List<int>();
                            riOTable.IsRC = false;
                            // Same hexadecimal kind lookup as the other reader, so the first
                            // catalogue entry of the kind becomes the default contents.
                            riOTable.Contents = ContentsList.Find(a => (int)a.ContentsKind == int.Parse(readLine[(int)FlexibleColumn.PropertyKind], System.Globalization.NumberStyles.AllowHexSpecifier));
                            if (riOTable.Contents == null)
                            {
                                riOTable.Contents = new ContentsModel(PropertyKind.None, 0, "");
                            }

                            riOTable.SettingAddressRange = readLine[(int)FlexibleColumn.SettingAddressRange].Trim();
                            riOTable.UnitCode = (AHCIOSettingTable.UnitCode)int.Parse(readLine[(int)FlexibleColumn.UnitCode], NumberStyles.AllowHexSpecifier);
                            riOTable.UnitConvertType = (AHCIOSettingTable.TempUnitConvertType)int.Parse(readLine[(int)FlexibleColumn.UnitConvertType]);
                            // These two range texts are stored without trimming;
                            // IsAvailableCommandCount and IsUseAvailableIONo parse them on each
                            // read.
                            riOTable.SettingCommandRange = readLine[(int)FlexibleColumn.SettingCommandRange];
                            riOTable.SettingIONoRange = readLine[(int)FlexibleColumn.SettingIONoRange];
                            riOTable.IO = int.Parse(readLine[(int)FlexibleColumn.IO]);
                            result.Add(riOTable);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // リストをクリアする
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// Remote IO設定テーブル内容リスト初期化処理
        /// </summary>
        private void InitRIOTablesContents()
        {
            // Replaces the shared catalogue on every construction. Order matters because lookups
            // by kind alone take the first entry listed, so the first entry of each kind is the
            // default in both readers and in ContentsNameDisp.
            ContentsList = new List<ContentsModel>();

            // オンオフ
            ContentsList.Add(new ContentsModel(PropertyKind.OnOff, 0x01, "Contency Output"));

            // モード
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x07, "Cooling Emergency(Local-REMOTE)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x08, "Heating Emergency(Local-Remote)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x0D, "Cooling Emergency(Local-HA)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x0E, "Heating Emergency(Local-HA)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x2C, "OA Cooling Emergency(Local-REMOTE)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x2D, "OA Heating Emergency(Local-Remote)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x60, "Cooling Emergency(Local-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x61, "Heating Emergency(Local-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x90, "Cooling Emergency(REMOTE-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x91, "Heating Emergency(Local-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x92, "OA Cooling Emergency(Local-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x93, "OA Heating Emergency(Local-SPDisable)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Mode, 0x94, "External Mode Recovery"));

            // INConnector
            ContentsList.Add(new ContentsModel(PropertyKind.INConnector, 0x01, "IN_CN_A12"));
            ContentsList.Add(new ContentsModel(PropertyKind.INConnector, 0x02, "IN_CN_A13"));
            ContentsList.Add(new ContentsModel(PropertyKind.INConnector, 0x03, "IN_CN_A14"));
            ContentsList.Add(new ContentsModel(PropertyKind.INConnector, 0x04, "IN_CN_A15"));

            // OUTConnector
            ContentsList.Add(new ContentsModel(PropertyKind.OUTConnector, 0x01, "OUT_CN_A08"));
            ContentsList.Add(new ContentsModel(PropertyKind.OUTConnector, 0x02, "OUT_CN_A09"));
            ContentsList.Add(new ContentsModel(PropertyKind.OUTConnector, 0x03, "OUT_CN_A10"));

            // OUTConnectorAO
            ContentsList.Add(new ContentsModel(PropertyKind.OUTConnectorAO, 0x0E, "AnalogOut 0-10V(CN_A02)"));
            ContentsList.Add(new ContentsModel(PropertyKind.OUTConnectorAO, 0x0F, "AnalogOut 2.0-10V(CN_A02)"));

            // PORT
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x01, "#No.1(P5／Master)"));
            // Codes repeat across kinds, so entries are always found by kind and code together;
            // Port codes 0x0E and 0x0F stay distinct from the OUTConnectorAO entries with the same
            // codes and names.
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x02, "#No.2(P5／Slave-A)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x03, "#No.3(P5／Slave-B)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x04, "#No.4(P5／Slave-C)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x05, "#No.5(P5／Slave-D"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x06, "#No.6(P5／Slave-E)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x07, "#No.7(P5／Slave-F)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x08, "#No.8(P5／Slave-G)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x09, "#No.9(P5／Slave-H)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0A, "#No.10(P5／Slave-I)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0B, "#No.11(P5／Slave-J)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0C, "#No.12(P5／Slave-K)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0D, "#No.13(P5／Slave-L)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0E, "AnalogOut 0-10V(CN_A02)"));
            ContentsList.Add(new ContentsModel(PropertyKind.Port, 0x0F, "AnalogOut 2.0-10V(CN_A02)"));
        }

        /// <summary>
        /// Remote IO設定テーブルの重複判定用メソッド
        /// </summary>
        /// <param name="remoteIOTable">Remote IO設定テーブル情報</param>
        /// <param name="redundantList">重複情報のListを返すため</param>
        /// <returns>重複判定</returns>
        public static bool IsRedundantSettings(List<RemoteIOTableModel> remoteIOTable, out List<List<int>> redundantList)
        {
            // Sorts the caller's list in place by IONo, so the caller sees its list reordered
            // afterwards and each recorded group comes out in ascending IONo.
            redundantList = new List<List<int>>();
            remoteIOTable.Sort(RemoteIOTableModel.SortIoNo);

            foreach (var table in remoteIOTable)
            {
                // Each row is compared with every row, itself included, which makes the check
                // quadratic in the table size. CompareSettings is true for a row against itself
                // unless the row is RC, so a count above one means another row with matching
                // settings exists.
                var sameList = remoteIOTable.FindAll(a => a.CompareSettings(table));

                if (sameList == null)
                {
                    continue;
                }

                // RC rows never match any row, themselves included, so they never reach this
                // branch and are never reported.
                if (sameList.Count > 1)
                {
                    // Skips the row when its IONo already appears in a recorded group, so a set of
                    // mutually matching rows is recorded once, from the first of them reached.
                    // Example: rows 3, 7 and 9 with equal settings give the single group [3, 7,
                    // 9].
                    if (redundantList.Find(a => a.Find(b => b == table.IONo) == table.IONo)== null)
                    {
                        // The group holds IONo values, not list positions, so callers report the
                        // rows by their setting numbers.
                        List<int> LineNumberList = new List<int>();
                        foreach (var duplicateTable in sameList)
                        {
                            LineNumberList.Add(duplicateTable.IONo);
                        }
                        redundantList.Add(LineNumberList);
                    }
                }
            }

            // The out list is always created, so callers get an empty list rather than null when
            // nothing collides.
            if (redundantList.Count != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// アドレス設定重複判定用メソッド
        /// </summary>
        /// <param name="remoteIOTable">Remote IO設定テーブル情報</param>
        /// <param name="duplicateAddressIONoList">設定重複している情報</param>
        /// <returns>重複判定</returns>
        public static bool HasDuplicateAddressSettings(List<RemoteIOTableModel> remoteIOTable, out List<DuplicateAddressIONoInfoModel> duplicateAddressIONoList)
        {
            // Rows for which IsUseIoDataTable is true, meaning address count -1 or connector or
            // port contents, are left out, so only the remaining rows are checked for overlapping
            // addresses.
            duplicateAddressIONoList = new List<DuplicateAddressIONoInfoModel>();
            var remoteIOTableFiltered = remoteIOTable.FindAll(a => !IsUseIoDataTable(a));

            // Each run of digits in a name becomes "#", so names that differ only by numbers
            // collapse into one key, and Distinct keeps one key per family. Example: "Input 1" and
            // "Input 12" both become "Input #".
            var filtedNameList = remoteIOTableFiltered.ConvertAll(a => Regex.Replace(a.Name, @"[0-9]+", @"#")).Distinct().ToList();
            foreach (var itemName in filtedNameList)
            {
                // 違うCommandでもあり得る場合と、違うコントローラ側ではあり得る場合を設定する
                var keySettingName = itemName.Replace(Properties.Resources.ALPHABET_FROM_H_TO_N, Properties.Resources.UPPERCASE_ALPHABETS).Replace(Properties.Resources.ALPHABET_FROM_A_TO_G, Properties.Resources.KATAKANA_NO_KUNSHOU_NO_KUN).Replace(Properties.Resources.ALPHABET_FROM_O_TO_Z, Properties.Resources.UPPERCASE_ALPHABET_FROM_O_TO_Z);
                // The key, after the resource-string replacements above, is placed between two
                // resource regex fragments and matched case-insensitively against every filtered
                // name. The key is inserted without escaping, so any regex characters it holds act
                // as pattern syntax.
                var itemsGroupedByName = remoteIOTableFiltered.FindAll(a => Regex.IsMatch(a.Name, Properties.Resources.SEARCH_REGEX_AT_THE_START_OF_THE_ITEM_NAME_AND_NUMBERS + keySettingName + Properties.Resources.SEARCH_REGEX_IN_THE_REST_OF_THE_ITEM_NAME, RegexOptions.IgnoreCase));
                // A group with a single row cannot collide with itself, so only groups of two or
                // more are paired.
                if (itemsGroupedByName.Count > 1)
                {
                    // Each unordered pair in the group is checked once because j starts after i,
                    // and an overlap is recorded under the earlier row's IONo. Example: rows with
                    // IONo 4, 6 and 9 in that list order, where 4 and 9 both hold address 12, give
                    // one entry for IONo 4 listing 9.
                    for (int i = 0;i < itemsGroupedByName.Count - 1;i++)
                    {
                        var item1 = itemsGroupedByName[i];
                        for (int j = i + 1;j < itemsGroupedByName.Count;j++)
                        {
                            var item2 = itemsGroupedByName[j];

                            // Any shared address counts, and Intersect ignores repeats and order
                            // within each address list.
                            var duplicateAddress = item1.AddressList.Intersect(item2.AddressList).ToList();
                            if (duplicateAddress.Count > 0)
                            {
                                // 追加する
                                var duplicateAddressIONoInfo = duplicateAddressIONoList.Find(a => a.IONo == item1.IONo);
                                // One entry is kept per first-row IONo; later overlaps of that
                                // same row append to its list instead of adding another entry.
                                if (duplicateAddressIONoInfo == null)
                                {
                                    duplicateAddressIONoInfo = new DuplicateAddressIONoInfoModel() { IONo = item1.IONo, DuplicateAddressIONoList = new List<int>() };
                                    duplicateAddressIONoList.Add(duplicateAddressIONoInfo);
                                }
                                duplicateAddressIONoInfo.DuplicateAddressIONoList.Add(item2.IONo);
                            }
                        }
                    }
                }
            }

            // True when at least one overlapping pair was found; the out list is empty otherwise.
            return duplicateAddressIONoList.Count > 0;
        }

        /// <summary>
        /// IOテーブルデータの使用有無
        /// </summary>
        /// <param name="ioDataTable">IOテーブルデータ</param>
        /// <returns>判定結果</returns>
        private static bool IsUseIoDataTable(RemoteIOTableModel ioDataTable)
        {
            // A true result marks rows that the address overlap check leaves out: rows with
            // address count -1 and rows whose contents are INConnector, OUTConnector or Port.
            // OnOff, Mode, OUTConnectorAO and None rows fall through to false and are checked.
            if (ioDataTable.SettingAddressCount == -1)
            {
                return true;
            }

            switch (ioDataTable.Contents.ContentsKind)
            {
                case PropertyKind.INConnector:
                case PropertyKind.OUTConnector:
                case PropertyKind.Port:
                    return true;
                default:
                    break;
            }

            return false;
        }
        #endregion

        #region 内部クラス

        /// <summary>
        /// IONo情報保持データ
        /// </summary>
        public class DuplicateAddressIONoInfoModel
        {
            /// <summary>
            /// IONo
            /// </summary>
            public int IONo { get; set; }

            /// <summary>
            /// 重複IONo
            /// </summary>
            public List<int> DuplicateAddressIONoList { get; set; }
        }

        /// <summary>
        /// IOテーブルデータ
        /// </summary>
        [Serializable]
        public class RemoteIOTableModel : IEquatable<RemoteIOTableModel>, IEqualityComparer<RemoteIOTableModel>
        {
            /// <summary>
            /// RCの属性コード
            /// </summary>
            private const int AttributeCodeRC = 999;

            #region プロパティ

            /// <summary>
            /// 変更あり
            /// </summary>
            public bool IsChanged { get; set; }

            /// <summary>
            /// 設定種別
            /// </summary>
            public SettingMode SettingMode { get; set; }

            /// <summary>
            /// 設定数
            /// </summary>
            public int SettingCount { get; set; }

            /// <summary>
            /// IONo
            /// </summary>
            public int IONo { get; set; }

            /// <summary>
            /// 設定IONo範囲
            /// </summary>
            public string SettingIONoRange { get; set; }

            /// <summary>
            /// IONo設定有効状態
            /// </summary>
            public bool IsAvailableIONo
            {
                // Evaluated on each read against the row's current IONo, so changing IONo or
                // SettingIONoRange changes the result immediately.
                get => this.IsUseAvailableIONo(this.IONo);
            }

            /// <summary>
            /// コマンドNo(指定可のみの場合はコントローラFFで固定)
            /// </summary>
            public int CommandNo { get; set; }

            /// <summary>
            /// コマンド範囲
            /// </summary>
            public string SettingCommandRange { get; set; }

            /// <summary>
            /// コマンド有効状態
            /// </summary>
            public bool IsAvailableCommandCount
            {
                get
                {
                    // Checks SettingCount, not CommandNo, against SettingCommandRange. When
                    // AHCCommon.IsMatchBeginEnd reports no match the result is false. Example: a
                    // range yielding min 1 and max 4 with SettingCount 3 gives true, and
                    // SettingCount 5 gives false.
                    bool available = false;
                    int min, max;
                    if (AHCCommon.IsMatchBeginEnd(this.SettingCount, this.SettingCommandRange, out min, out max))
                    {
                        available = (min <= this.SettingCount && this.SettingCount <= max);
                    }
                    return available;
                }
            }

            /// <summary>
            /// 表示No
            /// </summary>
            public int DispNo { get; set; }

            /// <summary>
            /// 設定項目名
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// AndOr
            /// </summary>
            public AndOr AndOr { get; set; }

            /// <summary>
            /// AndOr使用可能
            /// </summary>
            public bool IsUseAndOr { get; set; }

            /// <summary>
            /// AndOr表示可能
            /// </summary>
            public bool IsAndOrDisp
            {
                // True only for Mode or OnOff rows with at least two addresses; CompareSettings
                // uses it to decide whether AND/OR and contents take part in the comparison.
                // Contents and AddressList must both be set before this is read.
                get => (this.Contents.ContentsKind == PropertyKind.Mode || this.Contents.ContentsKind == PropertyKind.OnOff) && !(this.AddressList.Count < 2);
            }

            /// <summary>
            /// 内容
            /// </summary>
            public ContentsModel Contents { get; set; }

            /// <summary>
            /// RC
            /// </summary>
            public bool IsRC { get; set; }

            /// <summary>
            /// 設定アドレスのリスト
            /// </summary>
            public List<int> AddressList { get; set; }

            /// <summary>
            /// 設定単体数
            /// </summary>
            public int SettingAddressCount { get; set; }

            /// <summary>
            /// 設定アドレス範囲
            /// </summary>
            public string SettingAddressRange { get; set; }

            /// <summary>
            /// 有効なアドレスリスト
            /// </summary>
            public List<int> AvailableAddressList
            {
                get
                {
                    List<int> availableAddressList = new List<int>();
                    // Expands every part of SettingAddressRange split on
                    // AHCCommon.SEPARATOR_VERTICAL_BAR, except the RC code 999, into consecutive
                    // integers from the start to the end the helper yields, concatenated in range
                    // order. The list is rebuilt on every read, and a part whose end is below its
                    // start adds nothing.
                    foreach (var splitRange in this.SettingAddressRange.Split(AHCCommon.SEPARATOR_VERTICAL_BAR))
                    {
                        if (splitRange != AttributeCodeRC.ToString())
                        {
                            // 値の取得
                            int indexStart, indexEnd;
                            // The helper's bool result is not checked, so whatever start and end
                            // it outputs for a part are used as they are.
                            AHCCommon.IsMatchBeginEnd(-1, splitRange, out indexStart, out indexEnd);

                            // IndexStartからMax以下の値を追加する
                            for (int index = indexStart; index <= indexEnd; index++)
                            {
                                availableAddressList.Add(index);
                            }
                        }
                    }

                    return availableAddressList;
                }
            }

            /// <summary>
            /// 設定アドレス有効状態
            /// </summary>
            /// <param name="isFlexible">フレキシブルかどうか</param>
            /// <returns>判定</returns>
            public bool IsAvailableAddress(bool isFlexible)
            {
                // The checks run in order of precedence: in the non-flexible table a row with
                // SettingCount 0 passes, then a range that is exactly the RC code passes, then an
                // RC-marked row whose range contains the RC code after its start passes. Only
                // after these must a non-empty address list exist.
                if (!isFlexible && this.SettingCount == 0)
                {
                    return true;
                }

                if (this.IsAddressSettingNotRequired)
                {
                    return true;
                }

                if (this.IsAddressSettingSwitch && this.IsRC)
                {
                    return true;
                }

                if (this.AddressList == null || this.AddressList.Count <= 0)
                {
                    return false;
                }

                // Sorting in place changes the AddressList order the caller sees, and makes
                // AddressList[0] the smallest address, which picks the range block every address
                // must fall in. Example: if the range parts yield blocks 1..4 and 10..12,
                // addresses [11, 10] sort to [10, 11] and pass, while [3, 10] fails because 10 is
                // outside block 1..4.
                this.AddressList.Sort();
                bool available = false;
                foreach (var address in this.AddressList)
                {
                    // The block list is rebuilt for every address, and the loop stops at the first
                    // address outside it, so one stray address makes the whole row invalid.
                    if (this.GetAvailableAddressList(this.AddressList[0]).Contains(address))
                    {
                        available = true;
                    }
                    else
                    {
                        available = false;
                        break;
                    }
                }

                return available;
            }

            /// <summary>
            /// アドレス設定切替判定
            /// </summary>
            /// <returns>結果/True:切替あり/False:切替なし</returns>
            public bool IsAddressSettingSwitch
            {
                // True when the text "999" appears anywhere after the first character of the
                // range, as in "1-16|999". A range that is exactly "999" is reported by
                // IsAddressSettingNotRequired instead, since its match is at index 0. This is a
                // substring search, so "999" inside a longer number also counts.
                get => this.SettingAddressRange.IndexOf(AttributeCodeRC.ToString()) > 0 ? true : false;
            }

            /// <summary>
            /// アドレス設定不要判定
            /// </summary>
            /// <returns>結果/True:設定不要/False:設定必要</returns>
            public bool IsAddressSettingNotRequired
            {
                // An exact match means the row needs no address at all; IsAvailableAddress then
                // accepts it whatever AddressList holds.
                get => this.SettingAddressRange == AttributeCodeRC.ToString() ? true : false;
            }

            /// <summary>
            /// 単位コード
            /// </summary>
            public AHCIOSettingTable.UnitCode UnitCode { get; set; }

            /// <summary>
            /// 単位換算種類
            /// </summary>
            public AHCIOSettingTable.TempUnitConvertType UnitConvertType { get; set; }

            /// <summary>
            /// IO種類
            /// </summary>
            public int IO { get; set; }

            /// <summary>
            /// IO種類（表示用）
            /// </summary>
            public string IODisp { get => this.IO != 1 ? Properties.Resources.INPUT : Properties.Resources.OUTPUT; }
            #endregion

            #region メソッド

            /// <summary>
            /// IONoでの昇順のソート用メソッド
            /// </summary>
            /// <param name="ioDataTable1">IOテーブルデータ</param>
            /// <param name="ioDataTable2">IOテーブルデータ</param>
            /// <returns>判定結果</returns>
            public static int SortIoNo(RemoteIOTableModel ioDataTable1, RemoteIOTableModel ioDataTable2)
            {
                // Returns negative, zero or positive for List.Sort by subtracting the numbers,
                // which relies on their difference fitting in an int.
                return ioDataTable1.IONo - ioDataTable2.IONo;
            }

            /// <summary>
            /// IONoでの降順のソート用メソッド
            /// </summary>
            /// <param name="ioDataTable1">IOテーブルデータ</param>
            /// <param name="ioDataTable2">IOテーブルデータ</param>
            /// <returns>判定結果</returns>
            public static int SortIoNoDesc(RemoteIOTableModel ioDataTable1, RemoteIOTableModel ioDataTable2)
            {
                // Operands are reversed from SortIoNo, giving descending IONo order.
                return ioDataTable2.IONo - ioDataTable1.IONo;
            }

            /// <summary>
            /// CommandNoでの昇順のソート用メソッド
            /// </summary>
            /// <param name="ioDataTable1">IOテーブルデータ</param>
            /// <param name="ioDataTable2">IOテーブルデータ</param>
            /// <returns>判定結果</returns>
            public static int SortCommandNo(RemoteIOTableModel ioDataTable1, RemoteIOTableModel ioDataTable2)
            {
                // Ascending by CommandNo, the key that rows from the flexible table carry in place
                // of IONo.
                return ioDataTable1.CommandNo - ioDataTable2.CommandNo;
            }

            /// <summary>
            /// DispNoでの昇順のソート用メソッド
            /// </summary>
            /// <param name="ioDataTable1">IOテーブルデータ</param>
            /// <param name="ioDataTable2">IOテーブルデータ</param>
            /// <returns>判定結果</returns>
            public static int SortDispNo(RemoteIOTableModel ioDataTable1, RemoteIOTableModel ioDataTable2)
            {
                // Ascending by display number, independent of IONo or CommandNo.
                return ioDataTable1.DispNo - ioDataTable2.DispNo;
            }

            /// <summary>
            /// 設定可能なIONoかどうかを判定する
            /// </summary>
            /// <param name="ioNo">ioNo</param>
            /// <returns>可能なIONoの場合はTrue</returns>
            public bool IsUseAvailableIONo(int ioNo)
            {
                // Walks the parts split on the vertical-bar separator in order and stops at the
                // first part that the helper matches or that parses as a number equal to ioNo. A
                // helper match settles the result from its bounds even when that result is false,
                // so later parts are not looked at. If no part decides, the result stays false.
                bool isAvailable = false;
                foreach (var ioNoRange in (this.SettingIONoRange).Split(AHCCommon.SEPARATOR_VERTICAL_BAR))
                {
                    int min, max;
                    if (AHCCommon.IsMatchBeginEnd(ioNo, ioNoRange, out min, out max))
                    {
                        // A part the helper matches ends the search even when ioNo is outside its
                        // bounds, so a later part that would accept ioNo has no effect.
                        isAvailable = min <= ioNo && ioNo <= max;
                        break;
                    }

                    int ret = 0;
                    // The current part is parsed as one number, so a single value matches only
                    // that IONo; other parts are still looked at.
                    if (int.TryParse(ioNoRange, out ret) && ret == ioNo)
                    {
                        isAvailable = true;
                        break;
                    }
                }

                return isAvailable;
            }

            /// <summary>
            /// 入力値からリストを取得
            /// </summary>
            /// <param name="inputAddress">入力値（"1-3,10"）</param>
            /// <returns>リスト></returns>
            public List<int> GetAddressListFromString(string inputAddress)
            {
                List<int> returnAddressList = new List<int>();
                // Empty input, or input equal to the text of AttributeCodes.RC, gives an empty
                // list. Otherwise each comma-separated part is either a span the helper
                // recognises, expanded within the row's available addresses, or a plain number.
                // Repeats are not added again, and the result keeps input order rather than
                // sorting.
                if (string.IsNullOrEmpty(inputAddress) || inputAddress == AttributeCodes.RC.ToString())
                {
                    return returnAddressList;
                }

                foreach (var splitAddress in inputAddress.Split(AHCCommon.SEPARATOR_COMMA))
                {
                    if (AHCCommon.IsMatchBeginEnd(-1, splitAddress, out int min, out int max))
                    {
                        bool maxStatus = true;
                        // Walks i upward from the span's start. A start below the first available
                        // address discards everything gathered and returns an empty list. The span
                        // stops once i passes the last available address, passes max, or reaches
                        // an address already collected. Example: with available addresses 1..16, a
                        // span 14..20 adds 14, 15 and 16 and stops at 17. If the row's range
                        // yields no available address, First throws.
                        for (int i = min;maxStatus;)
                        {
                            if (this.AvailableAddressList.First() > i)
                            {
                                // One span starting below the allowed range voids the whole input,
                                // including parts already accepted.
                                return new List<int>();
                            }
                            else if (this.AvailableAddressList.Last() < i)
                            {
                                maxStatus = false;
                            }

                            // Max以下ならアドレスリストに追加してインクリメントする
                            if (maxStatus && i <= max && !(returnAddressList.Contains(i)))
                            {
                                returnAddressList.Add(i);
                                i++;
                            }
                            else
                            {
                                maxStatus = false;
                            }
                        }
                    }
                    else
                    {
                        int ret = 0;
                        // A plain number is added without checking it against the available
                        // addresses, unlike spans; text that is not a number is dropped.
                        if (int.TryParse(splitAddress, out ret))
                        {
                            // 今回の設定でリストがなければ追加する
                            if (!(returnAddressList.Contains(ret)))
                            {
                                returnAddressList.Add(ret);
                            }
                        }
                    }
                }

                return returnAddressList;
            }

            /// <summary>
            /// アドレスリストを文字列に変換
            /// アドレスリスト→2,3,5,7-9のように
            /// </summary>
            /// <returns>アドレス設定</returns>
            public string GetAddressSettingFromList()
            {
                // Sorts AddressList in place, then writes each address that starts a run, preceded
                // by the COMMA resource when text already exists, and each address that ends a run
                // of two or more, preceded by the HYPHEN resource; addresses inside a run are
                // skipped. Example: [9, 2, 3, 5, 7, 8] sorts to 2, 3, 5, 7, 8, 9 and yields 2,
                // HYPHEN 3, COMMA 5, COMMA 7, HYPHEN 9.
                StringBuilder settingAddress = new StringBuilder();
                if (this.AddressList == null || 0 >= this.AddressList.Count)
                {
                    return "";
                }

                this.AddressList.Sort();
                foreach (var address in this.AddressList)
                {
                    // リストに１つ手前がない場合は前の文字列にくっつける
                    bool front = !(this.AddressList.Contains(address - 1));

                    // リストに１つ先がない場合は後ろの文字列にくっつける
                    bool back = !(this.AddressList.Contains(address + 1));
                    // A lone address such as 5 has neither neighbour, so the front branch writes
                    // it and the back branch is not reached; it appears once with no hyphen.
                    if (front)
                    {
                        if (settingAddress.Length > 0)
                        {
                            settingAddress.Append(Properties.Resources.COMMA);
                        }

                        settingAddress.Append(address);
                    }
                    else if (back)
                    {
                        settingAddress.Append(Properties.Resources.HYPHEN);
                        settingAddress.Append(address);
                    }
                }

                return settingAddress.ToString();
            }

            /// <summary>
            /// 有効設定アドレス(RC除く)から設定可能なアドレスのリストを取得する
            /// </summary>
            /// <param name="address">選択したアドレス</param>
            /// <returns>リスト</returns>
            public List<int> GetAvailableAddressList(int address)
            {
                // Builds one block of consecutive addresses per non-RC range part. With at least
                // two blocks and an address other than 999, only blocks containing the address are
                // returned, and none gives an empty list. With one block, or address 999, all
                // blocks are concatenated. Example: blocks 1..4 and 10..12 with address 11 give
                // 10, 11, 12; address 5 gives an empty list.
                List<int> returnAvailableAddressList = new List<int>();
                List<List<int>> availableAddressLists = new List<List<int>>();
                foreach (var splitRange in this.SettingAddressRange.Split(AHCCommon.SEPARATOR_VERTICAL_BAR))
                {
                    // INDEX保持用
                    List<int> tmpList = new List<int>();
                    // Same expansion as AvailableAddressList, but kept per range part so that the
                    // block holding the chosen address can be picked below.
                    if (splitRange != AttributeCodeRC.ToString())
                    {
                        // 値の取得
                        int indexStart, indexEnd;
                        AHCCommon.IsMatchBeginEnd(-1, splitRange, out indexStart, out indexEnd);

                        // IndexStartから一つずつプラスして、Max以下なら実行
                        bool maxIndexStatus = true;
                        int indexSplitRange = indexStart;
                        while (maxIndexStatus)
                        {
                            if (indexSplitRange <= indexEnd)
                            {
                                tmpList.Add(indexSplitRange);
                                indexSplitRange++;
                            }
                            else
                            {
                                maxIndexStatus = false;
                            }
                        }

                        availableAddressLists.Add(tmpList);
                    }
                }

                // With only one block there is nothing to choose, so the address is not looked at
                // and the whole block is returned.
                if (availableAddressLists.Count >= 2 && address != AttributeCodeRC)
                {
                    // どのリストの値かを検索する
                    foreach (var addressList in availableAddressLists)
                    {
                        if (addressList.Contains(address))
                        {
                            foreach (var itemList in addressList)
                            {
                                returnAvailableAddressList.Add(itemList);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var addressList in availableAddressLists)
                    {
                        foreach (var itemList in addressList)
                        {
                            returnAvailableAddressList.Add(itemList);
                        }
                    }
                }

                return returnAvailableAddressList;
            }

            /// <summary>
            /// 等しいかどうか
            /// </summary>
            /// <param name="obj">Remote IOテーブルデータ</param>
            /// <returns>Tru/False</returns>
            public override bool Equals(object obj)
            {
                // Only reference identity counts in this overload, so collections that call
                // Equals(object) treat two field-for-field equal rows as different.
                if (obj == null) return false;
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// 等しいかどうか（IOテーブルデータ）
            /// </summary>
            /// <param name="other">IOテーブルデータ</param>
            /// <returns>Tru/False</returns>
            public bool Equals(RemoteIOTableModel other)
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                // Compares every editable field, including AndOr, contents by kind and code, and
                // the address set, but ignores IsChanged, IsRC, IsUseAndOr and IO. Both rows'
                // Contents and AddressList must be set, or these comparisons throw.
                if (this.SettingMode != other.SettingMode)
                {
                    return false;
                }

                if (this.SettingCount != other.SettingCount)
                {
                    return false;
                }

                if (this.IONo != other.IONo)
                {
                    return false;
                }

                if (this.SettingIONoRange != other.SettingIONoRange)
                {
                    return false;
                }

                if (this.CommandNo != other.CommandNo)
                {
                    return false;
                }

                if (this.SettingCommandRange != other.SettingCommandRange)
                {
                    return false;
                }

                if (this.DispNo != other.DispNo)
                {
                    return false;
                }

                if (this.Name != other.Name)
                {
                    return false;
                }

                if (this.AndOr != other.AndOr)
                {
                    return false;
                }

                // This call binds to ContentsModel's typed Equals, so kind and code are compared
                // and the display name is not.
                if (!this.Contents.Equals(other.Contents))
                {
                    return false;
                }

                // Except finds addresses on either side that are missing from the other list.
                // Duplicates and order are ignored.
                var listDiff = this.AddressList.Except(other.AddressList).Union(other.AddressList.Except(this.AddressList));
                // Example: [1, 2, 2] and [2, 1] leave nothing in either difference, so they count
                // as equal here.
                if (0 < listDiff.Count())
                {
                    return false;
                }

                if (this.SettingAddressCount != other.SettingAddressCount)
                {
                    return false;
                }

                if (this.SettingAddressRange != other.SettingAddressRange)
                {
                    return false;
                }

                if (this.UnitCode != other.UnitCode)
                {
                    return false;
                }

                if (this.UnitConvertType != other.UnitConvertType)
                {
                    return false;
                }

                return true;
            }


            /// <summary>
            /// 等しいかどうか（IOテーブルデータ）
            /// </summary>
            /// <param name="ioDataTable1">IOテーブルデータ</param>
            /// <param name="ioDataTable2">IOテーブルデータ</param>
            /// <returns>Tru/False</returns>
            bool IEqualityComparer<RemoteIOTableModel>.Equals(RemoteIOTableModel ioDataTable1, RemoteIOTableModel ioDataTable2)
            {
                // Delegates to the first argument's typed Equals; the instance acting as comparer
                // plays no part in the result.
                return ioDataTable1.Equals(ioDataTable2);
            }

            /// <summary>
            /// 設定判定用
            /// </summary>
            /// <param name="other">IOテーブルデータ</param>
            /// <returns>Tru/False</returns>
            public bool CompareSettings(RemoteIOTableModel other)
            {
                // Decides whether two rows configure the same thing for IsRedundantSettings.
                // CommandNo and the address list in the same order must match; AND/OR counts only
                // when both rows show it; contents count when both show AND/OR or when this row is
                // neither Mode nor OnOff. Example: two Mode rows each with the single address 5
                // but different codes still match, because neither shows AND/OR.
                if (this.CommandNo != other.CommandNo)
                {
                    return false;
                }

                // SequenceEqual is order-sensitive, unlike Equals, so [1, 2] and [2, 1] differ
                // unless the lists were sorted first, as IsAvailableAddress and
                // GetAddressSettingFromList do in place.
                if (!this.AddressList.SequenceEqual(other.AddressList))
                {
                    return false;
                }

                if (this.IsAndOrDisp && other.IsAndOrDisp)
                {
                    if (this.AndOr != other.AndOr)
                    {
                        return false;
                    }
                }

                // Whether contents are checked depends on this row's kind, so the result can
                // differ when the two rows are swapped.
                if ((this.IsAndOrDisp && other.IsAndOrDisp) || (this.Contents.ContentsKind != PropertyKind.Mode && this.Contents.ContentsKind != PropertyKind.OnOff))
                {
                    if (this.Contents.Contents != other.Contents.Contents)
                    {
                        return false;
                    }

                    if (this.Contents.ContentsKind != other.Contents.ContentsKind)
                    {
                        return false;
                    }

                    // ContentsNameDisp reads the shared catalogue, so this compares catalogue
                    // names rather than the names stored in each model.
                    if (this.Contents.ContentsNameDisp != other.Contents.ContentsNameDisp)
                    {
                        return false;
                    }
                }

                // RCブロック内
                if (this.IsRC && other.IsRC)
                {
                    // Two RC rows never match, which keeps every pair of RC rows out of the
                    // redundancy groups.
                    return false;
                }

                // An RC row never matches a non-RC row, so together with the check above an RC row
                // matches nothing, not even itself.
                if (this.IsRC != other.IsRC)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// ハッシュ値を返す
            /// IEquatableを使うと必要
            /// </summary>
            /// <returns>ハッシュ</returns>
            public override int GetHashCode()
            {
                // The hash is the IONo alone, which agrees with the typed Equals because equal
                // rows there must share IONo.
                return this.IONo.GetHashCode();
            }

            /// <summary>
            /// ハッシュ値を返す(RemoteIOTableModel)
            /// </summary>
            /// <param name="ioDataTable">IOテーブルデータ</param>
            /// <returns>ハッシュ</returns>
            int IEqualityComparer<RemoteIOTableModel>.GetHashCode(RemoteIOTableModel ioDataTable)
            {
                return this.GetHashCode();
            }
            #endregion
        }
        #endregion
    }
}
