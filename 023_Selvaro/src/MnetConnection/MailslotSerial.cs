/*
 * Wraps a pair of Windows mailslots as an ISerial port. PortOpen creates the receive mailslot and
 * starts a BackgroundWorker running ReceiveLoop, which reads messages while the receive handle
 * stays open and hands each one to OnReceive. OnReceive turns the bytes into one-char-per-byte
 * strings, splits them on Delimiter, strips two resource-defined sequences and raises
 * OnCommPortReceived. SendCommand appends the delimiter and writes through a send handle that is
 * opened and disposed for each message. syncRoot guards receiveHandle between the worker and
 * callers, and portClose disposes that handle and then waits until the worker has cleared
 * isReceiving.
 */
using Microsoft.Win32.SafeHandles;
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;

namespace MnetConnection
{
    internal class MailslotSerial : ISerial, IDisposable
    {
        /// <summary>
        /// STX
        /// </summary>
        private const string StartOfText = "\u0002";

        /// <summary>
        /// EOT
        /// </summary>
        private const string EndOfTransmission = "\u0004";

        /// <summary>
        /// 受信データの区切り文字
        /// </summary>
        public string Delimiter;

        /// <summary>
        /// ログ出力オブジェクト
        /// </summary>
        private ILogOutput logOutput;

        public event CommPortReceivedHandler OnCommPortReceived;

        /// <summary>
        /// メールスロットの送信名
        /// </summary>
        public string MailslotName_send
        {
            get;
            private set;
        }

        /// <summary>
        /// メールスロットの受信名
        /// </summary>
        public string MailslotName_receive
        {
            get;
            private set;
        }

        /// <summary>
        /// Taken by CreateReceiveMailslot, ReceiveLoop's read, IsOpen and portClose, so the handle
        /// is not disposed or replaced while a Receive call is using it.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// ファイルハンドル
        /// </summary>
        private SafeFileHandle receiveHandle;

        /// <summary>
        /// 裏で動作するワーカー。
        /// </summary>
        private BackgroundWorker receiveWorker;

        /// <summary>
        /// True from a successful mailslot creation until ReceiveLoop's finally block runs;
        /// portClose polls it to know the worker has stopped.
        /// </summary>
        private bool isReceiving;

        public MailslotSerial(string sendMailslotName, string receiveMailslotName, string delimiter = "")
        {
            // ログ出力部品の取得
            logOutput = LogManager.GetLogOutputInstance(LogType.File);

            // Both names are kept as given; the receive name also prefixes every log line through
            // Log.
            MailslotName_send = sendMailslotName;
            MailslotName_receive = receiveMailslotName;
            // A null delimiter becomes empty, which turns off splitting in SplitReceiveData and
            // makes SendCommand append nothing.
            this.Delimiter = delimiter ?? "";
        }

        public void Dispose()
        {
            // Disposing does the same work as closing, with its own log line; nothing marks the
            // object as disposed, so PortOpen can open it again.
            Log((string)ResourceStrings.DecodeText3360Len34());
            this.portClose();
        }
        public void PortOpen()
        {
            this.Log((string)ResourceStrings.DecodeText1092Len30());
            this.OpenPort();
        }

        /// <summary>
        /// 通信ポートを開く。
        /// </summary>
        private void OpenPort()
        {
            // Closing first releases a handle left from an earlier open and waits for that worker
            // to finish, so the old receive loop has ended before a new one starts.
            this.portClose();

            // The handle must exist before the worker starts, because ReceiveLoop exits at once
            // when IsOpen is false; if creation throws, no worker is started and the exception
            // reaches the caller of PortOpen.
            this.CreateReceiveMailslot();

            // 受信用のバックグラウンドワーカー
            this.receiveWorker = new BackgroundWorker();
            this.receiveWorker.DoWork += this.ReceiveLoop;
            this.receiveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 受信用メールスロットの作成
        /// </summary>
        private void CreateReceiveMailslot()
        {
            lock (this.syncRoot)
            {
                if (!MailslotNative.CreateReceiveMailslot(this.MailslotName_receive,
                    100, out this.receiveHandle))
                {
                    //エラー
                    uint lastError = NativeMethods.ErrorApi.GetLastError();
                    // On failure the Win32 error code is logged and an MnetException is thrown;
                    // isReceiving stays false, so a later portClose does not wait.
                    string message = string.Format((string)ResourceStrings.DecodeText530Len124(), (object)lastError);
                    this.Log(message);
                    throw new MnetException((string)ResourceStrings.DecodeText6542Len6());
                }

                this.Log((string)ResourceStrings.DecodeText6446Len80());

                // Set inside the same lock as the handle creation and before the worker starts, so
                // a close that follows immediately still waits for the worker's finally block.
                this.isReceiving = true;
            }
        }

        /// <summary>
        /// 受信処理。受信用ワーカーから呼ばれる
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void ReceiveLoop(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The loop is driven only by the handle state: portClose disposing receiveHandle
                // is what ends it.
                while (this.IsOpen())
                {
                    byte[] numArray;
                    bool flag1;
                    lock (this.syncRoot)
                    {
                        // The read holds syncRoot, so portClose waits for the current Receive call
                        // to return before it can dispose the handle.
                        flag1 = MailslotNative.Receive(this.receiveHandle, out numArray);
                    }

                    if (flag1)
                    {
                        this.OnReceive(numArray);
                    }
                    else
                    {
                        uint lastError = NativeMethods.ErrorApi.GetLastError();
                        // Error code 121 is retried at once without logging or pausing; any other
                        // error is logged and followed by a 100 ms pause, which limits a lasting
                        // failure to about ten log lines per second.
                        if (lastError != 121U)
                        {
                            this.Log((string)ResourceStrings.DecodeText4666Len122(), lastError);
                            Thread.Sleep(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by an OnCommPortReceived subscriber, is
                // logged and ends the loop; the receive handle itself is not closed here.
                this.Log((string)ResourceStrings.DecodeText2352Len72());
                logOutput.OutputLog(string.Format(ex.ToString()));
            }
            finally
            {
                this.Log((string)ResourceStrings.DecodeText960Len56());
                // Clearing the flag in finally releases portClose, which spins on it, whether the
                // loop ended normally or by exception.
                this.isReceiving = false;
            }
        }

        /// <summary>
        /// 受信データを通知する
        /// </summary>
        /// <param name="receiveByte">受信データ</param>
        private void OnReceive(IEnumerable<byte> receiveByte)
        {
            // An empty message produces no log line and no event.
            if (!receiveByte.Any<byte>())
            {
                return;
            }

            var receiveStrings = this.SplitReceiveData(receiveByte).ToArray();
            for (var i = 0; i < receiveStrings.Count(); i++)
            {
                // The two sequences are removed after splitting, so they still take part in
                // finding delimiters but not in the delivered text.
                receiveStrings[i] = receiveStrings[i].Replace((string)ResourceStrings.DecodeText7528Len2(), "");
                receiveStrings[i] = receiveStrings[i].Replace((string)ResourceStrings.DecodeText2752Len2(), "");
            }

            // The log shows the pieces joined without separators and with the same two
            // substitutions SendCommand applies to its log text; the strings passed to subscribers
            // do not get these substitutions.
            this.Log((string)ResourceStrings.DecodeText4788Len80(),
                          string.Join("", receiveStrings.Select(b =>
                              {
                                  return b.Replace((string)ResourceStrings.DecodeText4464Len2(), (string)ResourceStrings.DecodeText4370Len4())
                                      .Replace((string)ResourceStrings.DecodeText5226Len2(), (string)ResourceStrings.DecodeText8522Len4());
                              })
                              .ToArray()));

            // 受信通知イベントが設定されているなら。
            if (this.OnCommPortReceived != null)
            {
                // Subscribers get a new list of the cleaned pieces plus the local time, formatted
                // by a resource pattern, taken when the event is raised.
                CommPortReceivedArgs mObj = new CommPortReceivedArgs(receiveStrings.ToList<string>(), DateTime.Now.ToString((string)ResourceStrings.DecodeText5798Len46()));
                this.OnCommPortReceived(this, mObj);
            }
        }

        /// <summary>
        /// 受信データを区切り文字で分割する
        /// </summary>
        /// <returns>受信データを管理する配列</returns>
        private IEnumerable<string> SplitReceiveData(IEnumerable<byte> receiveByte)
        {
            if (string.IsNullOrEmpty(this.Delimiter))
            {
                return new[] { this.ToAsciiString(receiveByte.ToArray()) };
            }

            // RemoveEmptyEntries drops empty pieces: with delimiter "|", the data "A||B|" yields
            // "A" and "B".
            return this.ToAsciiString(receiveByte.ToArray()).Split(
                new[] { this.Delimiter }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// バイト列を文字列に変換する
        /// </summary>
        /// <returns>変換後の文字列</returns>
        private string ToAsciiString(byte[] receiveByte)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int index = 0; index < receiveByte.Length; ++index)
            {
                // Each byte becomes the char with the same code, so 0x41 gives 'A' and 0xE9 gives
                // U+00E9; multi-byte encodings are not decoded.
                stringBuilder.Append((char)receiveByte[index]);
            }

            return stringBuilder.ToString();
        }

        public void PortClose()
        {
            this.Log((string)ResourceStrings.DecodeText478Len34());
            this.portClose();
        }

        /// <summary>
        /// ポートを閉じる。
        /// </summary>
        public void portClose()
        {
            lock (this.syncRoot)
            {
                if (this.receiveHandle != null)
                {
                    // Disposing and clearing the handle makes IsOpen false, which ends ReceiveLoop
                    // at its next check.
                    this.receiveHandle.Dispose();
                    this.receiveHandle = null;
                }
            }

            // Polls every 10 ms until the worker's finally block has run; after a failed creation,
            // or once the loop has ended, the flag is false and this returns at once.
            while (this.isReceiving)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Refresh only writes a log entry; the mailslots are left as they are.
        /// </summary>
        public void PortRefresh()
        {
            this.Log((string)ResourceStrings.DecodeText5844Len70());
        }

        public bool IsOpen()
        {
            lock (this.syncRoot)
            {
                // Open means a receive handle is present and not closed; the send mailslot plays
                // no part in it.
                bool flag = false;
                if (this.receiveHandle != null)
                {
                    flag = !this.receiveHandle.IsClosed;
                }

                return flag;
            }
        }

        public void ClearReceiveEvent()
        {
            // Assigning null removes every subscriber at once, so a caller can reset and then
            // attach a single handler.
            this.OnCommPortReceived = null;
        }

        public void SendCommand(string command)
        {
            // An empty delimiter never triggers the append, because every string ends with the
            // empty string; with "|", "ABC" becomes "ABC|" while "ABC|" is left alone.
            if (!command.EndsWith(this.Delimiter))
            {
                command += this.Delimiter;
            }

            // The substitutions apply only to the logged copy; the unmodified command is what
            // SendData transmits.
            string str = command.Replace((string)ResourceStrings.DecodeText4464Len2(), (string)ResourceStrings.DecodeText4370Len4())
                .Replace((string)ResourceStrings.DecodeText5226Len2(), (string)ResourceStrings.DecodeText8522Len4());
            this.Log((string)ResourceStrings.DecodeText4004Len72(), (object)str);
            this.SendData(command);
        }

        /// <summary>
        /// 送信用メールスロットの生成
        /// </summary>
        private SafeFileHandle CreateSendHandle()
        {
            SafeFileHandle handle;
            int num = 0;
            while (true)
            {
                if (MailslotNative.CreateSendMailslot(this.MailslotName_send, out handle))
                {
                    break;
                }

                uint lastError = NativeMethods.ErrorApi.GetLastError();
                this.Log((string)ResourceStrings.DecodeText7088Len120(), lastError);
                // Only error code 2 is retried, at most three times 500 ms apart: attempts run
                // with num at 0, 1, 2 and 3, so four attempts and about 1.5 s of waiting before
                // null. Any other error returns null at once.
                if (lastError != 2U)
                {
                    return null;
                }
                else if (num >= 3)
                {
                    this.Log((string)ResourceStrings.DecodeText60Len102());
                    return null;
                }
                else
                {
                    this.Log((string)ResourceStrings.DecodeText2576Len90(), num);
                    ++num;
                    Thread.Sleep(500);
                }
            }
            this.Log((string)ResourceStrings.DecodeText766Len76());
            return handle;
        }

        private IEnumerable<byte> ToBytes(string text)
        {
            List<byte> numList = new List<byte>();
            for (int index = 0; index < text.Length; ++index)
            {
                // Each char is narrowed to one byte, the reverse of ToAsciiString for chars up to
                // U+00FF; in the default unchecked context higher chars keep only their low eight
                // bits.
                numList.Add((byte)text[index]);
            }

            return numList;
        }
        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="format">書式文字列</param>
        /// <param name="args">書式の引数</param>
        private void Log(string format, params object[] args)
        {
            // Every entry is prefixed with the receive mailslot name, formatted by a resource
            // pattern, so lines from several instances can be told apart in one log.
            this.logOutput.OutputLog(string.Format((string)ResourceStrings.DecodeText7688Len40(), (object)this.MailslotName_receive) + string.Format(format, args));
        }

        /// <summary>
        /// データの送信
        /// </summary>
        /// <param name="command">送信コマンド(ASCII)</param>
        private void SendData(string command)
        {
            // ポートが開いていなければ送信しない。
            if (!this.IsOpen())
            {
                // Sending depends on the receive handle: when the port is closed the command is
                // dropped without any log line.
                return;
            }

            // A new send handle is opened for every message and disposed in the finally block, so
            // no sender state is held between calls.
            SafeFileHandle safeFileHandle = this.CreateSendHandle();
            if (safeFileHandle == null)
            {
                return;
            }

            try
            {
                IEnumerable<byte> numbers = this.ToBytes(command);
                int num;
                // The number of bytes written is logged on success and the Win32 error code on
                // failure; the caller is told of neither outcome.
                if (MailslotNative.Send(safeFileHandle, numbers, out num))
                {
                    this.Log((string)ResourceStrings.DecodeText5914Len90(), (object)num);
                }
                else
                {
                    uint lastError = NativeMethods.ErrorApi.GetLastError();
                    this.Log((string)ResourceStrings.DecodeText1412Len118(), lastError);
                }
            }
            finally
            {
                safeFileHandle.Dispose();
            }
        }
    }
}
