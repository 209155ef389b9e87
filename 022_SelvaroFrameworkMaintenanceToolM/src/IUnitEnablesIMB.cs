/*
 * Grants the status monitor, state switch and error history menus to every IMB unit without
 * reading the attribute. Every other capability falls back to the UnitEnablesBase behaviour.
 */
using System.CodeDom.Compiler;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region IMB
    /// <summary>
    /// IMB用、機能可否クラス。
    /// </summary>
    internal sealed class IUnitEnablesIMB : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="a">指定ユニット属性オブジェクト。</param>
        internal IUnitEnablesIMB(UnitAttribute a) : base(a) { }

        /// <summary>
        /// ユニット情報監視画面の機種ごとの表示制御を行う。
        /// </summary>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// ユニット状態切替メニューの機種ごとの表示制御
        /// </summary>
        public override bool CanOperate()
        {
            // Unlike the IC rules, no model codes are excluded from the state switch menu here.
            return true;
        }

        /// <summary>
        /// エラー履歴メニューの機種ごとの表示可否
        /// </summary>
        public override bool CanErrorHistory()
        {
            return true;
        }

    }
        #endregion
}
