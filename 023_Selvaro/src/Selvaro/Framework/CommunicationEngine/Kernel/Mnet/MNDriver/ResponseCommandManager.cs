using System.Collections.Generic;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// 応答返信コマンドのデータを保持するクラス
    /// Class that holds the response return command data
    /// </summary>
    public class ResponseCommandManager
    {
        #region Contst Member

        /// <summary>
        /// アドレスを指定しないですべてに返信するときに指定する
        /// Use when replying to all without specifying an address.
        /// </summary>
        public const int MNET_ADR_ALL = -1;

        #endregion

        #region Private Member
        /// <summary>
        /// リクエストコマンドと返信コマンドに関する情報を保持するクラス
        /// Class that holds information about request commands and reply commands
        /// </summary>
        private class CommandRecord
        {
            #region Read Only Parameter

            private string targetCommand_;
            private string[] responseCommand_;

            #endregion

            #region Public Property
            /// <summary>
            /// リクエストコマンド Request command
            /// </summary>
            public string TargetCommand
            {
                get { return targetCommand_; }
            }

            /// <summary>
            /// 返信コマンド reply command
            /// </summary>
            public string[] ResponseCommand
            {
                get { return responseCommand_; }
            }
            /// <summary>
            /// 返信コマンドが指定されていない場合は 0 を返す。それ以外は返信コマンドの数
            /// Returns 0 if no reply command is specified, otherwise the number of reply commands
            /// </summary>
            public int ResponseCount
            {
                get
                {
                    if (responseCommand_ == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return responseCommand_.Length;
                    }
                }
            }
            #endregion

            #region Constructor

            /// <summary>
            /// コンストラクタ constructor
            /// </summary>
            /// <param name="targetCommand">リクエストコマンド　request command</param>
            /// <param name="responseCommands">返信コマンド reply command</param>
            public CommandRecord(string targetCommand, string[] responseCommands)
            {
                // responseCommands must not be null, because Clone is called on it below. Cloning
                // the array keeps later changes by the caller out of the record.
                targetCommand_ = targetCommand;

                // ディープコピーする Deep copy
                responseCommand_ = responseCommands.Clone() as string[];
            }

            #endregion
        }

        /// <summary>
        /// 返信コマンドを保持する変数　Variable that holds reply command
        /// </summary>
        List<CommandRecord>[] mnetResponseCommandList_ = null;
        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ constructor
        /// </summary>
        public ResponseCommandManager()
        {
            // There are 256 slots, indexes 0 to 255, and each list is created on first use. Any
            // other address throws IndexOutOfRangeException, except -1 in Add; -1 still throws in
            // IsRequest and GetResponse.
            mnetResponseCommandList_ = new List<CommandRecord>[256];

        }

        #endregion

        #region Public Method

        /// <summary>
        /// アドレスを指定した返信情報を追加する　Add reply information with the specified address
        /// </summary>
        /// <param name="mnetAddress">mnetアドレス mnet address</param>
        /// <param name="targetCommand">リクエストコマンド　request command</param>
        /// <param name="responseCommands">返信コマンド　reply command</param>
        public void Add(int mnetAddress, string targetCommand, string[] responseCommands)
        {
            // 全アドレスに対して実施 Implement for all addresses
            if (mnetAddress == MNET_ADR_ALL)
            {
                // MNET_ADR_ALL adds a separate record, with its own copy of the replies, to each
                // of the 256 addresses.
                for (int adr = 0; adr < 256; adr++)
                {
                    AddMnet(adr, targetCommand, responseCommands);
                }
            }
            // 一つのアドレスにだけ実施する Execute only for one address
            else
            {
                AddMnet(mnetAddress, targetCommand, responseCommands);
            }
        }

        /// <summary>
        /// パケット受信がリクエストされているかどうか
        /// </summary>
        /// <param name="mnetAddress">mnetアドレス</param>
        /// <param name="targetCommand">リクエストパケット</param>
        /// <returns></returns>
        public bool IsRequest(int mnetAddress, string targetCommand)
        {
            bool res = false;

            if (mnetResponseCommandList_[mnetAddress] != null)
            {

                // リクエストコマンドの検索　Search request command
                for (int i = 0; i < mnetResponseCommandList_[mnetAddress].Count; i++)
                {
                    // String == is an ordinal, case-sensitive comparison.
                    if (mnetResponseCommandList_[mnetAddress][i].TargetCommand == targetCommand)
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 返信コマンドの取得
        /// Get reply command
        /// </summary>
        /// <param name="mnetAddress">mnetアドレス mnet address</param>
        /// <param name="targetCommand"></param>
        /// <returns>返信コマンド　reply command</returns>
        public string[] GetResponse(int mnetAddress, string targetCommand)
        {
            string[] res = null;

            // リクエストコマンドの検索　Search request command
            if (mnetResponseCommandList_[mnetAddress] != null)
            {
                for (int i = 0; i < mnetResponseCommandList_[mnetAddress].Count; i++)
                {
                    if (mnetResponseCommandList_[mnetAddress][i].TargetCommand == targetCommand)
                    {
                        // The first matching record wins, so a duplicate added later is never
                        // returned. The clone stops callers from changing the stored replies. The
                        // result is null when nothing matches.
                        res = mnetResponseCommandList_[mnetAddress][i].ResponseCommand.Clone() as string[];
                        break;
                    }
                }
            }

            return res;

        }
        #endregion

        #region private Method
        /// <summary>
        /// 指定されたアドレスでのコマンドリストへの追加 Add to command list with specified address
        /// </summary>
        /// <param name="mnetAddress">mnetアドレス mnet address</param>
        /// <param name="targetCommand">リクエストコマンド　request command</param>
        /// <param name="responseCommands">返信コマンド　reply command</param>
        private void AddMnet(int mnetAddress, string targetCommand, string[] responseCommands)
        {
            if (mnetResponseCommandList_[mnetAddress] == null)
            {
                mnetResponseCommandList_[mnetAddress] = new List<CommandRecord>();
            }

            CommandRecord cmd = new CommandRecord(targetCommand, responseCommands);

            // Duplicates are not rejected; they are appended after the earlier record.
            mnetResponseCommandList_[mnetAddress].Add(cmd);
        }
        #endregion

    }
}
