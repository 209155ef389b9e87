namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System;
    
    /// <summary>
    /// 稼働時間内外への影響度定数(各CH)電力量判別
    /// </summary>
    public class ChInOutPowerModel
    {
        /// <summary>
        /// 時間帯内の影響度
        /// </summary>
        public Nullable<double> inTimePower;
       
        /// <summary>
        /// 時間帯外の影響度
        /// </summary>
        public Nullable<double> outTimePower;
    }
}
