namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// 運転禁止状態取得クラスモデル
    /// </summary>
    public class OperationProhibitionStatusModel
    {
        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int UnitAddress { get; set; }
        /// <summary>
        /// ON/OFF運転禁止有無状態
        /// </summary>
        public bool OnOffOperationProhibitionStatus { get; set; }
        /// <summary>
        /// 設定温度運転禁止有無状態
        /// </summary>
        public bool SetTempOperationProhibitionStatus { get; set; }
        /// <summary>
        /// モード運転禁止有無状態
        /// </summary>
        public bool ModeOperationProhibitionStatus { get; set; }
        /// <summary>
        /// 風向運転禁止有無状態
        /// </summary>
        public bool WindDirectionOperationProhibitionStatus { get; set; }
        /// <summary>
        /// 風速運転禁止有無状態
        /// </summary>
        public bool WindVelocityOperationProhibitionStatus { get; set; }
        /// <summary>
        /// タイマー運転禁止有無状態
        /// </summary>
        public bool TimerOperationProhibitionStatus { get; set; }
    }
}
