namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// 凝縮器(Λ凝縮器)用の線形補間クラス情報
    /// </summary>
    /// <remarks>
    /// The received table is not in the checkout. Its one caller (TestRunSupportLib, ΛCD → ΛCDT)
    /// reads it with the single-axis Calc and 3.15 as the value on both sides out of range, so
    /// this table holds 3.15 over the TH5 range the test-run parameters accept (-30 to 50).
    /// </remarks>
    public class CprLerpConvertTable : LerpConvertTable
    {
        /// <summary>
        /// Λ凝縮器
        /// </summary>
        public override double[] LabelX
        {
            // Two ascending values, one per entry of the single Value row. LabelY stays null, as
            // in NturLerpConvertTable, so only the single-axis Calc overloads apply.
            get
            {
                return new double[] {
                    -30,
                    50
                };
            }
        }
        /// <summary>
        /// ΛCDT
        /// </summary>
        public override double[,] Value
        {
            get
            {
                return new double[,]
                {
                    {
                        3.15,
                        3.15
                    },
                };
            }
        }

    }
}
