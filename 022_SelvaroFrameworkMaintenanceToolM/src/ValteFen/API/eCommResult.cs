namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API
{
    /// <summary>
    /// Transport result of one request: OK when the server answered (any HTTP status), CommError when it could not be reached.
    /// </summary>
    public enum eCommResult
    {
        OK,
        CommError,
    }
}
