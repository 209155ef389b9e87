namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Kind of device behind a USB serial port (ComPorts): the M-NET converter or anything else.
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values ComPorts names are declared.</remarks>
    public enum eDeviceType
    {
        Other,
        CMS_MNG,
    }
}
