using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace MnetConnection
{
    /// <summary>
    /// MNConvert型のコンバータ。直結の COM ポートで、ExMNConvert型と同じ手順で通信する。
    /// </summary>
    internal class BasicConverter : MnetConverter
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mnConnect">接続方法</param>
        /// <param name="comPortNo">使用するポート番号</param>
        public BasicConverter(MNConverterConnect mnConnect, int comPortNo) : base(mnConnect, comPortNo)
        {
        }
    }
}
