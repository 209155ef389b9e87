namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// Members are implicit values 0 to 9, with Stop at 4.
    /// </summary>
    public enum ePipeState
    {
        High,

        High2,
        
        Middle,
                
        Low,

        Stop,

        HPD,

        LPD,

        LPS,

        P0,

        P3
    }
}
