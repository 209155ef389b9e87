/*
 * Reads the display pattern table ordered by pattern number and turns each returned row into a
 * record holding the number, the trimmed name and the value.
 */
using System;
using System.Windows.Forms;

namespace DataAnalysisSupport.Databases.ReadTables
{
    /// <summary>
    /// 表示パターン情報テーブル取得用クラスです。
    /// </summary>
    public class DispPatternInfo : AbstractReadTables<DispPatternInfo.DispPatternInfoRecord>
    {
        #region メソッド

        /// <summary>
        /// SELECT文取得。
        /// </summary>
        /// <returns>SELECT文</returns>
        protected override string GetSelectSQL()
        {
            // Rows come back in ascending disp_pattern_no. SetFields reads columns by position, so
            // this select list and those indexes must change together.
            return @"
                SELECT
                    disp_pattern_no,
                    disp_pattern_nm,
                    disp_pattern_value
                FROM
                    disp_pattern_info
                ORDER BY
                    disp_pattern_no ASC
            ";
        }

        #endregion メソッド

        #region ネスト

        /// <summary>
        /// 表示パターン情報テーブル取得レコードクラスです。
        /// </summary>
        public class DispPatternInfoRecord : IReadTablesRecord
        {
            #region プロパティ

            /// <summary>
            /// 表示パターン番号
            /// </summary>
            public int DispPatternNo { get; set; }

            /// <summary>
            /// 表示パターン名
            /// </summary>
            public string PatternName { get; set; }

            /// <summary>
            /// 表示パターン値
            /// </summary>
            public int PatternValue { get; set; }

            #endregion プロパティ

            /// <summary>
            /// フィールドセット
            /// </summary>
            /// <param name="fields">フィールド配列</param>
            public void SetFields(object[] fields)
            {
                // Convert.ToInt16 throws OverflowException for numbers outside -32768 to 32767 and
                // InvalidCastException for DBNull, even though the properties are int.
                DispPatternNo = Convert.ToInt16(fields[0]);
                // Convert.ToString turns null or DBNull into an empty string before Trim runs.
                PatternName = Convert.ToString(fields[1]).Trim();   // 固定長なので空白削除
                PatternValue = Convert.ToInt16(fields[2]);
            }
        }

        #endregion ネスト
    }
}
