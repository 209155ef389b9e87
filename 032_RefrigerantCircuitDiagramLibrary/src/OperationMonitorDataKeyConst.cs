namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// Table attribute names of the indoor-unit tables, compared by the operation monitor (022)
    /// with UnitAttribute.TableAttributeName (missing from the checkout). Those names come from a
    /// hidden-string table there, so the text is left out here too: each field stays null, and a
    /// comparison with a real table name never matches.
    /// </summary>
    public static class OperationMonitorDataKeyConst
    {
        public static readonly string TABLE_NAME_IC;
        public static readonly string TABLE_NAME_FU;
    }
}
