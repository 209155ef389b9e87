namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// 稼働時間内外別_電力量判別用
    /// </summary>
    public class ChPowerDataModel
    {
        /// <summary>
        /// 時間帯内の影響度及び電力量合計値を格納します。
        /// </summary>
        public List<PowerModel> inTimePower = new List<PowerModel>();

        /// <summary>
        /// 時間帯外の影響度及び電力量合計値を格納します。
        /// </summary>
        public List<PowerModel> outTimePower = new List<PowerModel>();
    }
}
