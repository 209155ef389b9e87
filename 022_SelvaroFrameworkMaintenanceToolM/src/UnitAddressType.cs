namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Address range to search (G50UnitInfoList.GetAddressList): indoor units (1 to 50) or outdoor
    /// units (51 to 100).
    /// </summary>
    /// <remarks>The checkout lacks this enum; only the values its callers name are declared.</remarks>
    public enum UnitAddressType
    {
        UnitIC,
        UnitOcOs,
    }
}
