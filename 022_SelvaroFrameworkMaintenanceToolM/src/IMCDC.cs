// Declared nowhere in the checkout; implemented by UnitAttributeMC and UnitAttributeDC.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>MC/DC ユニット</summary>
    public interface IMCDC
    {
        /// <summary>新型か？</summary>
        bool IsNewType { get; }
    }
}
