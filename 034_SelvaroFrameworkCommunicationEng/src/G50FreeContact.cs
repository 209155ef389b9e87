using System;
using System.Threading;
using Selvaro.Framework.TG_2000.Xml;
using Microsoft.VisualBasic;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 自由接点に関して、XmlIOクラスのメソッドを使用して操作するクラスです。
	/// </summary>
	/// <remarks>
	/// XmlIOクラスのメソッドを使用できるようラップしています。
	/// </remarks>
	/// <seealso cref="XmlIO"/>
	internal class G50FreeContact
	{
		/// <summary>
		/// 受信待機タイムアウト時間
		/// </summary>
		private const int ReceiveTimeout = 60000; // 待機時間( [ms] )

		/// <summary>
		/// 送受信応答用イベントオブジェクト
		/// </summary>
		private ManualResetEvent responseEvent;
		/// <summary>
		/// 受信処理スレッド
		/// </summary>
		private Thread sendThread;
		/// <summary>
		/// 業務用XMLコマンド文字列
		/// </summary>
		private string responseXml;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public G50FreeContact()
		{
		}

		/// <summary>
		/// 自由接点の状態取得を行います。
		/// </summary>
		/// <param name="addr">0～255 : M-NETアドレス</param>
		/// <returns>実行時に使用したG50FreeContactModel</returns>
		/// <remarks>
		/// 自由接点の状態取得を行います。
		/// <para><b>注意:自由接点制御機器が存在しないM-NETアドレスに対し、取得を行った場合、IsFreeOperationはfalseになります。</b></para>
		/// </remarks>
		public G50FreeContactModel SendMonitor(int addr)
		{
			G50FreeContactModel retG50FreeContactModel = null;
			// Uses the shared XmlManager.g50Base factory, which must be set before this call; there is
			// no null fallback here as in G50SystemData.
			XmlIO xmlIO = (XmlIO)XmlManager.g50Base.CreateNewContactCommand();
			xmlIO.AddKeyValue(addr);        // 取得したいM-NETアドレスを指定
			string requestXml = xmlIO.GetRequestXml();
			var xmlCommandSet = new G50XmlCommandSet(this.OnMonitorReceived, false);
			xmlCommandSet.AddXmlString(requestXml);
			// The event is replaced on each call and belongs to this instance; it is created
			// before the send so that a reply arriving during the send sets it.
			this.responseEvent = new ManualResetEvent(false);
			// StartSendThread joins the send thread, so the send has been handed off before the
			// wait below.
			this.StartSendThread(xmlCommandSet);

			int res = 0;
			ManualResetEvent[] evs = { this.responseEvent };
			// Waits up to 60000 ms, matching ReceiveTimeout; WaitAny returns 0 when signalled,
			// WaitHandle.WaitTimeout otherwise.
			res = WaitHandle.WaitAny(evs, 60000);

			// データを受け取れたか
			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				XmlIO respXmlIO = (XmlIO)XmlManager.g50Base.CreateNewContactCommand(this.responseXml);

				// 自由接点制御機器が存在しないM-NETアドレスに対し、取得を行った場合、応答には応答値「?」がセットされます。
				foreach (XmlIO.IOValue t in respXmlIO.GetAllValues())
				{
					// A new model is created per returned value, so when the reply holds several
					// values only the last one is returned.
					retG50FreeContactModel = new G50FreeContactModel();
					retG50FreeContactModel.Address = t.N;
					// 自由接点制御機器が存在しないM-NETアドレス場合
					if (t.S.Contains("?"))
					{
						retG50FreeContactModel.IsFreeOperation = false;
					}
					else
					{
						retG50FreeContactModel.IsFreeOperation = true;
						for (int i = 1; i <= G50FreeContactModel.CONTACT_NUM; i++)
						{
							bool IsChecked = false;
							// Strings.Mid is 1-based and returns an empty string past the end, so
							// a state string shorter than 7 characters leaves the missing contacts
							// false. Any character other than "0" or "1" also reads as false.
							string str = Strings.Mid(t.S, i, 1);        // 「i」文字目を1文字抽出
							switch (str)
							{
								case "0":
									IsChecked = false;
									break;
								case "1":
									IsChecked = true;
									break;
							}

							retG50FreeContactModel.ContactState[i - 1] = IsChecked;
						}
					}
				}
			}

			// Returns null on timeout or an empty reply.
			return retG50FreeContactModel;
		}

		/// <summary>
		/// 受信処理を行います。
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">XmlCommManagerEventArgsクラスのインスタンス</param>
		/// <remarks>G50の自由接点の応答内容をプロパティに設定し、受信待ちイベントをセットします。</remarks>
		private void OnMonitorReceived(object sender, XmlCommManagerEventArgs e)
		{
			foreach (string respString in ((G50XmlCommandSet)e.CommandSet).GetRespString())
			{
				// Keeps only the last response string of the set; each set here holds a single
				// command.
				this.responseXml = respString;
			}
			this.responseEvent.Set();
		}

		/// <summary>
		/// 自由接点の状態設定を行います。
		/// </summary>
		/// <param name="addr">0～255 : M-NETアドレス</param>
		/// <param name="contactNo">1～7 : ユーザ要求(端子台取付けを行った接点情報と同様です)</param>
		/// <param name="isOn">true : ユーザ要求(true:「1」ON／false:「0」OFF)</param>
		/// <returns>応答を受信できた場合はtrue</returns>
		/// <remarks>
		/// 自由接点の状態設定を行います。
		/// <para><b>注意1:情報の設定コマンドは、二重化機器に対する情報の設定には対応しておりません。</b></para>
		/// <para><b>注意2:自由接点制御機器が存在しないM-NETアドレスに対し、情報設定を行った場合、エラーとなります。</b></para>
		/// </remarks>
		public bool SendSetting(int addr, int contactNo, bool isOn)
		{
			bool retResult = false;

			XmlIO xmlIO = (XmlIO)XmlManager.g50Base.CreateNewContactCommand();
			var values = new XmlIO.IOValue();
			values.N = addr; // 設定したいM-NETアドレスを指定

			// 指定接点以外は「*」（変化なし）、指定接点はON「1」／OFF「0」を設定します。
			values.S = "";
			// Builds a 7-character string with "*" for contacts left unchanged. Example: contactNo
			// 3, isOn true gives "**1****". A contactNo outside 1 to 7 gives "*******", which
			// changes nothing.
			for (int i = 1; i <= G50FreeContactModel.CONTACT_NUM; i++)
			{
				if (contactNo != i)
				{
					values.S += "*";
				}
				else
				{
					if (isOn)
					{
						values.S += "1";
					}
					else
					{
						values.S += "0";
					}
				}
			}

			xmlIO.AddAllValues(ref values);

			string requestXml = xmlIO.SetRequestXml();
			var xmlCommandSet = new G50XmlCommandSet(this.OnSettingReceived, false);
			xmlCommandSet.AddXmlString(requestXml);
			this.responseEvent = new ManualResetEvent(false);
			this.StartSendThread(xmlCommandSet);

			int res = 0;
			ManualResetEvent[] evs = { this.responseEvent };
			res = WaitHandle.WaitAny(evs, 60000);

			// データを正常に受け取れたか
			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				retResult = true;
			}

			return retResult;
		}

		/// <summary>
		/// 受信処理を行います。
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">XmlCommManagerEventArgsクラスのインスタンス</param>
		/// <remarks>G50の自由接点の応答内容をプロパティに設定し、受信待ちイベントをセットします。</remarks>
		private void OnSettingReceived(object sender, XmlCommManagerEventArgs e)
		{
			foreach (string respString in ((G50XmlCommandSet)e.CommandSet).GetRespString())
			{
				this.responseXml = respString;
			}
			this.responseEvent.Set();
		}

		/// <summary>
		/// コマンドデータ送信待ちスレッドの起動
		/// </summary>
		/// <param name="commandSet">送信パケット</param>
		private void StartSendThread(G50XmlCommandSet commandSet)
		{
			// The thread is joined at once, so the caller blocks until AsyncSendXmlString returns;
			// the separate thread only carries the culture set in SendCommand.
			sendThread = new Thread(new ParameterizedThreadStart(this.SendCommand));
			sendThread.IsBackground = true;
			sendThread.Start(commandSet);
			sendThread.Join();
		}

		/// <summary>
		/// コマンドデータ送信
		/// </summary>
		/// <param name="param">送信パケット</param>
		private void SendCommand(object param)
		{
			// スレッドのカルチャと同じ時の書式で日付文字列を作成するためカルチャ設定
			Thread.CurrentThread.CurrentCulture = XmlManager.mainThreadCulture;
			Thread.CurrentThread.CurrentUICulture = XmlManager.mainThreadCulture;

			G50XmlCommandSet commandSet = (G50XmlCommandSet)param;

			XmlManager.xmlCommManager.AsyncSendXmlString(commandSet);
		}
	}
}
