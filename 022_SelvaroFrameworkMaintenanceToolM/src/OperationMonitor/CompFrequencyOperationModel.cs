/*
 * Carries a compressor frequency and whether it is fixed, between monitoring and sending.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 圧縮機周波数情報モデル
    /// </summary>
    public class CompFrequencyOperationModel
    {
        public int Frequency;
        public bool IsFixed;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CompFrequencyOperationModel()
        { }
    }
}
