// Declared nowhere in the checkout; implemented by UnitAttributeBC and UnitAttributeBS.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>BC/BS（分岐コントローラ）</summary>
    public interface IBranchController
    {
        int QjThreshold { get; set; }
        void SetBcVersion(int bcVer);
    }
}
