/*
 * Lets MA units change connect info; every other capability answer comes from UnitEnablesBase.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MAの実施可否情報を管理します。
    /// </summary>
    /// <remarks></remarks>
    internal sealed class IUnitEnablesMA : UnitEnablesBase
    {

        #region 引数付コンストラクター
        /// <summary>
        /// The attribute goes to the base unchanged.
        /// </summary>
        internal IUnitEnablesMA(UnitAttribute unitAttribute) : base(unitAttribute)
        {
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
            // This is true for every MA unit, and no attribute value is checked.
            return true;
        }
        #endregion

    }
}
