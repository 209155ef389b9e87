namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 運転禁止状態モデルクラス
    /// </summary>
    public class ProhibitionStatusModel
    {
        /// <summary>
        /// 禁止状態
        /// </summary>
        public ProhibitionStatus Status;

        /// <summary>
        /// 禁止状態種別
        /// </summary>
        public enum ProhibitionStatus
        {
            /// <summary>
            /// 空白
            /// </summary>
            None = 0,
            /// <summary>
            /// 禁止
            /// </summary>
            Prohibition = 1,
            /// <summary>
            /// 解除
            /// </summary>
            Release = 2,
        }
    }

}
