using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;

namespace MnetConnection
{
    /// <summary>
    /// USB接続のコンバータ。USB 変換サービスとメールスロット(MailslotSerial)でフレームをやり取りする。
    /// </summary>
    internal class UsbSerialConverter : IMNConverter
    {
        /// <summary> メールスロット通信 </summary>
        private MailslotSerial serial;

        /// <summary> 接続方法 </summary>
        private MNConverterConnect connectType;

        /// <summary> 自局MNet アドレス </summary>
        private int selfMnetAddress;

        /// <summary> 自局アドレス固定値(-1:固定なし) </summary>
        private int fixedSelfAddress = -1;

        /// <summary>
        /// 応答文字列受信イベントハンドラ
        /// </summary>
        public event MNConverterReceivedHandler OnMNConverterReceived;

        /// <summary>
        /// 通信終了イベントハンドラ
        /// </summary>
        public event MNConverterResetHandler OnMNConverterReset;

        /// <summary>
        /// MNet の自局アドレス
        /// </summary>
        public int SelfMnetAddress
        {
            get { return this.selfMnetAddress; }
            set { this.selfMnetAddress = value; }
        }

        /// <summary>
        /// MNETモード
        /// </summary>
        public MNModeType MNMode
        {
            get { return MNModeType.None; }
        }

        /// <summary>
        /// IFボードタイプコンバータフラグ
        /// </summary>
        public bool IsConvertIFBoard
        {
            get { return false; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mnConnect">接続方法</param>
        public UsbSerialConverter(MNConverterConnect mnConnect)
        {
            connectType = mnConnect;
        }

        /// <summary>
        /// メールスロットを開く
        /// </summary>
        public void Connect()
        {
            // Each call makes a new MailslotSerial. Initialize, Disconnect, Refresh and
            // SendCommand all use serial without a null check, so Connect must run first.
            // IsConnect is the only member that tests for null.
            serial = new MailslotSerial(ResourceStrings.UsbSendMailslotName(), ResourceStrings.UsbReceiveMailslotName(), MNConverterCommon.SecondaryTerminator);
            serial.PortOpen();
        }

        /// <summary>
        /// 受信を始め、自局アドレスを登録する
        /// </summary>
        public void Initialize()
        {
            // The clear comes before the subscription so that OnSerialReceived, added next, is not
            // among what it clears.
            serial.ClearReceiveEvent();
            serial.OnCommPortReceived += OnSerialReceived;
            // This changes selfMnetAddress only when FixSelfMnetAddress gave a value other than
            // -1. Otherwise the address set through SelfMnetAddress stays.
            SetSelfAddress();
        }

        /// <summary>
        /// 切断処理
        /// </summary>
        public void Disconnect()
        {
            serial.PortClose();
            // The serial field is kept after disposal. A later Connect makes a fresh
            // MailslotSerial instead of reopening this one.
            serial.Dispose();
        }

        /// <summary>
        /// 通信ポートをリフレッシュする
        /// </summary>
        public void Refresh()
        {
            serial.PortRefresh();
        }

        /// <summary>
        /// 通信状態フラグ
        /// </summary>
        public bool IsConnect()
        {
            return serial != null && serial.IsOpen();
        }

        /// <summary>
        /// 自局アドレスを固定にする
        /// </summary>
        public void FixSelfMnetAddress(int selfAdr)
        {
            // This only stores the value, which takes effect at the next SetSelfAddress or
            // Initialize. Passing -1 removes the fixed value but leaves selfMnetAddress as it is.
            fixedSelfAddress = selfAdr;
        }

        /// <summary>
        /// 自局アドレスを登録する(固定値があればそれを使う)
        /// </summary>
        public void SetSelfAddress()
        {
            // -1 marks "no fixed address", so -1 itself can never be fixed.
            if (fixedSelfAddress != -1)
            {
                selfMnetAddress = fixedSelfAddress;
            }
        }

        /// <summary>
        /// コマンドを送信する
        /// </summary>
        public void SendCommand(string command)
        {
            serial.SendCommand(command);
        }

        /// <summary>
        /// 受信した行を前後の空白を除いてそのまま通知する
        /// </summary>
        private void OnSerialReceived(object sender, CommPortReceivedArgs e)
        {
            List<string> stringList = new List<string>();
            // Null and empty lines are dropped before trimming, so whitespace-only lines still
            // pass as "". For example, {"", "  ", " X1 "} gives {"", "X1"}. The event is raised
            // only when at least one line is kept.
            foreach (string line in e.RcvData)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    stringList.Add(line.Trim());
                }
            }
            if (0 < stringList.Count && OnMNConverterReceived != null)
            {
                OnMNConverterReceived(this, new MNConverterReceivedArgs(stringList, e.RcvDateTime));
            }
        }
    }
}
