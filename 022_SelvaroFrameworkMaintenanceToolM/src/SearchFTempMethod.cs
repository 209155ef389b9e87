/*
 * Converts temperatures between Celsius and Fahrenheit by looking them up in a fixed table that
 * runs from 0.0 to 40.0 Celsius in half-degree rows. The table is one static array that
 * Init_TempTable fills on first use and that both searches share. SearchFTemp first snaps its
 * input down to a whole or half degree with ado, clamps values that fall off either end of the
 * table, and then takes the row whose CTemp matches exactly. SearchCTemp clamps, special-cases 67
 * and 68, and then scans from the top of the table for the highest row whose FTemp does not exceed
 * the input. IsSkipCelciusValue works on its own, without the table.
 */
using Microsoft.VisualBasic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public static class SearchFTempMethod
    {
        public const int FULL_STEP = 0; // 程度の区分け　全度号
        public const int HALF_STEP = 1; // 程度の区分け　半度号
        /// <summary>
        /// Lookup rows in ascending order of both columns. It stays null until Init_TempTable runs
        /// and is then reused by every later call.
        /// </summary>
        private static typConvertTable[] _typConvertTable;

        /// <summary>
        /// 摂氏 から 華氏 の温度（℃→℉） 計算を行う
        /// </summary>
        /// <param name="dblCTemp"></param>
        /// <param name="intStepType"></param>
        /// <returns></returns>
        public static double SearchFTemp(double dblCTemp, int intStepType)
        {
            double tmp_dblTemp = 0d;
            double dblCTemp_ado;
        
            // Builds the table on the first call only; the range checks below index it directly,
            // so this must come first.
            Init_TempTable();

            // Truncates rather than rounds. With HALF_STEP, 20.7 becomes 20.5 and 20.3 becomes 20;
            // with FULL_STEP both become 20.
            dblCTemp_ado = ado(dblCTemp, intStepType); // convert to nearst value

            // An input below the first row, after snapping, returns the first row's FTemp instead
            // of failing the search.
            if (dblCTemp_ado < _typConvertTable[0].CTemp)
                return _typConvertTable[0].FTemp;

            if (dblCTemp_ado > _typConvertTable[_typConvertTable.Length - 1].CTemp)
            {
                // Above the top row, HALF_STEP returns the last row, and FULL_STEP returns the row
                // before it, the (103, 39.5) row.
                if (intStepType == HALF_STEP)
                    return _typConvertTable[_typConvertTable.Length - 1].FTemp;
                else
                    return _typConvertTable[_typConvertTable.Length - 2].FTemp;
            }

            
            // Exact equality works because ado yields only whole or half values, and those are
            // exactly representable and all present between 0.0 and 40.0. A NaN input fails every
            // comparison and falls through with tmp_dblTemp still 0.
            for (int i = 0; i < _typConvertTable.Length; i++)
            {
                if (dblCTemp_ado == _typConvertTable[i].CTemp)
                {
                    tmp_dblTemp = _typConvertTable[i].FTemp;
                    break;
                }
            }

            // For FULL_STEP only, 20 degrees gives 67 instead of the 68 from the (68, 20.0) row;
            // HALF_STEP keeps 68.
            if (intStepType == FULL_STEP && dblCTemp_ado == 20d)
                tmp_dblTemp = 67d;

            return tmp_dblTemp;
        }

        /// <summary>
        /// 華氏 から 摂氏 の温度（℉→℃） 計算を行う
        /// </summary>
        /// <param name="dblFTemp">華氏</param>
        /// <returns>摂氏</returns>
        public static double SearchCTemp(double dblFTemp)
        {
            double tmp_dblTemp = 0d;
            Init_TempTable();

            // An input below the first row's FTemp returns the first row's CTemp, and an input
            // above the last row's FTemp returns the last row's CTemp.
            if (_typConvertTable[0].FTemp > dblFTemp)
                return _typConvertTable[0].CTemp;

            if (_typConvertTable[_typConvertTable.Length - 1].FTemp < dblFTemp)
                return _typConvertTable[_typConvertTable.Length - 1].CTemp;

            if (dblFTemp == 68d)
                return 20d;

            if (dblFTemp == 67d)
                return 19d;

            Init_TempTable();

            // Scanning from the end of an ascending table finds the highest row whose FTemp is not
            // above the input. A fractional input is therefore floored, and where two rows share
            // an FTemp, the later row wins.
            for (int i = _typConvertTable.Length - 1; i >= 0; i--)
            {
                if (_typConvertTable[i].FTemp <= dblFTemp)
                {
                    tmp_dblTemp = _typConvertTable[i].CTemp;
                    break;
                }
            }

            return tmp_dblTemp;
        }

        #region "Local Function"

        /// <summary>
        /// Snaps a value toward zero to a whole degree. For HALF_STEP it snaps to the half degree
        /// instead when the fractional part is 0.5 or more. The % keeps the sign of a, so a
        /// negative input always takes the Fix branch.
        /// </summary>
        private static double ado(double a, int b)
        {
            double functionReturnValue;
            if (b == HALF_STEP)
            {
                if (((a * 10d) % 10d) >= 5d)
                {
                    // Example: a = 20.7 gives 207 % 10 = 7, so the result is 20 + 0.5 = 20.5.
                    functionReturnValue = ((int)((a * 10d) / 10d)) + 0.5f;
                }
                else
                {
                    functionReturnValue = Conversion.Fix(a);
                }
            }
            else
            {
                functionReturnValue = Conversion.Fix(a);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// ※戻し処理の処理があるかもしれない為、変数自体は性能目的に使い回しはしない！！
        /// </summary>
        public static void Init_TempTable()
        {
            // Later calls return at once, so the array is built a single time per process and
            // shared by both searches.
            if (_typConvertTable != null) return;

            // Order matters. SearchFTemp reads the first and last rows as the ends of the range
            // and SearchCTemp scans downward, so both assume ascending rows.
            _typConvertTable = new[]
            {
                new typConvertTable( 32, 0.0 ),
                new typConvertTable( 33, 0.5 ),
                new typConvertTable( 34, 1.0 ),
                new typConvertTable( 35, 1.5 ),
                new typConvertTable( 36, 2.0 ),
                new typConvertTable( 37, 2.5 ),
                new typConvertTable( 37, 3.0 ),
                new typConvertTable( 38, 3.5 ),
                new typConvertTable( 39, 4.0 ),
                new typConvertTable( 40, 4.5 ),
                new typConvertTable( 41, 5.0 ),
                new typConvertTable( 42, 5.5 ),
                new typConvertTable( 43, 6.0 ),
                new typConvertTable( 44, 6.5 ),
                new typConvertTable( 45, 7.0 ),
                new typConvertTable( 46, 7.5 ),
                new typConvertTable( 46, 8.0 ),
                new typConvertTable( 47, 8.5 ),
                new typConvertTable( 48, 9.0 ),
                new typConvertTable( 49, 9.5 ),
                new typConvertTable( 50, 10.0 ),
                new typConvertTable( 51, 10.5 ),
                new typConvertTable( 52, 11.0 ),
                new typConvertTable( 53, 11.5 ),
                new typConvertTable( 53, 12.0 ),
                new typConvertTable( 54, 12.5 ),
                new typConvertTable( 55, 13.0 ),
                new typConvertTable( 56, 13.5 ),
                new typConvertTable( 57, 14.0 ),
                new typConvertTable( 58, 14.5 ),
                new typConvertTable( 59, 15.0 ),
                new typConvertTable( 60, 15.5 ),
                new typConvertTable( 61, 16.0 ),
                new typConvertTable( 62, 16.5 ),
                new typConvertTable( 63, 17.0 ),
                new typConvertTable( 64, 17.5 ),
                new typConvertTable( 65, 18.0 ),
                new typConvertTable( 66, 18.5 ),
                new typConvertTable( 67, 19.0 ),
                new typConvertTable( 67, 19.5 ),
                new typConvertTable( 68, 20.0 ),
                new typConvertTable( 68, 20.5 ),
                new typConvertTable( 69, 21.0 ),
                new typConvertTable( 70, 21.5 ),
                new typConvertTable( 71, 22.0 ),
                new typConvertTable( 72, 22.5 ),
                new typConvertTable( 73, 23.0 ),
                new typConvertTable( 74, 23.5 ),
                new typConvertTable( 75, 24.0 ),
                new typConvertTable( 76, 24.5 ),
                new typConvertTable( 77, 25.0 ),
                new typConvertTable( 78, 25.5 ),
                new typConvertTable( 79, 26.0 ),
                new typConvertTable( 80, 26.5 ),
                new typConvertTable( 81, 27.0 ),
                new typConvertTable( 82, 27.5 ),
                new typConvertTable( 83, 28.0 ),
                new typConvertTable( 84, 28.5 ),
                new typConvertTable( 85, 29.0 ),
                new typConvertTable( 86, 29.5 ),
                new typConvertTable( 87, 30.0 ),
                new typConvertTable( 88, 30.5 ),
                new typConvertTable( 88, 31.0 ),
                new typConvertTable( 89, 31.5 ),
                new typConvertTable( 89, 32.0 ),
                new typConvertTable( 90, 32.5 ),
                new typConvertTable( 91, 33.0 ),
                new typConvertTable( 92, 33.5 ),
                new typConvertTable( 93, 34.0 ),
                new typConvertTable( 94, 34.5 ),
                new typConvertTable( 95, 35.0 ),
                new typConvertTable( 96, 35.5 ),
                new typConvertTable( 97, 36.0 ),
                new typConvertTable( 98, 36.5 ),
                new typConvertTable( 99, 37.0 ),
                new typConvertTable( 100, 37.5 ),
                new typConvertTable( 100, 38.0 ),
                new typConvertTable( 101, 38.5 ),
                new typConvertTable( 102, 39.0 ),
                new typConvertTable( 103, 39.5 ),
                new typConvertTable( 104, 40.0 ),
            };
        }

        /// <summary>
        /// スキップ値の判定を行う
        /// </summary>
        /// <param name="dblCTemp"></param>
        /// <returns></returns>
        public static bool IsSkipCelciusValue(double dblCTemp)
        {
            var bolRetVal = false;

            // Each listed value is a half-degree row whose first number repeats in an adjacent
            // row. For example, 2.5 and 3.0 both carry 37, and 19.5 shares 67 with 19.0.
            double[] arySkipValue = { 2.5d, 7.5d, 11.5d, 19.5d, 20.5d, 30.5d, 31.5d, 37.5d };

            foreach (var skipValue in arySkipValue)
            {
                // This is an exact double comparison, so 2.50 matches but 2.49 does not; the table
                // is not consulted.
                if (dblCTemp == skipValue)
                {
                    bolRetVal = true;
                    break;
                }
            }

            return bolRetVal;
        }

        #endregion
    }

}
