using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common {
    /// <summary>
    ///     enum値を扱うクラスを提供します。
    /// </summary>
    /// <typeparam name="T"> 対象Enum </typeparam>
    /// <remarks>
    ///     Valueと、View上に表示するNameを取得する方法を提供します。
    /// </remarks>
    public class EnumModel<T> where T : struct {
        /// <summary>
        ///     Enumの要素数を取得します。
        /// </summary>
        public int Length {
            // Counts declared values, so aliases with the same value are each counted.
            get { return Enum.GetValues(typeof(T)).Length; }
        }

        /// <summary>
        ///     Enumの値リストを取得します。
        /// </summary>
        /// <returns>
        ///     (IEnumerable&lt;T&gt;) Enumの値リスト
        /// </returns>
        public virtual IEnumerable<T> GetValues() {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        ///     Enum値をEnum名に変換します。
        /// </summary>
        /// <param name="val"> Enum値 </param>
        /// <returns>
        ///     (string) Enum名
        /// </returns>
        /// <remarks>
        ///     staticメソッドにすることはできません。
        /// </remarks>
        public virtual string ToName(T val) {
            return val.ToString();
        }

        /// <summary>
        ///     Enum名をEnum値に変換します。
        /// </summary>
        /// <param name="name"> Enum名 </param>
        /// <returns>
        ///     存在する場合、Enum値が返ります。
        ///     存在しない場合、null が返ります。
        /// </returns>
        public virtual T? ToValue(string name) {
            // Comparison goes through ToName, so a subclass that overrides names changes what
            // ToValue accepts. Case is ignored using the current culture.
            foreach (T val in GetValues()) {
                if (String.Equals(ToName(val), name, StringComparison.CurrentCultureIgnoreCase)) {
                    return val;
                }
            }
            // Unknown names give null rather than throwing.
            return null;
        }
    }
}
