using System.CodeDom.Compiler;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region IR
    /// <summary>
    /// IR用、機能可否クラス。
    /// </summary>
    internal sealed class IUnitEnablesIR : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="a">指定ユニット属性オブジェクト。</param>
        internal IUnitEnablesIR(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 冷媒配管接続情報変更メニューの表示可否
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            // This is the only override, so every other screen uses the UnitEnablesBase default.
            return true;
        }

    }
    #endregion
}
