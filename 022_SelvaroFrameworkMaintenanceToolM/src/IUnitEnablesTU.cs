
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種依存のユニットが存在しない仮想ユニット（TU）の機能設定クラス</summary>
    internal sealed class IUnitEnablesTU : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesTU(UnitAttribute a) : base(a) { }
    }
}
