
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存のVAVユニットの機能設定クラス</summary>
    internal sealed class IUnitEnablesVD : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesVD(UnitAttribute a) : base(a) { }
    }
}
