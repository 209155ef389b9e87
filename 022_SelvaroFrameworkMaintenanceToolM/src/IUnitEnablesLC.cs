/*
 * Answers which maintenance functions are offered for LC units. Every override here returns true
 * without looking at the unit, except the FU function query, which depends on the unit's type
 * code. Any query not overridden here is answered by UnitEnablesBase.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LCの実施可否情報を管理します。
    /// </summary>
    /// <remarks></remarks>
    internal sealed class IUnitEnablesLC : UnitEnablesBase
    {

        #region 引数付コンストラクター
        /// <summary>
        /// The attribute is only passed on to UnitEnablesBase, and this class keeps no state of its
        /// own.
        /// </summary>
        internal IUnitEnablesLC(UnitAttribute unitAttribute) : base(unitAttribute)
        {
        }
        #endregion

        #region 状態監視

        /// <summary>
        /// 状態監視の可否を返します。
        /// </summary>
        /// <returns>True：状態監視可</returns>
        /// <remarks></remarks>
        public override bool CanStatusMonitor()
        {
            // This override never reads UnitAtr, so status monitoring is offered for every LC unit
            // whatever its codes are.
            return true;
        }
        #endregion

        #region 試運転スイッチ

        /// <summary>
        /// 試運転スイッチの可否を返します。
        /// </summary>
        /// <returns>True：試運転ボタン表示可</returns>
        /// <remarks></remarks>
        public override bool CanOperate()
        {
            return true;
        }

        #endregion

        #region エラー履歴

        /// <summary>
        /// エラー履歴の可否を返し
        /// </summary>
        /// <returns>True：エラー履歴可</returns>
        /// <remarks></remarks>
        public override bool CanErrorHistory()
        {
            return true;
        }
        #endregion

        #region システム図

        /// <summary>
        /// システム図の可否を返します。
        /// </summary>
        /// <returns>True：システム図可能</returns>
        /// <remarks></remarks>
        public override bool CanDispSystemDiagram()
        {
            return true;
        }
        #endregion

        #region 接続情報
        /// <summary>
        /// 接続情報の可否を返します。
        /// </summary>
        /// <returns>True：接続情報可能</returns>
        /// <remarks></remarks>
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
        #endregion

        #region FU機能情報取得(完全個別のみ)

        /// <summary>
        /// FU機能の可否を返します
        /// </summary>
        /// <returns>True:FU機能実行可能</returns>
        public override bool CanFuFunctionMonitor()
        {
            // Only TypeCode 114 enables the FU function. A unit reporting 113 or 115, for example,
            // skips this branch and reaches the final return false.
            if (UnitAtr.TypeCode == 114)
            {
                return true;
            }
            return false;
        }

        #endregion
    }

}
