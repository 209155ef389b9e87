// The operation-monitor calls of the G-50 driver (declared nowhere in the checkout; worked out from
// G50FamilyDriver, which implements it, and from its callers in 022 MonitorManager).
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// Called when a monitor result has been received; the argument is the time the controller logged it.
    /// </summary>
    public delegate void RxMonitorResultCallback(DateTime txDateTime);

    /// <summary>
    /// G-50 operation monitor: monitor requests kept on the controller, and their results.
    /// </summary>
    public interface IG50OperationMonitor
    {
        int Receive(int address, out string rxCommand, out DateTime rxDateTime, string requestID);

        void StartG50OperationMonitor(int[] txAddresses, string[] txCommands, string requestID, int monitorInterval, int lifeSpan, RxMonitorResultCallback callback);

        void RefreshG50OperationMonitor(string requestID);

        void StopG50OperationMonitor(string requestID);

        bool SetG50RemoteOperationSystemInfo(G50MonitorMailSettingModel g50MonMailSet);

        bool SetG50RemoteOperationMonitor(int[] txAddresses, string[] txCommands, G50MonitorMailSettingModel g50MonMailSet);

        bool SetG50OperationMonitorUnitInfo(string requestID, G50MonitorUnitInfoModel[] unitInfo);

        bool DeleteAllRequestID();

        bool DeleteAllRequestID(string targetRequestID);

        bool GetAllRequestID(out string[] requestIdList);
    }
}
