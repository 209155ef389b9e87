using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 解析用のファイル出力に必要な120611R7追加工交デ(室内機)のモデルクラスです。
    /// </summary>
    public class TsvAdditionalInfo
    {
        /// <summary>
        /// ユニット情報のリスト
        /// </summary>
        public List<Unit> KeitoUnits { get; set; }

        /// <summary>
        /// 解析用のファイル出力に必要な120611R7追加工交デ(室内機)ユニット情報のモデルクラスです。
        /// </summary>
        public class Unit
        {
            /// <summary>
            /// ユニットアドレス
            /// </summary>
            public int Address { get; set; }

            /// <summary>
            /// ユニットのケース数情報
            /// </summary>
            public CompTotalCount TotalCount { get; set; }

            /// <summary>
            /// ユニットのケース時間情報
            /// </summary>
            public CompTotalTime TotalTime { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Unit()
            {
                // Both totals are created here so a new unit never has null count or time data;
                // these types are not shown, so their contents are not described.
                this.TotalCount = new CompTotalCount();
                this.TotalTime = new CompTotalTime();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TsvAdditionalInfo()
        {
            // Starts empty rather than null, so callers can add units and enumerate the list
            // without a null check; a setter can still replace it with null.
            this.KeitoUnits = new List<Unit>();
        }        
    }
}
