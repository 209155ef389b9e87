namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 異常情報モデル
    /// </summary>
    /// <remarks>
    /// 異常情報の確認モデル
    /// </remarks>
    public class AbnormalityCodeModel
    {
        #region 異常状態
        /// <summary>
        /// AbnormalityCode only matters in the Abnormality state. Resume always reads as normal,
        /// and None gives an empty text.
        /// </summary>
        public enum AbnormalityStateKind
        {
            /// <summary>
            /// 該当値なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 復帰
            /// </summary>
            Resume = 1,

            /// <summary>
            /// 異常
            /// </summary>
            Abnormality = 2
        }
        #endregion

        #region 異常情報

        /// <summary>
        /// 異常状態
        /// </summary>
        public AbnormalityStateKind AbnormalityState;

        /// <summary>
        /// 異常コード
        /// </summary>
        public int AbnormalityCode;

        #endregion
    }
}
