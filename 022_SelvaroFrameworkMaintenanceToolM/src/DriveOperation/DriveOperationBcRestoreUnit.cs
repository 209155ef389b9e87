namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// リリース対象機の情報を保持するモデル
    /// </summary>
    public class DriveOperationBcRestoreUnit
    {
        /// <summary>
        /// リリース対象機のアドレス
        /// </summary>
        public int Address;
        /// <summary>
        /// リリース対象機のBC-LEV情報
        /// </summary>
        public int[] LevValues;
    }
}
