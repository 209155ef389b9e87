namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Whether the M-NET converter is reached through a USB-serial adapter, on which COM port and of
    /// which series, kept in OperateMode and handed on to MNConverterParam. The checkout lacks this
    /// class; the members are those its callers set and read.
    /// </summary>
    public class UsbSerialConversionInformation
    {
        public enum eSeries
        {
            P,
            M,
        }

        public bool IsActive { get; set; }
        public int ComPortNo { get; set; }
        public eSeries Series { get; set; }
    }
}
