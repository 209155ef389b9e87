namespace RefrigerantCircuitDiagramLibrary.i18n
{
    /// <summary>
    /// Hidden-string table of resource string keys (missing from the checkout).
    /// The text is left out, so each field stays null and a job that needs one of these strings
    /// stops there.
    /// </summary>
    internal static class SR
    {
        internal static readonly string Paste;
    }
}
