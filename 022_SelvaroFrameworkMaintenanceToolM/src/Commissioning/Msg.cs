namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Commissioning
{
    /// <summary>
    /// Messages of the virtual OC's file checks. The checkout lacks their text: each holds its own name.
    /// </summary>
    internal static class Msg
    {
        internal const string UnitPluginDLLNotFound = nameof(UnitPluginDLLNotFound);
        internal const string ConfigFileNotFound = nameof(ConfigFileNotFound);
    }
}
