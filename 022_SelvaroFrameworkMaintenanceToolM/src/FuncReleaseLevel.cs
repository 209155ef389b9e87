using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能リリースレベル (flags). Declared from its callers: SettingStep25Model parses a three-character
    /// "1"/"0" string into Brinobex, Advanced and Distributer and tests them with &amp;, so each is its own
    /// bit; the bit values are chosen in the order the string gives them.
    /// </summary>
    [Flags]
    public enum FuncReleaseLevel
    {
        None = 0,
        Brinobex = 1,
        Advanced = 2,
        Distributer = 4,
    }
}
