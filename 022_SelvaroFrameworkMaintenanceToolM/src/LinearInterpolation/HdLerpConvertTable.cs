/*
 * Fixed grid for the two-axis Lerp.Calc: 7 rows that pair with the 7 LabelY entries and 10 columns
 * that pair with the 10 LabelX entries. Every getter builds and returns a new array on each read.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// 高段用配管損失圧力線形補間クラス情報
    /// </summary>
    /// <remarks>2021/8/8 製品単位でのシンクション損失ヘッド[kPa]受領データ</remarks>
    public class HdLerpConvertTable : LerpConvertTable
    {
        /// <summary>
        /// 外気温度
        /// </summary>
        public override double[] LabelX
        {
            get
            {
                // Ten ascending labels, one per Value column; the step widens from 10 to 20 after
                // 60.
                return new double[] {
                    0,10,20,30,40,50,60,80,100,120
                };
            }
        }
        /// <summary>
        /// 室内機能力
        /// </summary>
        public override double[] LabelY
        {
            get
            {
                // Seven labels from 0 to 60, one per Value row.
                return new double[] {
                    0,10,20,30,40,50,60
                };
            }
        }
        /// <summary>
        /// シンクション損失ヘッド[kPa]
        /// </summary>
        public override double[,] Value
        {
            get
            {
                // For k from 1 to 6, row k repeats one value across its first k + 1 columns and
                // then rises. For example, the last row stays at 415 up to an X of 60, so
                // interpolation there is flat, while the first row rises from its first column.
                return new double[,] {
                    { 423, 433, 443, 453, 463, 472,482,501,520,540},
                    { 425, 425, 437, 448, 458, 468,478,498,517,537},
                    { 427, 427, 427, 440, 451, 462,473,493,514,534},
                    { 428, 428, 428, 428, 442, 454,466,488,509,531},
                    { 426, 426, 426, 426, 426, 443,456,481,504,526},
                    { 423, 423, 423, 423, 423, 423,442,471,496,520},
                    { 415, 415, 415, 415, 415, 415,415,458,487,512},
                    };
            }
        }
    }
}
