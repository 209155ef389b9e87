// Declared nowhere in the checkout; implemented by UnitAttributeCE/CH/CL.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>チラー系のユニット</summary>
    public interface IChillerUnit
    {
        bool IsNewChiller();
        bool CanShowEdgeTime();
        bool CanShowErrorDetailCode();
    }
}
