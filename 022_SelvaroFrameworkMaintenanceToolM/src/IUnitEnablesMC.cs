/*
 * Grants MC units error history and connect-info changes without checking any attribute; the other
 * capability queries are answered by UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MCの実施可否情報を管理します。
    /// </summary>
    /// <remarks></remarks>
    internal sealed class IUnitEnablesMC : UnitEnablesBase
    {

        #region 引数付コンストラクター
        /// <summary>
        /// No fields are added; the attribute is handed to the base as it is.
        /// </summary>
        internal IUnitEnablesMC(UnitAttribute unitAttribute) : base(unitAttribute)
        {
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
            // This is always true, so error history is offered for any MC address.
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

    }
}
