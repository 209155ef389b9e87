namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// 任意設定用ディップSW種類
    /// </summary>
    public enum SwitchKind
    {
        /// <summary>
        /// SW1
        /// </summary>
        SW1,

        /// <summary>
        /// SW2
        /// </summary>
        SW2,

        /// <summary>
        /// SW3
        /// </summary>
        SW3,

        /// <summary>
        /// SW4
        /// </summary>
        SW4,

        /// <summary>
        /// SW5
        /// </summary>
        SW5,

        /// <summary>
        /// SW6
        /// </summary>
        SW6,

        /// <summary>
        /// SW7
        /// </summary>
        SW7,

        /// <summary>
        /// SW8
        /// </summary>
        SW8,

        /// <summary>
        /// SW101
        /// </summary>
        SW101,

        /// <summary>
        /// SWIC
        /// </summary>
        SWIC,

        /// <summary>
        /// SWT
        /// </summary>
        SWT,

        /// <summary>
        /// SWA
        /// </summary>
        SWA,

        /// <summary>
        /// SWC
        /// </summary>
        SWC,

        /// <summary>
        /// SW11
        /// </summary>
        SW11,

        /// <summary>
        /// 基板上のジャンパ(J1～J3)
        /// </summary>
        JP,

        /// <summary>
        /// SW種類の個数
        /// </summary>
        Count
    }
}
