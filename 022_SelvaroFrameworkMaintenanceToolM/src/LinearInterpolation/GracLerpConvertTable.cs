/*
 * Holds one GRAC grid that GracLeap selects by Model and fN. Its pressure labels are fixed, so
 * every grid shares the same axes, and Value carries each grid's own 6 by 7 numbers.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// GRAC系線形補間クラス情報
    /// </summary>
    /// <remarks>
    /// 2021/8/18 受領データ
    /// </remarks>
    public class GracLerpConvertTable : LerpConvertTable
    {
        /// <summary>
        /// 回転数
        /// </summary>
        public double fN { get; set; }
        /// <summary>
        /// 圧縮機機種
        /// </summary>
        public eCompressorModel Model { get; set; }
        /// <summary>
        /// シンクション圧力
        /// </summary>
        public override double[] LabelX
        {
            get
            {
                // Seven suction labels from 2.0 to 11.0 in steps of 1.5, one per Value column.
                // GracLeap raises ls to the first of them, and each read returns a new array.
                return new double[] {
                    2.0,
                    3.5,
                    5,
                    6.5,
                    8,
                    9.5,
                    11.0
                };
            }
        }
        /// <summary>
        /// デスチャージ圧力
        /// </summary>
        public override double[] LabelY
        {
            get
            {
                // Six discharge labels from 8 to 38 in steps of 6, one per Value row. GracLeap
                // raises hs to the first of them.
                return new double[] {
                    8,
                    14,
                    20,
                    26,
                    32,
                    38
                };
            }
        }

        /// <summary>
        /// テーブルの内容
        /// </summary>
        public override double[,] Value { get; set; }

    }
}
