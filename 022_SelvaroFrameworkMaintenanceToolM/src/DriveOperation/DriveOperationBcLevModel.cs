namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// BC-LEVのモデル
    /// </summary>
    public class DriveOperationBcLevModel
    {
        /// <summary>
        /// 送信、読み込みのアドレス
        /// </summary>
        public int ToAddress;
        /// <summary>
        /// BC-LEVの番号
        /// </summary>
        public int LevNo;
        /// <summary>
        /// BC-LEVのステップ数値
        /// </summary>
        public int LevStep;
        /// <summary>
        /// BC-LEV送信用フラグ
        /// </summary>
        public Flag LevFlag;
        /// <summary>
        /// 監視成功かどうか
        /// </summary>
        public bool IsMonitorSuccess;
        /// <summary>
        /// 正当レスポンスかどうか
        /// </summary>
        public bool IsValid;

        /// <summary>
        /// BC-LEV用のFixFlag状態を識別する列挙型を作る
        /// </summary>
        public enum Flag
        {
            /// <summary>
            /// 固定した
            /// </summary>
            Fixed = 1,
            /// <summary>
            /// 未固定状態
            /// </summary>
            UnFix = 0
        }
    }
}
