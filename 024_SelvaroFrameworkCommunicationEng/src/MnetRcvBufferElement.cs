using System;
using System.Text;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	/// <summary>
	/// Mnetの送受信データを格納するクラス
	/// </summary>
	public class MnetRcvBufferElement
	{
		#region メンバ変数
		/// <summary>
		/// アドレス
		/// </summary>
		public int Address;

		/// <summary>
		/// 受信フレーム
		/// </summary>
		public string RcvFrame;

		/// <summary>
		/// リクエストID
		/// </summary>
		public string RequestID;

		/// <summary>
		/// 送信要求か受信応答
		/// </summary>
		public CommDirection TxOrRx;

		/// <summary>
		/// 応答有時刻
		/// </summary>
		public DateTime AnsDateTime;

		/// <summary>
		/// 送信時刻
		/// </summary>
		public DateTime TxDateTime;

		/// <summary>
		/// 応答は要求元に返したか
		/// </summary>
		public bool IsGotten;

		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MnetRcvBufferElement()
		{
			// Init sets both timestamps to the 2001/1/1 sentinel that SetRcvBuffer tests for.
			// IsGotten is not reset.
			Init();
		}
		#endregion

		#region メソッド
        /// <summary>
        /// データの初期化
        /// </summary>
		public void Init()
		{
			Address = 0;
			RcvFrame = "";
			RequestID = "";
			TxOrRx = CommDirection.Tx;
			AnsDateTime = new System.DateTime(2001, 1, 1, 0, 0, 0);
			TxDateTime = new System.DateTime(2001, 1, 1, 0, 0, 0);
		}

		/// <summary>
		/// 内容を文字列化して返却する
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			text.Append("rcvBuf {" )
				.Append("Address=" + Address.ToString()).Append(", ")
				.Append("RcvFrame=" + RcvFrame).Append(", ")
				.Append("RequestID=" + RequestID).Append(", ")
				.Append("TxOrRx=" + TxOrRx.ToString()).Append(", ")
				.Append("AnsDateTime=" + AnsDateTime.ToString()).Append(", ")
				.Append("TxDateTime=" + TxDateTime.ToString()).Append(", ")
				.Append("IsGotten=" + IsGotten.ToString()).Append("}");

			return text.ToString();
		}
		#endregion
	}
}
