namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    internal sealed partial class tv
    {
        // Accessors the Import file readers (ModelDataFile, MonitorInfoFile, OperationDataFile) use and no tv file
        // declares; their slices of cnh are not in the checkout, so each fails as tv.4.cs's do.
        internal static string fbk() => NotInTable();
        internal static string fbl() => NotInTable();
        internal static string fbm() => NotInTable();
        internal static string fbn() => NotInTable();
        internal static string deu() => NotInTable();
        internal static string eyq() => NotInTable();
        internal static string fbi() => NotInTable();
        internal static string fbj() => NotInTable();
    }
}
