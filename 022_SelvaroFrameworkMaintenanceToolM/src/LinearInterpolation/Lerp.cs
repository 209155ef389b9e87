/*
 * Piecewise-linear lookup over LerpConvertTable grids, on one axis (LabelX against row 0) or on
 * two axes (LabelX across columns, LabelY down rows). Every public Calc goes through the private
 * alg overloads. GetNearIndex finds the label segment containing each coordinate, and algd draws a
 * line through that segment's two end points. The overloads without defaults extrapolate past the
 * labels using the end segments. The overloads with defMin and defMax return one of those values
 * instead. Labels are assumed to be in ascending order.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// 線形補間クラス
    /// </summary>
    /// <remarks>2021/8/8 線形補間の汎用の計算モジュール移植</remarks>
    public static class Lerp
    {
 
        /// <summary>
        /// Where GetNearIndex placed a coordinate: inside the labels, above the last one, or below
        /// the first one.
        /// </summary>
        public enum RangeCheck
        {
            /// <summary>指定の配列内</summary>
            Ok,
            /// <summary>配列の上限を超えている</summary>
            Upper,
            /// <summary>配列の下限を超えている</summary>
            Lower,
        }

        #region stati method

        /// <summary>
        /// X軸のみの線形補間(範囲外はデフォルト値を返す)
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dt">対象値</param>
        /// <param name="defMin">デフォルト最小値(対象値が最小側にはみ出したとき)</param>
        /// <param name="defMax">デフォルト最大値(対象値が最大側にはみ出したとき)</param>
        /// <returns>線形補間結果</returns>
        public static double Calc(LerpConvertTable tbl, double dt, double defMin, double defMax)
        {
            // A dt below LabelX returns defMin and one above returns defMax; a dt inside the
            // labels is interpolated along row 0.
            return alg(tbl, dt, defMin, defMax, false);
        }

        /// <summary>
        /// X軸のみの線形補間(範囲外も補間計算する)
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dt">対象値</param>
        /// <returns>線形補間結果</returns>
        public static double Calc(LerpConvertTable tbl, double dt)
        {
            // The NaN defaults are never returned, because isCalcOutOfRange true turns
            // out-of-range input into extrapolation from the end segments.
            return alg(tbl, dt, double.NaN, double.NaN, true);
        }

        /// <summary>
        /// X軸・Y軸の線形補間(範囲外はデフォルト値を返す)
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dtX">X軸系の対象値</param>
        /// <param name="dtY">Y軸系の対象値</param>
        /// <param name="defMin">デフォルト最小値(対象値が最小側にはみ出したとき)</param>
        /// <param name="defMax">デフォルト最大値(対象値が最大側にはみ出したとき)</param>
        /// <returns>線形補間結果</returns>
        public static double Calc(LerpConvertTable tbl, double dtX, double dtY, double defMin, double defMax)
        {
            return alg(tbl, dtX, dtY, defMin, defMax, false);
        }

        /// <summary>
        /// X軸・Y軸の線形補間(範囲外も補間計算する)
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dtX">X軸系の対象値</param>
        /// <param name="dtY">Y軸系の対象値</param>
        /// <returns>線形補間結果</returns>
        public static double Calc(LerpConvertTable tbl, double dtX, double dtY)
        {
            return alg(tbl, dtX, dtY, double.NaN, double.NaN, true);
        }

        /// <summary>
        /// 対象値に近い配列のインデックスを返す線形補間モジュール
        /// </summary>
        /// <param name="tbl">配列情報</param>
        /// <param name="dt">対象値</param>
        /// <returns>該当のインデックス</returns>
        /// <remarks>2021/8/8 移植</remarks>
        private static int alg(double[] tbl, double dt)
        {
            // Returns -1 below the first label; otherwise the first index whose label is at or
            // above dt, or tbl.Length when dt exceeds every label. For {2.0, 3.5, 5}, dt 4 gives 2
            // and dt 6 gives 3.
            if (tbl[0] > dt)
            {
                return -1;
            }
            var i = 0;
            for (i = 0; i < tbl.Length; i++)
            {
                if (tbl[i] >= dt)
                {
                    break;
                }
            }
            return i;
        }

        /// <summary>
        /// 線形補間用モジュール
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dt">対象値</param>
        /// <param name="defMin">デフォルト最小値(対象値が最小側にはみ出したとき)</param>
        /// <param name="defMax">デフォルト最大値(対象値が最大側にはみ出したとき)</param>
        /// <returns>線形補間結果</returns>
        /// <remarks>2021/8/8 移植</remarks>
        private static double alg(LerpConvertTable tbl, double dt, double defMin, double defMax, bool isCalcOutOfRange)
        {
            // The one-axis lookup reads only LabelX and the first Value row.
            return alg(tbl.LabelX, tbl.GetValueRow(0), dt, defMin, defMax, isCalcOutOfRange);
        }

        /// <summary>
        /// 線形補間用モジュール
        /// </summary>
        /// <param name="tbl">線形補間用テーブル</param>
        /// <param name="dtX">X軸系の対象値</param>
        /// <param name="dtY">Y軸系の対象値</param>
        /// <param name="defMin">デフォルト最小値(対象値が最小側にはみ出したとき)</param>
        /// <param name="defMax">デフォルト最大値(対象値が最大側にはみ出したとき)</param>
        /// <returns>線形補間結果</returns>
        /// <remarks>2021/8/8 移植</remarks>
        private static double alg(LerpConvertTable tbl, double dtX, double dtY, double defMin, double defMax, bool isCalcOutOfRange = false)
        {
            var labelX = tbl.LabelX;
            var labelY = tbl.LabelY;
            if (labelY.Length == 0)
            {
                // Y軸情報が無いときはX軸のみ補完計算で結果を返す
                return alg(tbl, dtX, defMin, defMax, isCalcOutOfRange);
            }

            // Both axes are checked before any value is read. When defaults are in use, the first
            // out-of-range axis decides whether defMin or defMax comes back.
            switch (GetNearIndex(labelX, dtX, isCalcOutOfRange, out int r0))
            {
                case RangeCheck.Upper:
                    return defMax;
                case RangeCheck.Lower:
                    return defMin;
            }

            switch (GetNearIndex(labelY, dtY, isCalcOutOfRange, out int r1))
            {
                case RangeCheck.Upper:
                    return defMax;
                case RangeCheck.Lower:
                    return defMin;
            }
            // An index is 0 only when the input equals that axis's first label. If both are 0, the
            // corner value is returned directly. The next two branches interpolate along one axis
            // only when the other sits on its first label.
            if (r0 == 0 && r1 == 0)
            {
                return tbl.GetValue(r0, r1);
            }
            else if (r1 == 0)
            {
                return alg(labelX, tbl.GetValueRow(r1), dtX, defMin, defMax, isCalcOutOfRange);
            }
            else if (r0 == 0)
            {
                return alg(labelY, tbl.GetValueCol(r0), dtY, defMin, defMax, isCalcOutOfRange);
            }
            else
            {
                    // General case: interpolate along X in the two rows that bracket dtY, then
                    // interpolate those two results along Y. With X labels {2.0, 3.5}, Y labels
                    // {8, 14}, rows 69, 58 and 64, 53.3, dtX 2.75 and dtY 11, the rows give 63.5
                    // and 58.65, and then about 61.08.
                    var y0 = alg(labelX, tbl.GetValueRow(r1 - 1), dtX, defMin, defMax, isCalcOutOfRange);
                    var y1 = alg(labelX, tbl.GetValueRow(r1), dtX, defMin, defMax, isCalcOutOfRange);
                    var labelv = new double[] { labelY[r1 - 1], labelY[r1] };
                    var vs = new double[] { y0, y1 };
                    return alg(labelv, vs, dtY, defMin, defMax, isCalcOutOfRange);
            }
        }

        private static double alg(double[] tblX, double[] tblY, double dt, double defMin, double defMax, bool isCalcOutOfRange)
        {
            // Labels and values pair by position, so a value row or column whose length differs
            // from its labels throws ArgumentException.
            if (tblX.Length != tblY.Length)
            {
                throw new System.ArgumentException();
            }            
            switch (GetNearIndex(tblX, dt, isCalcOutOfRange, out int r0))
            {
                case RangeCheck.Upper:
                    return defMax;
                case RangeCheck.Lower:
                    return defMin;
                default:
                    // Index 0 means dt equals the first label, so that value is returned directly.
                    // Otherwise the segment from r0 - 1 to r0 is used; for a clamped index that
                    // segment is the first or last one, and the line is extended beyond it.
                    return r0 == 0 ? tblY[r0] : algd(tblX[r0 - 1], tblX[r0], tblY[r0 - 1], tblY[r0], dt);
            }
        }

        private static double algd(double x0, double x1, double y0, double y1, double dt)
        {
            // Line through (x0, y0) and (x1, y1) evaluated at dt; a dt outside x0..x1 is
            // extrapolated along the same line.
            return y0 + ((y1 - y0) * (dt - x0) / (x1 - x0));
        }

        /// <summary>
        /// The index comes back as the upper end of a usable segment: 1 below the labels and Length
        /// - 1 above them, so algd extends the first or last segment. A NaN dt fails every
        /// comparison and counts as above the labels.
        /// </summary>
        public static RangeCheck GetNearIndex(double[] tbl, double dt, bool isCalcOutOfRange, out int index)
        {
            var r = RangeCheck.Ok;
            index = alg(tbl, dt);
            if (index < 0)
            {
                r = RangeCheck.Lower;
                index = 1;
            }
            if (index == tbl.Length)
            {
                r = RangeCheck.Upper;
                index = tbl.Length - 1;
            }
            // With isCalcOutOfRange true, callers always see Ok and extrapolate; otherwise Lower
            // or Upper makes them return defMin or defMax.
            return isCalcOutOfRange ? RangeCheck.Ok : r;
        }


        #endregion

    }
}
