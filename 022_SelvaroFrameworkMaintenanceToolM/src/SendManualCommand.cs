/*
 * Sends hand-entered commands through the shared MonManager and returns the replies as
 * ManualCommandModel objects. Send wraps one command in a CommandSet for MultiPolling and sets the
 * session's multi-response flag from OpeMode. DebugPoll sends one command with Polling and keeps a
 * single reply. DebugMultiPoll sends a whole list in one CommandSet and writes each reply list
 * back into the caller's model at the same index.
 */
using CEN = Selvaro.Framework.CommunicationEngine.Mnet;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 送信専用クラス
    /// </summary>
    public class SendManualCommand
    {

        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack"></param>
        public SendManualCommand(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 送信メソッド
        /// </summary>
        /// <param name="sendManualCommand"></param>
        /// <returns></returns>
        public ManualCommandModel Send(ManualCommandModel sendManualCommand)
        {
            // 送信コマンドを作成
            CEN.CommandSet sendCmd = new CEN.CommandSet();
            sendCmd.RequestID = "";
            string txCmd = "";
            // A null TxCommand makes this call throw before anything is sent.
            txCmd = sendManualCommand.TxCommand.ToString();

            // The third SessionInfo argument is false in IsG50LanAndHTTPS mode and true otherwise;
            // DebugMultiPoll fills the same slot from IsMultipleResponses.
            if (_mtNetPack.OpeMode.IsG50LanAndHTTPS)
            {
                sendCmd.Add(new CEN.SessionInfo(sendManualCommand.ToAddress, txCmd, false));
            }
            else
            {
                sendCmd.Add(new CEN.SessionInfo(sendManualCommand.ToAddress, txCmd, true));
            }

            // 送信
            CEN.CommandSet recCmd = _mtNetPack.MonManager.MultiPolling(sendCmd);

            // The returned model has only FromAddress set at first; TxCommand stays null, and
            // ToAddress and RxCommands come from the results.
            ManualCommandModel rxCommand = new ManualCommandModel(_mtNetPack.MonManager.SelfMnetAddress);

            //コマンドの数ループ
            for (int i = 0; i < recCmd.Count; i++)
            {
                // Each result overwrites ToAddress and RxCommands, so if recCmd holds several
                // entries the last one wins. If it holds none, ToAddress stays 0 and RxCommands
                // stays null.
                rxCommand.ToAddress = recCmd[i].SendAddress;

                List<string> rx = new List<string>();
                rx.Clear();
                //レスポンスの数ループ
                for (int j = 0; j < recCmd[i].ResponseCommands.Count; j++)
                {
                    rx.Add(recCmd[i].ResponseCommands[j]);
                }

                rxCommand.RxCommands = rx.ToArray();
            }
            
            return rxCommand;
        }

        /// <summary>
        /// 送受信(デバッグウィンドウ用(マルチレス対応))
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public ManualCommandModel DebugPoll(ManualCommandModel command)
        {
            // The caller's model is filled in and returned as is, with exactly one reply element
            // whatever IsMultipleResponses says.
            command.RxCommands = new string[] { _mtNetPack.MonManager.Polling(command.TxCommand, command.ToAddress) };

            return command;
        }

        /// <summary>
        /// C#のデバッグテーブルに入力されたコマンドを送信して、受信結果を返す
        /// </summary>
        /// <param name="commands"></param>
        /// <returns></returns>
        public List<ManualCommandModel> DebugMultiPoll(List<ManualCommandModel> commands)
        {

            CEN.CommandSet sendCmd = new CEN.CommandSet();
            sendCmd.RequestID = "";
            foreach(ManualCommandModel mcm in commands) {
                // The send order follows the list order, and the reply loop below relies on it.
                sendCmd.Add(new CEN.SessionInfo(mcm.ToAddress, mcm.TxCommand, mcm.IsMultipleResponses));
            }
            // 送信
            CEN.CommandSet recCmd = _mtNetPack.MonManager.MultiPolling(sendCmd);

            // 表示
            for (int i = 0; i < sendCmd.Count; i++)
            {
                // 結果をテーブルに反映
                List<string> rx = new List<string>();
                // Results are matched to requests by index, so recCmd must hold at least as many
                // entries as were sent, in the same order.
                rx.AddRange(recCmd[i].ResponseCommands);
                commands[i].RxCommands = rx.ToArray();
            }
            
            return commands;
        }

    }

    /// <summary>
    /// Plain holder for one command exchange, filled in by both SelfCheck and SendManualCommand;
    /// any field a constructor does not set keeps its default.
    /// </summary>
    public class ManualCommandModel
    {
        // 送信先
        public int ToAddress;
        // 送信元
        public int FromAddress;
        //複数レス判定
        public bool IsMultipleResponses;
        // 送信コマンド
        public string TxCommand;
        // 受信コマンド
        public string[] RxCommands;

        public ManualCommandModel(int toAdr, int selfAdr, string txCommand)
        {
            this.ToAddress = toAdr;
            this.FromAddress = selfAdr;
            this.TxCommand = txCommand;
        }

        public ManualCommandModel(int selfAdr)
        {
            this.FromAddress = selfAdr;
        }

    }
}
