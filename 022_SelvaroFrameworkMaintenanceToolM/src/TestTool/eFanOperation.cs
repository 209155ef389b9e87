namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Fan output control operation (TestToolLibrary.OperateFan sends it as a number). Only
    /// SetValueAndFix is named; its number is not in the checkout, 1 is chosen (0 left for release).
    /// </summary>
    public enum eFanOperation
    {
        SetValueAndFix = 1,
    }
}
