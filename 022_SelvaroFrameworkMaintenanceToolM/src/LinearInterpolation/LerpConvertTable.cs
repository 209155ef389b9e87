using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.LinearInterpolation
{
    /// <summary>
    /// 線形補間モジュールの情報格納クラス
    /// </summary>
    /// <remarks>2021/8/8 線形補間の汎用の計算モジュールの移植関連クラス</remarks>
    /// 2021/8/19 publicに修正
    public class LerpConvertTable
    {
            /// <summary>
            /// X軸の情報
            /// </summary>
            public virtual double[] LabelX { get; set; }
            /// <summary>
            /// Y軸の情報
            /// </summary>
            public virtual double[] LabelY { get; set; }
            /// <summary>
            /// テーブルの内容
            /// </summary>
            public virtual double[,] Value { get; set; }

        /// <summary>
        /// 値の行全体を返す
        /// </summary>
        /// <param name="pos">対象の値のY軸座標</param>
        /// <returns>行の値の配列</returns>
        public double[] GetValueRow(int pos)
            => Enumerable.Range(0, Value.GetLength(1)).Select(a => Value[pos, a]).ToArray();

        /// <summary>
        /// 値の列全体を返す
        /// </summary>
        /// <param name="pos">対象の値のX軸座標</param>
        /// <returns>列の値の配列</returns>
        public double[] GetValueCol(int pos)
            => Enumerable.Range(0, Value.GetLength(0)).Select(a => Value[a, pos]).ToArray();

        /// <summary>
        /// 値を返す
        /// </summary>
        /// <param name="x">対象の値のX軸座標</param>
        /// <param name="y">対象の値のY軸座票</param>
        /// <returns>値</returns>
        public double GetValue(int x, int y) => GetValueRow(y)[x];

    }
}
