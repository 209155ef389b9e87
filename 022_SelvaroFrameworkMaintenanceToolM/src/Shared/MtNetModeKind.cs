namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>Operating mode the host starts the library in (MainteToolNetLibrary.MtNetMode).</summary>
    public enum MtNetModeKind
    {
        Normal,
        Cloud,
        // The mode RcDiagramLibrary offers the CH refrigerant circuit diagram in.
        G,
    }
}
