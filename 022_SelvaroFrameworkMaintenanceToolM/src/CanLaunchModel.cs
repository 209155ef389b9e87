namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 設定起動判定モデル
    /// </summary>
    public class CanLaunchModel
    {
        /// <summary>
        /// パルス設定起動判定フラグ
        /// </summary>
        public bool FlagPulseSetting;

        /// <summary>
        /// 時刻設定起動判定フラグ
        /// </summary>
        public bool FlagTimeSetting;

        /// <summary>
        /// 時間帯設定起動判定フラグ
        /// </summary>
        public bool FlagTimeZoneSetting;

        /// <summary>
        /// バジタルメータコントロール起動判定フラグの取得
        /// </summary>
        /// <returns>true：起動可 false：起動不可</returns>
        public bool GetCanLaunchFlag()
        {
            // Launching needs all three setting checks: pulse, time and time band. Any one that is
            // false blocks it.
            if(this.FlagPulseSetting
                && this.FlagTimeSetting
                && this.FlagTimeZoneSetting)
            {
                return true;
            }

            return false;
        }
    }
}
