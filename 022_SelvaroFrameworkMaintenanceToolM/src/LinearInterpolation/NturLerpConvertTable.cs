/*
 * One-axis grid for Lerp.Calc: ten ascending LabelX entries and a single Value row of ten entries,
 * which is all the one-axis overloads read. LabelY is not overridden.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// 熱交ドレン率用の線形補間クラス情報
    /// </summary>
    /// <remarks>
    /// 2021/8/18 受領データ
    /// </remarks>
    public class NturLerpConvertTable : LerpConvertTable
    {
        /// <summary>
        /// 入口スワークラス
        /// </summary>
        public override double[] LabelX
        {
            get
            {
                // Uneven steps that grow smaller toward 1.
                return new double[] {
                    0,
                    0.18,
                    0.33,
                    0.5,
                    0.63,
                    0.78,
                    0.86,
                    0.93,
                    0.97,
                    0.99
                };
            }
        }
        /// <summary>
        /// ドレン率
        /// </summary>
        public override double[,] Value
        {
            get
            {
                // Paired with LabelX by position. For example, dt 0.4 lies between 0.33 and 0.5,
                // giving 0.40 + 0.30 × 0.07 / 0.17 ≈ 0.524. With extrapolation, dt 1.0 gives 5.0
                // from the last segment.
                return new double[,]
                {
                    {
                        0,
                        0.20,
                        0.40,
                        0.70,
                        1.00,
                        1.50,
                        2.00,
                        2.70,
                        3.50,
                        4.50
                    },
                };
            }
        }

    }
}
