/*
 * Collects unit address and attribute-code pairs in insertion order, wrapping each pair in a Units
 * object and returning them by index, by enumeration or as the list itself.
 */
namespace Selvaro.Framework
{
    using System.Collections.Generic;

    /// <summary>
    /// ユニットアドレスのリストを提供します。
    /// </summary>
    public sealed class ConnectInfo
    {
        private List<Units> units;
        /// <summary>
        /// ユニットアドレス情報を取得します。
        /// </summary>
        public List<Units> UnitList
        {
            // Returns the live list rather than a copy, so anything a caller adds or removes here
            // also changes Count, the indexer and enumeration.
            get { return this.units; }
        }
        /// <summary>
        /// ユニット数を取得します。
        /// </summary>
        public int Count
        {
            get { return this.units.Count; }
        }
        /// <summary>
        /// ユニットアドレスリストを初期化します。
        /// </summary>
        public ConnectInfo()
        {
            this.units = new List<Units>();
        }
        /// <summary>
        /// ユニットプロパティを追加します。
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <param name="attributeCode">ユニット属性</param>
        public void Add(int address, int attributeCode)
        {
            // No duplicate check is made, so adding the same address and attribute twice stores
            // two equal entries.
            Units u = new Units(address, attributeCode);

            this.units.Add(u);
        }
        /// <summary>
        /// ユニットアドレスを配列で取得します。
        /// </summary>
        /// <param name="idx">配列番号</param>
        /// <returns>ユニット情報</returns>
        public Units this[int idx]
        {
            get { return this.units[idx]; }
        }
        /// <summary>
        /// ユニットアドレスを反復処理する列挙子
        /// </summary>
        public IEnumerator<Units> GetEnumerator()
        {
            // A public GetEnumerator lets foreach run over ConnectInfo directly; changing the list
            // during such a loop makes List throw.
            foreach (Units u in this.units)
            {
                yield return u;
            }
        }
    }
}
