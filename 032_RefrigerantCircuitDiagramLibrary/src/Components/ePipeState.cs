namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>
    /// Members are implicit values 0 to 4, with Stop last at 4.
    /// </summary>
    public enum ePipeState
    {
        High,

        High2,
        
        Middle,
                
        Low,

        Stop
    }
}
