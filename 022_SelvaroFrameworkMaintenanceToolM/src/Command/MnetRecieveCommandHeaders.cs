namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// Reply header formats and the NG markers of the operation-data reply (values chosen: not in
    /// the checkout). The formats take the reply code as {0}.
    /// </summary>
    internal static class MnetRecieveCommandHeaders
    {
        /// <summary>reply header of one monitor-target command (its operand string as {0})</summary>
        public const string MonitorTargetCommandMonitorRes = "{0}";
        /// <summary>pattern a data-identification reply must match (its reply code as {0})</summary>
        public const string DataIdentificationMonitorRes = "^{0}";
        public const string OperationDataMonitorNG = "FF";
        public const string OperationDataMonitorNG_Byte1 = "FF";
        public const string OperationDataMonitorNG_Byte2_3 = "FFFF";
    }
}
