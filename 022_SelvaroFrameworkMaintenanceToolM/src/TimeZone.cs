/*
 * Models a time zone as a start and end TimeSpan, and a week as seven such zones whose slots begin
 * null. Also formats a zone as display text.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 時間帯
    /// </summary>
    public class TimeZoneModel
    {
        /// <summary>
        /// 開始時刻
        /// </summary>
        public TimeSpan StartTime;

        /// <summary>
        /// 終了時刻
        /// </summary>
        public TimeSpan EndTime;

        /// <summary>
        /// 表示用への変換
        /// </summary>
        /// <returns>変換後文字列</returns>
        public string TimeZoneToStr()
        {
            // A zone with both ends at 00:00 counts as no zone and shows its own resource text.
            // Only hours and minutes are checked, so seconds are ignored.
            if(this.StartTime.Hours == 0 && this.StartTime.Minutes == 0 
                && this.EndTime.Hours == 0 && this.EndTime.Minutes == 0)
            {
                return Properties.Resources.OldMeasMcManage_TimeZoneNone;
            }

            var sb = new StringBuilder();

            // Hours and minutes are each formatted with the format string from tv.cvm(). They are
            // joined by the colon and wave-dash resource strings in the order start hours, start
            // minutes, end hours, end minutes.
            sb.Append(this.StartTime.Hours.ToString((string)tv.cvm()));
            sb.Append(Properties.Resources.OldMeasMcManage_TimeZoneColon);
            sb.Append(this.StartTime.Minutes.ToString((string)tv.cvm()));
            sb.Append(Properties.Resources.OldMeasMcManage_TimeZoneWaveDash);
            sb.Append(this.EndTime.Hours.ToString((string)tv.cvm()));
            sb.Append(Properties.Resources.OldMeasMcManage_TimeZoneColon);
            sb.Append(this.EndTime.Minutes.ToString((string)tv.cvm()));

            return sb.ToString();
        }
    }

    /// <summary>
    /// 1週間の時間帯
    /// </summary>
    public class OneWeekTimeZoneModel
    {
        /// <summary>
        /// 1周分の時間帯
        /// </summary>
        public TimeZoneModel[] OneWeekTimeZone = new TimeZoneModel[7];
    }
}
