/*
 * Fetches M-NET control items, either for an explicit set of addresses or for an inclusive address
 * range, and maps the reply into G50MnetDataModel objects. Each public method builds an XmlMnet
 * request through XmlManager.g50Base and wraps it in a G50XmlCommandSet whose callback is
 * OnReceived. It then replaces the static responseEvent and hands the set to a background thread,
 * which calls AsyncSendXmlString and is joined. After that it waits up to 60 seconds for
 * OnReceived to store the reply and signal. Because responseEvent is static, all instances share
 * it, whereas responseXml belongs to each instance.
 */
using Selvaro.Framework.TG_2000.Xml;
using System.Threading;
using System.Collections.Generic;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// M-NET制御項目取得に関して、XmlMnetクラスのメソッドを使用して操作するクラスです。
	/// </summary>
	/// <seealso cref="XmlMnet"/>
	internal class G50Mnet
	{
		/// <summary>
		/// 受信待機タイムアウト時間
		/// </summary>
		private static readonly int receiveTimeout = 60000; // 待機時間( [ms] )

		/// <summary>
		/// 送受信応答用イベントオブジェクト
		/// </summary>
		private static ManualResetEvent responseEvent;
		/// <summary>
		/// 受信処理スレッド
		/// </summary>
		private Thread sendThread;
		/// <summary>
		/// 業務用XMLコマンド文字列
		/// </summary>
		private string responseXml;

		/// <summary>
		/// M-NET制御項目を取得する情報を作成し送信を行い、応答の内容を含んだ情報のリストを返却します。
		/// </summary>
		/// <param name="address">アドレス</param>
		/// <returns>実行時に使用したG50MnetDataModel</returns>
		/// <remarks>
		/// M-NET制御項目の取得を行います。
		/// </remarks>
		public List<G50MnetDataModel> Send(int[] address)
		{
			// An empty address array returns an empty list without sending anything. A reply that
			// is missing or times out returns null instead.
			if (address.Length == 0)
			{
				return new List<G50MnetDataModel>();
			}

			// XmlMnetCommandをG50コマンドの形に変換する。
			var commandSet = new G50XmlCommandSet(this.OnReceived, false);

			var xurecord = (XmlMnet)XmlManager.g50Base.CreateNewMnetCommand();
			// MultiRequest mode asks about an arbitrary set of addresses. SendMinimum uses
			// Distribution mode instead.
			xurecord.SetMode(XmlMnet.MnetMode.MultiRequest);

			foreach (int t in address)
			{
				var mnetValue = new XmlMnet.MnetValue();
				mnetValue.Address = t;
				// Each address adds one value that carries only its Address. Duplicate addresses
				// are added as they are given.
				xurecord.AddAllValues(ref mnetValue);
			}

			// Xml形式の文字列を作成しコマンドへセットする。
			string requestXml = xurecord.GetRequestXml();

			commandSet.AddXmlString(requestXml);

			// The event is created before the send, so a reply that arrives during the send still
			// sets it.
			G50Mnet.responseEvent = new ManualResetEvent(false);

			// This returns once AsyncSendXmlString has returned, which is not when the reply
			// arrives. The wait below covers the reply.
			this.StartSendThread(commandSet);

			// WaitAny returns 0 when the event is set and WaitTimeout after 60000 ms.
			int res = WaitHandle.WaitAny(new ManualResetEvent[] { responseEvent }, receiveTimeout);

			XmlManager.logOutput.OutputLog("[送信データ]" + requestXml + "[送信データ]");

			List<G50MnetDataModel> ret = null;

			// A result is built only when a non-empty reply is present and the wait did not time
			// out.
			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				XmlManager.logOutput.OutputLog("[受信データ]" + this.responseXml + "[受信データ]");

				// The reply is parsed as a new XmlMnet. The records come from the reply, so their
				// count and order follow the reply rather than the request.
				xurecord = (XmlMnet)XmlManager.g50Base.CreateNewMnetCommand(this.responseXml);
				List<XmlMnet.MnetValue> recordList = xurecord.GetAllValues();

				ret = new List<G50MnetDataModel>();

				foreach (XmlMnet.MnetValue record in recordList)
				{
					XmlMnet.MnetValue mnetValue = record;

					var data = new G50MnetDataModel();

					data.Address = mnetValue.Address;
					data.Model = mnetValue.Model.ToString();
					data.AttributeCode = mnetValue.AttributeCode;
					data.ModelCode = mnetValue.ModelCode;
					data.LocationCode = mnetValue.LocationCode;
					data.AlarmCode = mnetValue.AlarmCode;

					ret.Add(data);
				}
			}
			// The return value is null when the reply is missing or empty, or the wait timed out.
			return ret;
		}

		/// <summary>
		/// M-NET制御項目を取得する情報を作成し送信を行い、応答の内容を含んだ情報のリストを返却します。
		/// </summary>
		/// <param name="startAddress">開始アドレス</param>
		/// <param name="endAddress">終了アドレス</param>
		/// <returns>実行時に使用したG50MnetDataModel</returns>
		/// <remarks>
		/// M-NET制御項目の取得を行います。
		/// </remarks>
		public List<G50MnetDataModel> SendMinimum(int startAddress, int endAddress)
		{
			// XmlMnetCommandをG50コマンドの形に変換する。
			var commandSet = new G50XmlCommandSet(this.OnReceived, false);

			var xurecord = (XmlMnet)XmlManager.g50Base.CreateNewMnetCommand();
			xurecord.SetMode(XmlMnet.MnetMode.Distribution);

			// The range is inclusive. For example, start 3 and end 5 adds addresses 3, 4 and 5. If
			// start is greater than end, nothing is added and the request is still sent.
			for (int i = startAddress; i <= endAddress; i++)
			{
				var mnetValue = new XmlMnet.MnetValue();
				mnetValue.Address = i;
				xurecord.AddAllValues(ref mnetValue);
			}

			// Xml形式の文字列を作成しコマンドへセットする。
			string requestXml = xurecord.GetRequestXml();

			commandSet.AddXmlString(requestXml);

			G50Mnet.responseEvent = new ManualResetEvent(false);

			this.StartSendThread(commandSet);

			int res = WaitHandle.WaitAny(new ManualResetEvent[] { G50Mnet.responseEvent }, G50Mnet.receiveTimeout);

			XmlManager.logOutput.OutputLog("[送信データ]" + requestXml + "[送信データ]");

			List<G50MnetDataModel> ret = null;

			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				XmlManager.logOutput.OutputLog("[受信データ]" + this.responseXml + "[受信データ]");

				xurecord = (XmlMnet)XmlManager.g50Base.CreateNewMnetCommand(this.responseXml);
				List<XmlMnet.MnetValue> recordList = xurecord.GetAllValues();

				ret = new List<G50MnetDataModel>();

				foreach (XmlMnet.MnetValue record in recordList)
				{
					XmlMnet.MnetValue mnetValue = record;

					var data = new G50MnetDataModel();

					data.Address = mnetValue.Address;
					// Only Address and Model are filled here. The code fields stay null, unlike in
					// Send.
					data.Model = mnetValue.Model.ToString();

					ret.Add(data);
				}
			}
			return ret;
		}

		/// <summary>
		/// 受信処理を行います。
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">XmlCommManagerEventArgsクラスのインスタンス</param>
		/// <remarks>G50のM-NET制御項目取得の応答内容をプロパティに設定し、受信待ちイベントをセットします。</remarks>
		private void OnReceived(object sender, XmlCommManagerEventArgs e)
		{
			// The last response string in the set wins. With the single command added above, that
			// string is the reply to it.
			foreach (string respString in ((G50XmlCommandSet)e.CommandSet).GetRespString())
			{
				this.responseXml = respString;
			}
			// Setting the event releases the WaitAny in Send or SendMinimum.
			G50Mnet.responseEvent.Set();
		}

		/// <summary>
		/// コマンドデータ送信待ちスレッドの起動
		/// </summary>
		/// <param name="commandSet">送信パケット</param>
		private void StartSendThread(G50XmlCommandSet commandSet)
		{
			sendThread = new Thread(new ParameterizedThreadStart(this.SendCommand));
			sendThread.IsBackground = true;
			sendThread.Start(commandSet);
			// Join blocks the caller until SendCommand has returned.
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

			// The send is asynchronous. The reply reaches OnReceived through the command set's
			// OnReceiveCompleted, which invokes the handler the set was constructed with.
			XmlManager.xmlCommManager.AsyncSendXmlString(commandSet);
		}
	}
}
