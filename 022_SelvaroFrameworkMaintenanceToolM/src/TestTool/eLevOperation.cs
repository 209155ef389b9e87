namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LEV open/close setting of a remote LEV control request (TestToolLibrary.OperateLev sends it as a
    /// number; no member is named)
    /// </summary>
    public enum eLevOperation
    {

    }
}
