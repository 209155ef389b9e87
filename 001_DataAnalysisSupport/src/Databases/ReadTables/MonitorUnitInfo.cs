/*
 * Reads monitoring-unit item rows into UnitInfoRecord objects: the GetSelectSQL override supplies
 * the query text, and each row's fields are passed to SetFields in column order. A record joins
 * attribute name and address into a display name and can split such a name back apart with a
 * regular expression. DispPattern, DispPatternName and AlarmNoList are not set by SetFields and
 * keep their defaults until assigned elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Databases.ReadTables
{
    public class MonitorUnitInfo : AbstractReadTables<MonitorUnitInfo.UnitInfoRecord>
    {
        #region クラス UnitInfoRecord

        public class UnitInfoRecord : IReadTablesRecord
        {
            #region プロパティ

            /// <summary>
            /// 属性コード
            /// </summary>
            public int AttributeCode { get; set; }
            /// <summary>
            /// 属性名
            /// </summary>
            public string Attribute { get; set; }
            /// <summary>
            /// アドレス
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// No
            /// </summary>
            public int No { get; set; }
            /// <summary>
            /// 項目名
            /// </summary>
            public string Item { get; set; }
            /// <summary>
            /// 監視装置名(属性+アドレス)
            /// </summary>
            public string DispUnit
            {
                get { return string.Format(cs.aiv(),Attribute,Address); }
                // Only a matching value changes Attribute and Address; a non-matching string
                // leaves both untouched and raises no error.
                set
                {
                    Regex regex = new Regex(cs.ais());
                    Match match = regex.Match(value);
                    if (match.Success)
                    {
                        //属性名
                        this.Attribute = match.Groups[cs.ait()].Value;
                        //アドレス
                        this.Address = match.Groups[cs.aiu()].Value;
                    }
                }
            }
			/// <summary>
			/// 監視装置名+項目名
			/// </summary>
			public string DispUnitItem
			{
				// Built from DispUnit on each read, so it follows later changes to Attribute,
				// Address or Item.
				get { return string.Format(cs.air(), DispUnit, Item); }
			}
			/// <summary>
			/// 表示パターン
			/// </summary>
			public int DispPattern { get; set; }
			/// <summary>
			/// 表示パターン名
			/// </summary>
			public string DispPatternName { get; set; }

            /// <summary>
            /// 監視装置で設定されているアラームリスト
            /// </summary>
            public List<int> AlarmNoList { get; set; }

            #endregion

			#region メソッド

			/// <summary>
			/// Expects at least five fields in this order: attribute code, attribute name, address,
			/// number, item. The numeric fields go through Convert.ToInt16, so values outside the
			/// short range throw OverflowException, and the address is rendered through a padding
			/// format.
			/// </summary>
			public void SetFields(object[] fields)
			{
				AttributeCode = Convert.ToInt16(fields[0]);
				Attribute = Convert.ToString(fields[1]);
				//アドレス:数値は5桁で固定なのでパディングする
				Address = string.Format(cs.aiq(), Convert.ToInt16(fields[2]));
				No = Convert.ToInt16(fields[3]);
				Item = Convert.ToString(fields[4]);
			}

            #endregion  
        }
        #endregion

        protected override string GetSelectSQL()
        {
            string selectSql = cs.aiw();
			return selectSql;
		}
	}
}
