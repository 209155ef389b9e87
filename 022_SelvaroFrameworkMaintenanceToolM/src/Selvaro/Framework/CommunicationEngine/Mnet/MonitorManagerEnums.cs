namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>How the transmit thread handles a request (TxBufferInfo.TxFunc).</summary>
    internal enum TxFunctionKind
    {
        Polling,
        Transmit,
        Broadcast,
        Response,
    }

    /// <summary>
    /// Queue a request goes to. The value is the queue index and queue 0 is drained first, so
    /// High comes first; MonitorManagerTxThread keeps PriorityCount (3) queues.
    /// </summary>
    internal enum TxPriority
    {
        High = 0,
        Normal = 1,
        Low = 2,
    }

    /// <summary>
    /// Result of handing a monitor setting to the data-storage server: the code 004's
    /// StorageInitialize.ExecInitialize or StartDataCollection.ExecMonitorInput returns, cast as is
    /// (3, a cancelled dialog, has no name).
    /// </summary>
    public enum DataStorageState
    {
        Ok = 0,         // nothing running, or done
        Stop = 2,       // the running monitor was stopped
        Test = 4,       // collect chosen while the monitor runs
        Error = -1,
    }
}
