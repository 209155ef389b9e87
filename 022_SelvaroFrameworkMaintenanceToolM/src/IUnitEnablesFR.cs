namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// IUnitのフラグ用クラス(FR)
    /// </summary>
    internal sealed class IUnitEnablesFR : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="unitAttribute">アドレスごとに管理元となるインスタンス</param>
        internal IUnitEnablesFR(UnitAttribute unitAttribute)
        : base(unitAttribute)
        {}

        /// <summary>
        /// 接続変更
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            // FR turns on only connection change; every other flag keeps the base setting.
            return true;
        }
    }
}
