namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCStatusMonitor
{
    /// <summary>
    /// 環境計測値 (one channel of the AHC environmental measurement reply)
    /// </summary>
    public class AHCEnvironmentalMeasurementValueModel
    {
        /// <summary>
        /// All values are set only in the constructor; the private setters keep them fixed after
        /// that.
        /// </summary>
        public int ChannelNo { get; private set; }

        /// <summary>
        /// Kept as text, not parsed, so the form the caller passes is the form shown.
        /// </summary>
        public string Temperature { get; private set; }

        public int AlarmStatus { get; private set; }

        public AHCEnvironmentalMeasurementValueModel(int channelNo, string temperature, int alarmStatus)
        {
            this.ChannelNo = channelNo;
            this.Temperature = temperature;
            this.AlarmStatus = alarmStatus;
        }
    }
}
