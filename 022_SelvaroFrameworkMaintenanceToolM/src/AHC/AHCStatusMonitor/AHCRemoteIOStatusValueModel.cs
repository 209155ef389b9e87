namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCStatusMonitor
{
    /// <summary>
    /// リモートIO状態 (the AHC remote I/O status reply)
    /// </summary>
    public class AHCRemoteIOStatusValueModel
    {
        public int RemoteIONo { get; private set; }

        /// <summary>
        /// Link status is kept as text, as given to the constructor; it is never parsed.
        /// </summary>
        public string LinkStatus { get; private set; }

        public AHCRemoteIOStatusValueModel(int remoteIONo, string linkStatus)
        {
            this.RemoteIONo = remoteIONo;
            this.LinkStatus = linkStatus;
        }
    }
}
