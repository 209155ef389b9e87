using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// データベースアクセスを管理するクラス(ダミークラス)
    /// 備蓄クライアント用。
    /// なるべく使われて欲しくないが、いくつかのツールで使用中。
    /// </summary>
    public class DummyDbManager : IMnetMailStorage, IMnetMNStorage
    {
        /// <summary>
        /// ダミーメソッド
        /// </summary>
        /// <param name="recvMailData"></param>
        public void SetReceiveMailData(string recvMailData) { }

        /// <summary>
        /// ダミーメソッド
        /// </summary>
        /// <param name="recvData"></param>
        public void SetReceiveCommandData(MnetRecvCommandData recvData) { }
    }
}
