using System;
using System.Collections.Generic;

namespace DataAnalysisSupport.Databases.ReadTables
{
    /// <summary>
    /// モニタデータ情報テーブル読み込みクラスです。
    /// </summary>
    public class MonitorDataInfo : AbstractReadTables<MonitorDataInfo.DataInfoRecord>
    {
        /// <summary>
        /// 読み込む項目の抽出SQLを取得します。
        /// </summary>
        protected override string GetSelectSQL()
        {
            // The column order must match the indexes read in DataInfoRecord.SetFields; ordering
            // by start time returns the records oldest first.
            return @"SELECT ""meas_start_dt"",""meas_end_dt"",""unit_cnt"",""block_cnt"",""lump_mon"",""cycle"" FROM ""w_meas"" ORDER BY ""meas_start_dt""";
        }

        /// <summary>
        /// モニタデータ情報レコードクラスです。
        /// </summary>
        public class DataInfoRecord : IReadTablesRecord
        {
            /// <summary>
            /// モニタデータ情報レコードのコンストラクタです。
            /// </summary>
            public DataInfoRecord()
            {
                // Both dates default to the current time so a record has defined dates before
                // SetFields fills it from a row.
                this.BeginDateTime = DateTime.Now;
                this.EndDateTime = DateTime.Now;
            }

            /// <summary>
            /// モニタリング開始日時を取得または設定します。
            /// </summary>
            public DateTime BeginDateTime { get; set; }

            /// <summary>
            /// モニタリング終了日時を取得または設定します。
            /// </summary>
            public DateTime EndDateTime { get; set; }

            /// <summary>
            /// 接続ユニット数を取得または設定します。
            /// </summary>
            public int UnitCount { get; set; }

            /// <summary>
            /// モニタリングブロック数を取得または設定します。
            /// </summary>
            public int BlockCount { get; set; }

            /// <summary>
            /// ブロックのモニタ一括数を取得または設定します。
            /// </summary>
            public int LumpMonitor { get; set; }

            /// <summary>
            /// モニタリング周期間隔を取得または設定します。
            /// </summary>
            public int CycleInterval { get; set; }

            /// <summary>
            /// フィールドからデータを設定します。
            /// </summary>
            public void SetFields(object[] fields)
            {
                this.BeginDateTime = Convert.ToDateTime(fields[0]);
                this.EndDateTime = Convert.ToDateTime(fields[1]);
                // These columns go through Convert.ToInt16, so any value outside -32768..32767
                // throws OverflowException even though the properties are int; only BlockCount
                // accepts the full Int32 range.
                this.UnitCount = Convert.ToInt16(fields[2]);
                this.BlockCount = Convert.ToInt32(fields[3]);
                this.LumpMonitor = Convert.ToInt16(fields[4]);
                this.CycleInterval = Convert.ToInt16(fields[5]);
            }
        }
    }

    /// <summary>
    /// モニタデータ接続情報テーブル読み込みクラスです。
    /// </summary>
    public class MonitorConnectInfo : AbstractReadTables<MonitorConnectInfo.ConnectInfoRecord>
    {
        /// <summary>
        /// 読み込む項目の抽出SQLを取得します。
        /// </summary>
        protected override string GetSelectSQL()
        {
            // The column order must match the indexes read in ConnectInfoRecord.SetFields.
            return @"SELECT ""para_list"",""overall_no"",""neighbor_unit_list"" FROM ""PARA_TASK"" ORDER BY ""overall_no""";
        }

        /// <summary>
        /// モニタデータ情報レコードクラスです。
        /// </summary>
        public class ConnectInfoRecord : IReadTablesRecord
        {
            /// <summary>
            /// One neighbouring unit parsed from an "address_attribute" entry in which both parts
            /// are hexadecimal.
            /// </summary>
            public class UnitRecord
            {
                public UnitRecord(string unit)
                {
                    // An entry without '_' makes temp[1] throw IndexOutOfRangeException. For
                    // example, "1A_03" gives Address "26" and AttributeCode 3.
                    string[] temp = unit.Split('_');
                    this.Address = Convert.ToInt32(temp[0], 16).ToString();
                    this.AttributeCode = Convert.ToInt16(temp[1], 16);
                }

                public string Address { get; set; }

                public int AttributeCode { get; set; }

            }
            /// <summary>
            /// ユニット情報を取得または設定します。
            /// </summary>
            public string Unit
            {
                get
                {
                    // Produces "Attribute Address", the same form the setter parses.
                    return string.Format("{0} {1}", this.Attribute, this.Address);
                }
                set
                {
                    // The attribute is letters, digits and hyphens, followed by whitespace and
                    // then the rest of the text as the address. For example, "AB-1 12" gives
                    // Attribute "AB-1" and Address "12". Text that does not match leaves both
                    // properties unchanged.
                    System.Text.RegularExpressions.Regex a = new System.Text.RegularExpressions.Regex(@"^(?<Attribute>[-A-Za-z0-9]+)\s+(?<Address>.+)$");
                    System.Text.RegularExpressions.Match m = a.Match(value);
                    if (m.Success)
                    {
                        this.Attribute = m.Groups["Attribute"].Value;
                        this.Address = m.Groups["Address"].Value;
                    }
                }
            }

            /// <summary>
            /// 属性名を取得または設定します。
            /// </summary>
            public string Attribute { get; set; }

            /// <summary>
            /// 識別アドレスを取得または設定します。
            /// </summary>
            public string Address { get; set; }

            /// <summary>
            /// This is null until SetFields is called.
            /// </summary>
            public List<UnitRecord> ConnectUnitList { get; private set; }

            /// <summary>
            /// フィールドからデータを設定します。
            /// </summary>
            public void SetFields(object[] fields)
            {
                this.Attribute = Convert.ToString(fields[0]);
                // The address is stored as decimal text.
                this.Address = Convert.ToInt16(fields[1]).ToString();
                this.ConnectUnitList = new List<UnitRecord>();
                // A DBNull value converts to an empty string. Empty entries from an empty list or
                // stray commas are skipped, so those cases give an empty list instead of an
                // exception.
                foreach (string s in fields[2].ToString().Split(','))
                {
                    if(s != "")
                    {
                        this.ConnectUnitList.Add(new UnitRecord(s));
                    }
                }
            }
        }
    }
}
