namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.IncorrectAddressSettingCheck_Simple
{
    /// <summary>
    /// Attribute codes the check sorts the outdoor unit's connected units by; each name carries its code.
    /// </summary>
    public static class AttributeCode
    {
        public const int OC0x9B_PC = 0x9B;
        public const int OC0x84_BC = 0x84;
        public const int OC0xA6_WBC = 0xA6;
    }
}
