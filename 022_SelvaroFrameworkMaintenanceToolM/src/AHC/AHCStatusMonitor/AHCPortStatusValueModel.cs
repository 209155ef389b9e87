namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCStatusMonitor
{
    /// <summary>
    /// 入出力ポート状態 (one port of the AHC input/output port status replies)
    /// </summary>
    public class AHCPortStatusValueModel
    {
        public int PortNo { get; private set; }

        public int Status { get; private set; }

        public AHCPortStatusValueModel(int portNo, int status)
        {
            this.PortNo = portNo;
            this.Status = status;
        }
    }
}
