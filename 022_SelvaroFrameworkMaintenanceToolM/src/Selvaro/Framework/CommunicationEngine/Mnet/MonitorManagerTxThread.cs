/*
 * Runs one background thread that sends monitoring requests over an IMnet link, one request at a
 * time. Callers enqueue TxBufferInfo requests into one of three priority queues guarded by a
 * shared lock. TxLoop takes the request from the lowest-index non-empty queue, performs a poll,
 * multi-poll, transmit, broadcast or response, and hands results back through the request's
 * callback. When every queue is empty the loop waits up to 100 ms on an event, which
 * PushTxBufferQue sets to wake it early. StartTxThread must run before anything is sent, and
 * FinishTxThread stops and joins the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

using Selvaro.Framework.CommunicationEngine;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

using Microsoft.VisualBasic;   // VBの文字列操作を使いたいので

namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    /// <summary>
    /// コマンド送信依頼バッファ情報
    /// </summary>
    internal class TxBufferInfo
    {
        public CommandSet Cmds;                             // 送信するコマンドと返信受取フィールド
        /// <summary>
        /// Invoked directly on the send thread: polling passes the CommandSet, Transmit passes the
        /// int result, and broadcast and response requests never call it.
        /// </summary>
        public SendOrPostCallback Callback;                 // 送信後コールバックするデリゲート
        public TxFunctionKind TxFunc;       // 定周期ポーリング、一回送信のどちらか

        /// <summary>
        /// Requests built without a kind default to polling.
        /// </summary>
        public TxBufferInfo(CommandSet cmds, SendOrPostCallback callback)
            : this(cmds, callback, TxFunctionKind.Polling)
        {
        }

        public TxBufferInfo(CommandSet cmds, SendOrPostCallback callback, TxFunctionKind txFunc)
        {
            Cmds = cmds;
            Callback = callback;
            TxFunc = txFunc;
        }
    }

    /// <summary>
    /// 監視専用の送信スレッド
    /// </summary>
    internal class MonitorManagerTxThread
    {
        /// <summary>
        /// Sizes the queue array; a TxPriority value is used directly as an index, so it must lie
        /// in 0 to 2.
        /// </summary>
        private const int PriorityCount = 3;                     // 送信優先度の数

        /// <summary>
        /// Static, so one lock is shared by every instance of this class.
        /// </summary>
        private static object _txBufferLock = new object();       // 送信バッファ用ロックオブジェクト

        private Queue<TxBufferInfo>[] _txDataBuffer; // ユーザーからのコマンド送信依頼はここに入れられる
        private Thread _txThread;                       // 送信スレッド
        /// <summary>
        /// Checked only at the end of each loop iteration, so the thread stops after its current
        /// request and any pending wait.
        /// </summary>
        private bool _isCloseFlag;                     // これがtrueになったら送信スレッドを終了する
        private IMnet _mnet;
        /// <summary>
        /// Non-null only while TxLoop is waiting on empty queues; a new event is created for each
        /// wait.
        /// </summary>
        private ManualResetEvent _txBuffSetEvent;      // 送信バッファに新しいコマンド送信依頼がセットされるまでスレッド全体を止める

        /// <summary>
        /// 送信スレッドのコンストラクター
        /// </summary>
        public MonitorManagerTxThread(IMnet mnetInstance, CultureInfo mainThreadCulture)
        {
            // 送信スレッドの CultureInfo は、ほかのスレッドで変更された CultureInfo を参照します。
            Thread.CurrentThread.CurrentCulture = mainThreadCulture;
            Thread.CurrentThread.CurrentUICulture = mainThreadCulture;

            // 念のため初期化しておく
            this._isCloseFlag = false;

            // One FIFO queue per priority level, so order within a level is preserved.
            _txDataBuffer = new Queue<TxBufferInfo>[PriorityCount];
            for (int i = 0; i < PriorityCount; i++)
            {
                _txDataBuffer[i] = new Queue<TxBufferInfo>();
            }

            this._mnet = mnetInstance;
        }

        /// <summary>
        /// 送信スレッドを開始します。
        /// </summary>
        internal void StartTxThread()
        {
            // Background thread, so it does not keep the process alive if FinishTxThread is never
            // called.
            this._txThread = new Thread(new ThreadStart(TxLoop));
            this._txThread.IsBackground = true;
            this._txThread.Start();
        }

        /// <summary>
        /// 送信スレッドを終了します。
        /// </summary>
        /// <remarks>この処理が終了するのは送信スレッドが停止してからです。</remarks>
        internal void FinishTxThread()
        {
            this._isCloseFlag = true;

            // If the thread was never started this returns at once; otherwise Join blocks until
            // TxLoop sees the flag and exits.
            if (this._txThread != null)
            {
                this._txThread.Join();
            }
        }

        /// <summary>
        /// MainThread(Publicメソッドのスレッド)側からコマンド送信依頼を送るとき
        /// このメソッドで送信依頼バッファに送り込み、送信スレッドの起床イベントをセットします。
        /// これにより送信スレッドは起床し、依頼されたコマンドを送信バッファから取り出して送信します。
        /// </summary>
        /// <param name="bufferInfo">送信依頼バッファ情報</param>
        internal void PushTxBufferQue(TxBufferInfo bufferInfo)
        {
            // Requests through this overload always go to the Normal queue.
            this.PushTxBufferQue(bufferInfo, TxPriority.Normal);

            // ブロックが解除されるlockブロックの外でイベントセットしておく
            ManualResetEvent setEvent = this._txBuffSetEvent;
            // The field is copied to a local because TxLoop nulls it after each wait; if no wait
            // is in progress, the set is skipped and the loop finds the request on its next pass.
            if (setEvent != null)
            {
                setEvent.Set();
            }
        }

        /// <summary>
        /// 送信バッファ追加メソッド
        /// </summary>
        /// <param name="bufferInfo">送信依頼バッファ情報</param>
        /// <param name="priority">送信優先度</param>
        internal void PushTxBufferQue(TxBufferInfo bufferInfo, TxPriority priority)
        {
            // This overload does not signal the wake event, so a request added only through it
            // waits out the current wait of up to 100 ms.
            lock (_txBufferLock)
            {
                _txDataBuffer[(int)priority].Enqueue(bufferInfo);
            }
        }

        /// <summary>
        /// 送信バッファが０になったかどうかの判定メソッド
        /// </summary>
        private bool IsTxDataBuffer0()
        {
            // Stays true only when all three queues are empty.
            bool isEmpty = true;

            lock (_txBufferLock)
            {
                for (int i = 0; i < PriorityCount; i++)
                {
                    if (_txDataBuffer[i].Count > 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }

            return isEmpty;
        }

        /// <summary>
        /// 送信バッファからコマンドバッファ情報を取り出すメソッド
        /// </summary>
        private TxBufferInfo PopTxBufferQue()
        {
            TxBufferInfo bufferInfo = null;

            // Scans from index 0, so a lower index always wins; the lock is taken per queue, so
            // other threads can enqueue between checks.
            for (int i = 0; i < PriorityCount; i++)
            {
                lock (_txBufferLock)
                {
                    if (_txDataBuffer[i].Count > 0)
                    {
                        bufferInfo = _txDataBuffer[i].Dequeue();
                        break;
                    }
                }
            }

            // Null when every queue was empty.
            return bufferInfo;
        }

        /// <summary>
        /// 送信スレッド本体
        /// </summary>
        private void TxLoop()
        {
            do
            {
                // 送信要求をチェック
                TxBufferInfo txInfo = this.PopTxBufferQue();

                if (txInfo != null)
                {
                    if (txInfo.TxFunc == TxFunctionKind.Polling)
                    {
                        // Several commands go out in one MultiPoll and the flat reply array is
                        // split back among them; a set of zero or one command takes the
                        // per-command path below.
                        if (txInfo.Cmds.Count > 1)
                        {
                            List<int> adrList = new List<int>();
                            List<string> cmdList = new List<string>();
                            List<bool> isMulRecvList = new List<bool>();
                            List<bool> isVirtualList = new List<bool>();

                            // MultiPollに渡すようの送信データを作る
                            for (int i = 0; i < txInfo.Cmds.Count; i++)
                            {
                                adrList.Add(txInfo.Cmds[i].SendAddress);
                                cmdList.Add(txInfo.Cmds[i].RequestCommand);
                                isMulRecvList.Add(txInfo.Cmds[i].IsMultiResponse);
                                isVirtualList.Add(txInfo.Cmds[i].IsVirtualCommand);
                            }

                            // MultiPollで送信
                            string[] responseCmds;
                            this._mnet.MultiPoll(adrList.ToArray(), cmdList.ToArray(), isMulRecvList.ToArray(), isVirtualList.ToArray(), txInfo.Cmds.RequestID, out responseCmds);

                            string[] responses = responseCmds;
                            int idx = 0;
                            // iStart is where scanning resumes for the next command; idx is the
                            // command's position in adrList and advances with i.
                            int iStart = 0;

                            // 返送分を格納
                            for (int i = 0; i < txInfo.Cmds.Count; i++)
                            {
                                // A non-empty reply whose prefix matches the command's header is
                                // stored, other non-empty replies are skipped, and an empty entry
                                // ends this command's scan and moves iStart past it. Example:
                                // replies [A1, A2, "", B1] with a multi-response first command
                                // store A1 and A2, stop at index 2, and the next command starts at
                                // index 3.
                                for (int j = iStart; j < responses.Length; j++)
                                {
                                    if (responses[j] != "")
                                    {
                                        if (responses[j].StartsWith(this.GetResponseCommandHeader(txInfo.Cmds[i].RequestCommand, txInfo.Cmds[i].IsVirtualCommand)))
                                        {
                                            if (txInfo.Cmds[i].IsMultiResponse)
                                            {
                                                if (txInfo.Cmds[i].SendAddress == adrList[idx])
                                                {
                                                    if (txInfo.Cmds[i].ResponseCommands.Contains(responses[j]))
                                                    {
                                                        // A repeated reply ends this command's scan without
                                                        // moving iStart, so the next command rescans from
                                                        // the same position.
                                                        break;  // 前回と同値の場合取り込まない
                                                    }
                                                    txInfo.Cmds[i].ResponseCommands.Add(responses[j]);
                                                }
                                            }
                                            else
                                            {
                                                // A single-response command keeps only its first
                                                // matching reply, and iStart then moves past that
                                                // reply so later commands skip it.
                                                if ((0 < txInfo.Cmds[i].ResponseCommands.Count) ||
                                                    (txInfo.Cmds[i].SendAddress != adrList[idx]))
                                                {
                                                    continue;
                                                }

                                                txInfo.Cmds[i].ResponseCommands.Add(responses[j]);
                                                iStart = j + 1;
                                                break;
                                            }
                                        }
                                        continue;
                                    }
                                    iStart = j + 1;
                                    break;
                                }
                                idx++;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < txInfo.Cmds.Count; i++)
                            {
                                if (txInfo.Cmds[i].IsMultiResponse == false)
                                {
                                    // 通常の返事が１個だけ返る送信
                                    string responseCmd = this._mnet.Poll(txInfo.Cmds[i].SendAddress,
                                                                      txInfo.Cmds[i].RequestCommand,
                                                                      txInfo.Cmds.RequestID,
                                                                      txInfo.Cmds[i].IsVirtualCommand);
                                    // Null or empty replies are dropped, leaving ResponseCommands
                                    // unchanged.
                                    if ((responseCmd != null) && (responseCmd.Length > 0) && (responseCmd != ""))
                                    {
                                        txInfo.Cmds[i].ResponseCommands.Add(responseCmd);
                                    }
                                }
                                else
                                {
                                    // １コマンドを送信しても返事コマンドが複数返ってくる送信
                                    string[] responseCmds;
                                    // A multi-response command goes through MultiPoll even when
                                    // alone, with its Option cast to CommOption; every non-empty
                                    // reply is kept, including duplicates.
                                    this._mnet.MultiPoll(new int[] { txInfo.Cmds[i].SendAddress },
                                                         new string[] { txInfo.Cmds[i].RequestCommand },
                                                         new bool[] { txInfo.Cmds[i].IsMultiResponse },
                                                         new bool[] { txInfo.Cmds[i].IsVirtualCommand },
                                                         txInfo.Cmds.RequestID, out responseCmds, (CommOption)txInfo.Cmds[i].Option);

                                    foreach (string cmd in responseCmds)
                                    {
                                        if (cmd != "")
                                        {
                                            txInfo.Cmds[i].ResponseCommands.Add(cmd);
                                        }
                                    }
                                }
                            }
                        }

                        // PollingかMultiPollingのコール元で返信バッファを回収するためのもの
                        if (txInfo.Callback != null)
                        {
                            // Runs after every command in the set has been sent, passing the same
                            // CommandSet with its ResponseCommands filled.
                            txInfo.Callback.Invoke(txInfo.Cmds);
                        }
                    }
                    else if (txInfo.TxFunc == TxFunctionKind.Transmit)
                    {
                        // Only the first command of the set is used; isOnlyNotResponse is true
                        // exactly when no callback waits for a result.
                        bool isOnlyNotResponse = (txInfo.Callback == null);

                        int result = this._mnet.Transmit(txInfo.Cmds[0].SendAddress,
                                                          txInfo.Cmds[0].RequestCommand,
                                                          txInfo.Cmds.RequestID,
                                                          isOnlyNotResponse, txInfo.Cmds[0].IsVirtualCommand);

                        // TransmitのコールバックメソッドにCommandSetを渡す時の処理がわからないので
                        // resultの値を渡してもっとここへ回してもらうように変更しました。

                        // Transmitのコール元で返信バッファを回収するためのもの
                        if (txInfo.Callback != null)
                        {
                            // The callback receives the int from Transmit rather than the
                            // CommandSet, so transmit callbacks must expect an int.
                            txInfo.Callback.Invoke(result);
                        }
                    }
                    else if (txInfo.TxFunc == TxFunctionKind.Broadcast)
                    {
                        // If the link does not implement IMnetBroadcaster, the request is dropped
                        // without any notice.
                        if (this._mnet is IMnetBroadcaster)
                        {
                            ((IMnetBroadcaster)this._mnet).Broadcast(txInfo.Cmds[0].RequestCommand, txInfo.Cmds.RequestID);
                        }
                    }
                    else if (txInfo.TxFunc == TxFunctionKind.Response)
                    {
                        // As with broadcast, a link without IMnetResponser drops the request.
                        if (this._mnet is IMnetResponser)
                        {
                            ((IMnetResponser)this._mnet).Response(txInfo.Cmds[0].SendAddress, txInfo.Cmds[0].RequestCommand, txInfo.Cmds.RequestID);
                        }
                    }
                }

                // Waits only when nothing is queued, so queued requests are sent back to back.
                if (this.IsTxDataBuffer0())
                {
                    // もし送信バッファの中身がからだったらバッファに data が追加されるまで待つ
                    // （100 msec おきにWakeup）
                    this._txBuffSetEvent = new ManualResetEvent(false);
                    // Returns when the event is set or after 100 ms; the loop then rechecks the
                    // queues and the close flag.
                    WaitHandle.WaitAny(new WaitHandle[] { this._txBuffSetEvent }, 100);
                    this._txBuffSetEvent = null;
                }

            } while (this._isCloseFlag == false);
        }

        /// <summary>
        /// 返信ヘッダを作成する
        /// </summary>
        /// <param name="command">送信コマンド</param>
        /// <param name="isVC">仮想コマンドかどうか</param>
        /// <returns>返信コマンドのヘッダ</returns>
        private string GetResponseCommandHeader(string command, bool isVC)
        {
            // An empty header is returned for a too-short command, and StartsWith("") is true, so
            // such a command matches any non-empty reply.
            string header = "";
            if (isVC == false)
            {
                // Plain command: characters 3 and 4 (Mid counts from 1) are read as hex, and 0x80
                // is added and masked to 8 bits, flipping the top bit. Example: "AB12..." gives
                // 0x12+0x80=0x92 and header "AB92"; "AB85..." gives 0x105&0xFF=0x05 and header
                // "AB05".
                if (command.Length >= 4)
                {
                    // コマンドと反転アドレスを求める
                    string addressHex = Strings.Mid(command, 3, 2);
                    // + binds tighter than &, so this is (value + 0x80) & 0xFF.
                    int invertedAddress = ((int)Conversion.Val("&H" + addressHex) & 0x00FF) + 0x80 & 0x00FF;
                    header = string.Format("{0}{1}{2}", Strings.Left(command, 2), invertedAddress.ToString("X2"), "");
                }
            }
            else
            {
                // Virtual command: the address is characters 5 and 6, and the header is the first
                // four characters plus the flipped address, minus its first two. Example:
                // "XYAB12..." gives "XYAB92", then "AB92".
                if (command.Length >= 6)
                {
                    // コマンドと反転アドレスを求める
                    string addressHex = Strings.Mid(command, 5, 2);
                    int invertedAddress = ((int)Conversion.Val("&H" + addressHex) & 0x00FF) + 0x80 & 0x00FF;
                    header = string.Format("{0}{1}{2}", Strings.Left(command, 4), invertedAddress.ToString("X2"), "");
                    header = header.Substring(2);// ドメインコードを除く
                }
            }
            return header;
        }
    }
}
