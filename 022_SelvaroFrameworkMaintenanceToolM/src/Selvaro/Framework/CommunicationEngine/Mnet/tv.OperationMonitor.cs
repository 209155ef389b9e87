namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    internal sealed partial class tv
    {
        // Accessors RefrigerantCircuitLibrary (operation monitor) uses that no tv file declares.
        // Their slices of cnh are not in the checkout, so each fails as the others in tv.4 do.
        internal static string ddu() => NotInTable();
        internal static string fez() => NotInTable();
        internal static string ffa() => NotInTable();
        internal static string ffb() => NotInTable();
        internal static string ffc() => NotInTable();
        internal static string ffd() => NotInTable();
        internal static string ffe() => NotInTable();
        internal static string fff() => NotInTable();
        internal static string ffg() => NotInTable();
        internal static string ffh() => NotInTable();
        internal static string ffi() => NotInTable();
        internal static string ffj() => NotInTable();
        internal static string ffk() => NotInTable();
        internal static string ffl() => NotInTable();
    }
}
