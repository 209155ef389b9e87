namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// The data-storage connection kept in OperateMode. The checkout lacks this class and no caller
    /// reads a member of it.
    /// </summary>
    public class DataStorageInfomation
    {
    }
}
