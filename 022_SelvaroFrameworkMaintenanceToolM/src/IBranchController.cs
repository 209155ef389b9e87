// Declared nowhere in the checkout; implemented by UnitAttributeBC and UnitAttributeBS (the address
// is what UnitInfoManager reads).

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>BC/BS（分岐コントローラ）</summary>
    public interface IBranchController
    {
        /// <summary>ユニットのマシンアドレス</summary>
        int Address { get; }
        int QjThreshold { get; set; }
        void SetBcVersion(int bcVer);
    }
}
