namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System;
    
    /// <summary>
    /// 電力量/ガス量
    /// </summary>
    public class PowerModel
    {
        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date;

        /// <summary>
        /// 値
        /// </summary>
        public double PowerValue;

        /// <summary>
        /// 積算から測定による値か判別
        /// true：履歴より取得(計測値)
        /// false：設定値より算出(アナログ)
        /// </summary>
        public bool FlagHistoryPower;
    }
}
