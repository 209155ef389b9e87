namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API
{
    /// <summary>
    /// Result code of the upload service, carried as a number in each JSON answer ("result").
    /// Only ResultOK is named by the callers; nothing in the checkout tells its number, 0 is chosen
    /// (any other value the service sends stays readable as a number, as checkLog writes it).
    /// </summary>
    public enum eAPIResult
    {
        ResultOK = 0,
    }
}
