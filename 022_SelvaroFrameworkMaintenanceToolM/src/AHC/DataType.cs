namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
    /// <summary>
    /// Display conversion patterns AHCIOSettingTable hands to TrsDispDataMethod.TrsDispData.
    /// </summary>
    /// <remarks>
    /// The checkout lacks this class. Each value is the TrsDispData pattern that does what the
    /// caller's unit needs: temperature from the thermistor table (4) or by formula with sign (5),
    /// signed value for pressure and signed numbers (1), plain decimal for percent, frequency,
    /// amounts and status codes (2), the raw value otherwise (0).
    /// </remarks>
    public static class DataType
    {
        public const int Cn_gd_typ_none = 0;
        public const int Cn_gd_typ_pre = 1;
        public const int Cn_gd_typ_per = 2;
        public const int Cn_gd_typ_status = 2;
        public const int Cn_gd_typ_temp = 4;
        public const int Cn_gd_typ_temp_v = 5;
    }
}
