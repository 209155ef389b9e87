using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using StorageServer;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.DataStorageDriver
{
    /// <summary>
    /// データストレージとのMN通信用クラス
    /// </summary>
    internal class DataStorageMNDriver : IMnet
    {
        #region 定数

        /// <summary>
        /// 改行コード
        /// </summary>
        private const string LineFeedCode = "\r\n";

        /// <summary>
        /// 要求送信でelseが入った場合の待ち時間
        /// </summary>
        private const int SendRequestRetryWaitTimeMsec = 3000;

        /// <summary>
        /// 要求送信の最大リトライ回数
        /// </summary>
        private const int SendRequestRetryLimit = 3;

        /// <summary>
        /// データ送信のリクエストコード
        /// </summary>
        private const string SendDataRequestCode = "8000";

        /// <summary>
        /// セル品質プロファイル吸い上げ要求コード
        /// </summary>
        private const string GetCellQualityProfileRequestCode = "6608";

        /// <summary>
        /// セル干渉吸い上げ要求コード
        /// </summary>
        private const string GetCellInterferenceRequestCode = "6607";        

        #endregion

        #region インスタンス変数

        /// <summary>MN通信用クラス</summary>
        private MNetCommunication mMnet;

        /// <summary>通信状態</summary>
        private MnetCommState mMnetCommState;

        /// <summary>リクエストID</summary>
        private string mReqID;

        /// <summary>受信バッファ</summary>
        private MnetRcvBuffer mMnetRcvBuffer;

        /// <summary>ログ出力クラス</summary>
        private Selvaro.Framework.ILogOutput mLogTracer;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// DSMNDriverインスタンス生成
        /// </summary>
        public DataStorageMNDriver()
        {
            // ログ出力クラス生成
            mLogTracer = LogManager.GetLogOutputInstance(Selvaro.Framework.LogType.MCL);

            // 通信状態クラス生成
            mMnetCommState = new MnetCommState();

            // 受信バッファクラス生成
            mMnetRcvBuffer = new MnetRcvBuffer();

            // No communication object exists until Connect; IsConnect reports false until then.
            mMnet = null;
        }

        #endregion

        #region IMnet実装

        /// <summary>
        /// PLCのMnetアドレス自局番号を取得する
        /// </summary>
        public int SelfMnetAddress
        {
            // The self address is fixed at 0 for this driver.
            get { return 0; }
        }

        #region Public Methods

        /// <summary>
        /// デフォルトリクエストIDを設定・取得します
        /// </summary>
        public string DefaultRequestID
        {
            get { return mReqID; }
            set { mReqID = value; }
        }

        /// <summary>
        /// CDプロットに設定するCDアドレスを変更する（決め打ち）
        /// </summary>
        public int CurrentCDAddress
        {
            // This always returns 999, and the setter discards the value.
            get { return 999; }
            set { }
        }

        /// <summary>
        /// MNETドライバに一時的に接続する
        /// </summary>
        /// <exception cref="Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MnetException">MN-ConverterドライバのConnectに失敗した場合</exception>
        public void Connect()
        {
            // Connect only creates the communication object; no traffic is sent here. Disconnect
            // drops the same reference.
            this.mMnet = new MNetCommunication();
            if (this.mMnet == null)
            {
                throw new MnetException((string)TextResources.DecodeTextAt1092Length64());
            }
        }

        /// <summary>
        /// デバイスを初期化する（何もしない）
        /// </summary>
        public void InitializeDevice()
        {
        }

        /// <summary>
        /// PLCのMnet自局番号固定
        /// </summary>
        /// <param name="selfAdr">自局アドレス設定値</param>
        public void FixSelfMnetAddress(int selfAdr)
        {
            // 何もしない
        }

        /// <summary>
        /// MN-Converter受信バッファに保存される要求コマンドのイベントサポートされていません。
        /// </summary>
        /// <param name="handler">イベントハンドラ</param>
        public void SetNotifyRequest(MNConverterRequestHandler handler)
        {
            // 何もしない
        }

        /// <summary>
        /// MN-Converter受信バッファに保存される要求コマンドのイベントサポートされていません。
        /// </summary>
        /// <param name="handler">イベントハンドラ</param>
        public void RemoveNotifyRequest(MNConverterRequestHandler handler)
        {
            // 何もしない
        }

        /// <summary>
        /// MNETドライバから切断する
        /// </summary>
        public void Disconnect()
        {
            this.mMnet = null;
        }

        /// <summary>
        /// 自局アドレス設定、PLC動作色を取得
        /// </summary>
        public void Refresh()
        {
            // 何もしない
        }

        /// <summary>
        /// MnetConverter接続状態取得
        /// </summary>
        /// <returns>接続中の場合true</returns>
        public bool IsConnect()
        {
            // The connection state is only whether a communication object is held.
            return this.mMnet != null ? true : false;
        }

        /// <summary>
        /// RequestIDを作成する
        /// </summary>
        /// <returns>RequestID</returns>
        public string CreateRequestID()
        {
            // The ID is a fixed prefix plus the current local time, so two calls within the time
            // format's resolution return the same ID.
            return (string)TextResources.DecodeTextAt1578Length6() + DateTime.Now.ToString((string)TextResources.DecodeTextAt1220Length30());
        }

        /// <summary>
        /// 受信用バッファリセットタイムアウト時間をつける
        /// </summary>
        /// <remarks>バッファリセットタイムアウトでは、ACKを返したコマンドの受信用バッファをリセットする</remarks>
        /// <param name="address">アドレス</param>
        /// <param name="timeOut">タイムアウト時間</param>
        public void SetTimeoutTime(int address, int timeOut)
        {
            // 何もしない
        }

        /// <summary>
        /// コマンド送信　(同期)
        /// </summary>
        /// <param name="txAddress">送信先Mnetアドレス(取り扱い可能アドレス :2～255)</param>
        /// <param name="txCommand">送信コマンド</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="isAckNoWait">Ack未受信の状態で複数発行している場合で、Ackを待たないとき「true」</param>
        /// <returns>ACKを戻り値とする</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait)
        {
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt862Length44(), MethodBase.GetCurrentMethod().Name));
            // The request ID and both flags are not forwarded; sending is always single-frame and
            // synchronous.
            return AnalysisNormalResponse(txAddress, txCommand, false);
        }

        /// <summary>
        /// コマンド送信　(同期)
        /// </summary>
        /// <param name="txAddress">送信先Mnetアドレス(取り扱い可能アドレス :2～255)</param>
        /// <param name="txCommand">送信コマンド</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="isAckNoWait">Ack未受信の状態で複数発行している場合で、Ackを待たないとき「true」</param>
        /// <param name="isVirtualCommand">XCユニット発行の仮コマンドは「true」</param>
        /// <returns>ACKを戻り値とする</returns>
        public int Transmit(int txAddress, string txCommand, string requestID, bool isAckNoWait, bool isVirtualCommand)
        {
            return this.Transmit(txAddress, txCommand, requestID, isAckNoWait);
        }

        /// <summary>
        /// 受信バッファから指定アドレスの応答を取得する
        /// </summary>
        /// <param name="address">応答アドレス</param>
        /// <param name="rxCommand">応答コマンド</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns>戻り値</returns>
        public int Receive(int address, out string rxCommand, string requestID)
        {
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt862Length44(), MethodBase.GetCurrentMethod().Name));
            MnetRcvBufferElement mnetRcvFrame = new MnetRcvBufferElement();
            int res = 0;

            // The lookup uses the driver's default request ID, not the requestID argument.
            mnetRcvFrame.RequestID = this.mReqID;
            mnetRcvFrame.Address = address;
            res = this.mMnetRcvBuffer.GetRcvBuffer(address, ref mnetRcvFrame);
            rxCommand = mnetRcvFrame.RcvFrame;
            // Frames starting with this prefix are reported to the caller as empty, while res is
            // still returned unchanged.
            if (mnetRcvFrame.RcvFrame.StartsWith((string)TextResources.DecodeTextAt1082Length2()))
            {
                rxCommand = "";
            }

            // The buffer result is stored as the address's answer state so it can be logged as
            // AnsState.
            this.mMnetCommState[address].AnsState = res;
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt1450Length128(), address.ToString(), rxCommand, ((AnsState)this.mMnetCommState[address].AnsState).ToString(), MethodBase.GetCurrentMethod().Name));
            return res;
        }

        /// <summary>
        /// PLCのポーリング処理を行います
        /// </summary>
        /// <param name="txAddress">送信先Mnetアドレス(取り扱い可能アドレス :2～255)</param>
        /// <param name="txCommand">送信コマンド</param>
        /// <param name="requestID">リクエストID</param>
        /// <returns>応答範囲</returns>
        public string Poll(int txAddress, string txCommand, string requestID)
        {
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt862Length44(), MethodBase.GetCurrentMethod().Name));
            string txData = "";
            // retryCnt is incremented before the loop test, and the loop continues while it is at
            // most SendRequestRetryLimit. That allows up to four sends.
            int retryCnt = 0;
            int ackState = -1;
            int receiveResult = -1;
            do
            {
                this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt768Length94(), txAddress.ToString(), txCommand, MethodBase.GetCurrentMethod().Name));

                ackState = AnalysisNormalResponse(txAddress, txCommand, false);
                this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt532Length104(), txAddress.ToString(), ((AckState)ackState).ToString(), MethodBase.GetCurrentMethod().Name));
                retryCnt++;
                // Only an ACK of 1 reads the receive buffer; other ACK values go straight to the
                // short sleep and retry.
                if (ackState == 1)
                {
                    receiveResult = Receive(txAddress, out txData, requestID);
                    // Leaves as soon as a non-empty reply is read. An empty reply with a nonzero
                    // result causes another send.
                    if (txData != null && txData.Length > 0)
                    {
                        break;
                    }
                }

                Thread.Sleep(1);
            } while (retryCnt <= SendRequestRetryLimit && receiveResult != 0);

            // 残留電文にて送信データが書き替わっていることがあるので受信電文がすべて空になるまで受信データを取り除く
            string rxBuf = "";
            // This drains the buffer for the address until Receive returns a negative value.
            // Leftover frames could otherwise be returned by the next poll to the same address.
            do
            {
                receiveResult = Receive(txAddress, out rxBuf, requestID);
                this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt1742Length118(), txAddress.ToString(), rxBuf, MethodBase.GetCurrentMethod().Name));
            }
            while (receiveResult > -1);

            // The reply from the send loop is returned, not anything read while draining.
            return txData;
        }

        /// <summary>
        /// PLCのポーリング処理を行います
        /// </summary>
        /// <param name="txAddress">送信先Mnetアドレス(取り扱い可能アドレス :2～255)</param>
        /// <param name="txCommand">送信コマンド</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="isVirtualCommand">XCユニット発行の仮コマンドは「true」</param>
        /// <returns>応答範囲</returns>
        public string Poll(int txAddress, string txCommand, string requestID, bool isVirtualCommand)
        {
            return this.Poll(txAddress, txCommand, requestID);
        }

        /// <summary>
        /// 複数要求送信
        /// </summary>
        /// <param name="txAddresses">アドレス</param>
        /// <param name="txCommands">コマンド</param>
        /// <param name="isMultiFrameResponses">複数フレームかどうか</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rxCommands">応答コマンド</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, string requestID, out string[] rxCommands)
        {
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt862Length44(), MethodBase.GetCurrentMethod().Name));

            List<string> result = new List<string>();
            string receiveValue = "";
            int ackState = -1;
            int receiveResult = -1;

            for (int i = 0; i < txCommands.Length; i++)
            {
                // Single-frame entries go through Poll and add exactly one result, possibly empty.
                if (!isMultiFrameResponses[i])
                {
                    result.Add(this.Poll(txAddresses[i], txCommands[i], requestID));
                    continue;
                }

                int retryCnt = 0;
                do
                {
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt768Length94(), txAddresses[i].ToString(), txCommands[i], MethodBase.GetCurrentMethod().Name));

                    // True asks the communication layer for a multi-frame exchange.
                    ackState = this.AnalysisNormalResponse(txAddresses[i], txCommands[i], true);
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt532Length104(), txAddresses[i].ToString(), ((AckState)ackState).ToString(), MethodBase.GetCurrentMethod().Name));

                    retryCnt++;
                    if (ackState == 1)
                    {
                        // Keeps reading while Receive returns a positive value, adding each
                        // non-empty frame. One command can therefore add several results, and
                        // rxCommands may not line up index-for-index with txCommands.
                        do
                        {
                            receiveResult = this.Receive(txAddresses[i], out receiveValue, requestID);
                            if ((receiveValue != null) && (receiveValue.Length > 0))
                            {
                                result.Add(receiveValue.ToString());
                            }
                            
                            // 受信データが無い場合（=ACKのみ受信の場合）
                            else if (receiveResult == -1)
                            {
                                result.Add("");
                            }
                                
                        } while (receiveResult > 0);
                    }

                    System.Threading.Thread.Sleep(1);
                } while ((retryCnt <= SendRequestRetryLimit) && (receiveResult != 0));

             }
       
            rxCommands = result.ToArray();
        }

         /// <summary>
        /// 複数要求送信
        /// </summary>
        /// <param name="txAddresses">アドレス</param>
        /// <param name="txCommands">コマンド</param>
        /// <param name="isMultiFrameResponses">複数フレームかどうか</param>
        /// <param name="isVirtualCommands">XCユニットで発行する仮コマンドはtrue</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rxCommands">応答コマンド</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands)
        {
            this.MultiPoll(txAddresses, txCommands, isMultiFrameResponses, requestID, out rxCommands);
        }

        /// <summary>
        /// 複数要求送信
        /// </summary>
        /// <param name="txAddresses">アドレス</param>
        /// <param name="txCommands">コマンド</param>
        /// <param name="isMultiFrameResponses">複数フレームかどうか</param>
        /// <param name="isVirtualCommands">XCユニットで発行する仮コマンドはtrue</param>
        /// <param name="requestID">リクエストID</param>
        /// <param name="rxCommands">応答コマンド</param>
        /// <param name="option">通信オプション</param>
        public void MultiPoll(int[] txAddresses, string[] txCommands, bool[] isMultiFrameResponses, bool[] isVirtualCommands, string requestID, out string[] rxCommands, CommOption option)
        {
            this.MultiPoll(txAddresses, txCommands, isMultiFrameResponses, requestID, out rxCommands);
        }

        /// <summary>
        /// 機器の配下に別のIC品種が接続されている場合、アドレス情報とM3 IC有無情報を追加する（仕様変更）
        /// </summary>
        /// <param name="address">対向Mnet番号</param>
        /// <param name="isM3IC">M3IC有の場合はtrue</param>
        public void SetM3IcAddress(int address, bool isM3IC)
        {
        }

        /// <summary>
        /// 応答設定を追加する
        /// </summary>
        /// <param name="mnetAddress">対向Mnet番号</param>
        /// <param name="targetCommand">送信コマンド</param>
        /// <param name="responseCommands">応答コマンド </param>
        public void AddResponseSet(int mnetAddress, string targetCommand, string[] responseCommands)
        {
        }

        /// <summary>
        /// 受信バッファをクリア
        /// </summary>
        /// <param name="address">対向ＰＬＣアドレス</param>
        /// <param name="requestID">リクエストＩＤ</param>
        public void ClearRxBuffer(int address, string requestID)
        {
            /// 未実装
        }
        #endregion
        #endregion

        #region private methods

        /// <summary>
        /// 送受信コマンドの解析
        /// </summary>
        /// <param name="ptxAdr">送信先Mnetアドレス</param>
        /// <param name="ptxCmd">送信コマンド</param>
        /// <param name="isMulti">複数フレームかどうか</param>
        /// <returns>戻り値</returns>
        private int AnalysisNormalResponse(int ptxAdr, string ptxCmd, bool isMulti)
        {
            int ackCnt = 0;
            string[] rxData = new string[0];
            string ackTime = "";

            // ターミネータをつける
            ptxCmd = MNConverterCommon.BuildFrame(CommDirection.To, 251, ptxAdr, ptxCmd);

            // 余分な文字列を捨て去る
            ptxCmd = Regex.Replace(ptxCmd, (string)TextResources.DecodeTextAt1214Length6(), "");
            // These removals run after BuildFrame, so the checksum was computed over the frame
            // before they strip anything.
            ptxCmd = Regex.Replace(ptxCmd, (string)TextResources.DecodeTextAt1196Length10(), "");

            // 送信する
            bool res = this.mMnet.ExecCommunication(ptxCmd, isMulti, ref ackCnt, ref rxData, ref ackTime);

            // mnetCommStateを初期化
            this.mMnetCommState[ptxAdr].AckState = 0;
            // 99999 marks "no answer yet" until a reply frame or the failure branch overwrites it.
            this.mMnetCommState[ptxAdr].AnsState = 99999;
            this.mMnetCommState[ptxAdr].AckTime = MnetCommon.GetTickTime();
            // Expected reply header: the first two characters are unchanged, and the second byte
            // has its high bit set. For example, "05" becomes 0x85, which is "85" in hex.
            this.mMnetCommState[ptxAdr].RcvFrame = ptxCmd.Substring(0, 2) + (int.Parse(ptxCmd.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier) | 128).ToString((string)TextResources.DecodeTextAt1738Length4());

            if (res)
            {
                // The returned ACK code maps to state 1 (accepted, replies buffered), -2, or -1.
                // Any unknown code also maps to -1 and is logged with the raw value.
                if (ackTime == (string)TextResources.DecodeTextAt1044Length8())
                {
                    this.mMnetCommState[ptxAdr].AckState = 1;
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt236Length122(), ptxAdr.ToString(), MethodBase.GetCurrentMethod().Name));
                    // Reply frames are parsed only on ACK 1; otherwise rxData is ignored.
                    this.AnalysisReceiveData(rxData);
                }
                else if (ackTime == (string)TextResources.DecodeTextAt906Length8())
                {
                    this.mMnetCommState[ptxAdr].AckState = -2;
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt1290Length120(), ptxAdr.ToString(), MethodBase.GetCurrentMethod().Name));
                }
                else if (ackTime == (string)TextResources.DecodeTextAt636Length8())
                {
                    this.mMnetCommState[ptxAdr].AckState = -1;
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt914Length110(), ptxAdr.ToString(), MethodBase.GetCurrentMethod().Name));
                }
                else
                {
                    this.mMnetCommState[ptxAdr].AckState = -1;
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt76Length160(), ptxAdr.ToString(), ackTime, MethodBase.GetCurrentMethod().Name));
                }
            }
            else
            {
                // A failed exchange leaves AckState at 0, so callers see 0 rather than a negative
                // code.
                this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt644Length120(), ptxAdr.ToString(), MethodBase.GetCurrentMethod().Name));
            }

            // Any state other than ACK 1 clears the expected frame and marks the answer as -1.
            if (this.mMnetCommState[ptxAdr].AckState != 1)
            {
                this.mMnetCommState[ptxAdr].AnsState = -1;
                this.mMnetCommState[ptxAdr].RcvFrame = "";
            }

            return this.mMnetCommState[ptxAdr].AckState;
        }

        /// <summary>
        /// 受信データの解析
        /// </summary>
        /// <param name="rxData">受信データ</param>
        private void AnalysisReceiveData(string[] rxData)
        {
            this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt466Length66(), rxData.Length.ToString(), MethodBase.GetCurrentMethod().Name));

            for (int i = 0; i < rxData.Length; i++)
            {
                // Each element is one reply frame. Whitespace is trimmed before parsing at fixed
                // offsets.
                string rxBuffer = rxData[i].Trim();
                
                try
                {
                    // Characters 2 to 3 hold the reply's source address in hex, which selects the
                    // buffer slot and the state entry.
                    int address = int.Parse(rxBuffer.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    // Characters 8 to 9 hold the payload length in bytes, doubled to characters.
                    // For example, "03" means 6 characters starting at offset 10.
                    int length = (int.Parse(rxBuffer.Substring(8, 2), System.Globalization.NumberStyles.HexNumber) * 2);

                    MnetRcvBufferElement mnetRcvBuffer = new MnetRcvBufferElement();
                    mnetRcvBuffer.RcvFrame = rxBuffer.Substring(10, length);
                    mnetRcvBuffer.Address = address;
                    mnetRcvBuffer.RequestID = this.mReqID;
                    mnetRcvBuffer.AnsDateTime = System.DateTime.Now;
                    // IsGotten false marks the frame as not yet returned by Receive.
                    mnetRcvBuffer.IsGotten = false;

                    this.mMnetRcvBuffer.SetRcvBuffer(mnetRcvBuffer);

                    this.mMnetCommState[address].AnsState = 1;
                }
                catch
                {
                    // A malformed or too-short frame is logged and skipped; later frames in the
                    // batch are still parsed.
                    this.mLogTracer.OutputLog(string.Format((string)TextResources.DecodeTextAt358Length108(), rxBuffer, MethodBase.GetCurrentMethod().Name));
                }
            }
        }
        #endregion
    }
}
