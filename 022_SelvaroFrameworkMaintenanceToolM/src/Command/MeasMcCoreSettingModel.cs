using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 計測Mc 時間帯設定 (one core of the charge time-zone reply)
    /// </summary>
    public class MeasMcCoreSettingModel
    {
        /// <summary>開始時刻</summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>料金区分</summary>
        public int PriceCategory { get; set; }
    }
}
