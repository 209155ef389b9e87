namespace RefrigerantCircuitDiagramLibrary.i18n
{
    /// <summary>
    /// Hidden-string table of resource dictionary names (missing from the checkout).
    /// The text is left out, so each field stays null and a job that needs one of these strings
    /// stops there.
    /// </summary>
    internal static class ResKey
    {
        internal static readonly string rcDiagramBackgroundPattern;
    }
}
