/*
 * Enables the status monitor, error history and refrigerant piping connection change menus for
 * every IU unit, whatever its attributes. All other capabilities keep the UnitEnablesBase
 * behaviour.
 */
using System.CodeDom.Compiler;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region IU
    /// <summary>
    /// IU用、機能可否クラス。
    /// </summary>
    internal sealed class IUnitEnablesIU : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="a">指定ユニット属性オブジェクト。</param>
        internal IUnitEnablesIU(UnitAttribute a) : base(a) { }

        /// <summary>
        /// ユニット情報監視画面の機種ごとの表示制御を行う。
        /// </summary>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// エラー履歴メニューの機種ごとの表示可否
        /// </summary>
        public override bool CanErrorHistory()
        {
            return true;
        }

        /// <summary>
        /// 冷媒配管接続情報変更メニューの表示可否
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            // Returns true without checking model codes, whereas the IC version excludes six of
            // them.
            return true;
        }

    }
    #endregion
}
