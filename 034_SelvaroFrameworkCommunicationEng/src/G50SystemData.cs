using System;
using Selvaro.Framework.TG_2000.Xml;
using System.Threading;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 形式及び基板状態に関して、XmlSystemDataクラスのメソッドを使用して操作するクラスです。
	/// </summary>
	/// <seealso cref="XmlSystemData"/>
	public class G50SystemData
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
		/// インスタンスを初期化します。
		/// </summary>
		public G50SystemData()
		{
		}

		/// <summary>
		/// 形式及び基板状態を取得します。
		/// </summary>
		/// <returns>実行時に使用したG50SystemDataModel</returns>
		/// <remarks>
		/// 形式及び基板状態を取得します。
		/// </remarks>
		public G50SystemDataModel Send()
		{
			// XmlSystemDataCommandをG50コマンドの形に変換する。
			var commandSet = new G50XmlCommandSet(this.OnReceived, false);

			XmlSystemData xmlSystemData = null;

			// When XmlManager.g50Base is not set, the command is built through XmlFactory directly; the
			// same choice is repeated when parsing the reply.
			if (XmlManager.g50Base == null)
			{
				xmlSystemData = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
			}
			else
			{
				xmlSystemData = (XmlSystemData)XmlManager.g50Base.CreateNewSystemDataCommand();
			}

			// Requests system data together with the M-NET address, so MnetAdrs is filled from the
			// same reply.
			xmlSystemData.SetMode(XmlSystemData.SystemDataMode.SystemInfo);

			// Xml形式の文字列を作成しコマンドへセットする。
			string requestXml = xmlSystemData.GetRequestXml();

			commandSet.AddXmlString(requestXml);

			// Unlike the other classes, the request is logged before sending.
			XmlManager.logOutput.OutputLog("[送信データ]" + requestXml + "[送信データ]");

			G50SystemData.responseEvent = new ManualResetEvent(false);

			this.StartSendThread(commandSet);

			int res = WaitHandle.WaitAny(new ManualResetEvent[] { responseEvent }, receiveTimeout);

			G50SystemDataModel ret = null;

			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				XmlManager.logOutput.OutputLog("[受信データ]" + this.responseXml + "[受信データ]");

				xmlSystemData = null;

				if (XmlManager.g50Base == null)
				{
					xmlSystemData = (XmlSystemData)XmlFactory.CreateXml(
													  typeof(XmlSystemData),
													  this.responseXml,
													  null,
													  null
													  );
				}
				else
				{
					xmlSystemData = (XmlSystemData)XmlManager.g50Base.CreateNewSystemDataCommand(this.responseXml);
				}
				ret = new G50SystemDataModel();

				XmlSystemData.SystemDataValue record = xmlSystemData.GetAllValues();
				// Underscores in the reported model name become hyphens. Example: "G_50" becomes
				// "G-50".
				ret.Model = ConvertModelName(record.Model.ToString());
				ret.Version = record.Version;
				ret.Number = record.Number;
				ret.MnetAdrs = record.MnetAdrs;
			}

			return ret;
		}

		/// <summary>
		/// 受信処理を行います。
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">XmlCommManagerEventArgsクラスのインスタンス</param>
		/// <remarks>G50の形式及び基板状態の応答内容をプロパティに設定し、受信待ちイベントをセットします。</remarks>
		private void OnReceived(object sender, XmlCommManagerEventArgs e)
		{
			foreach (string respString in ((G50XmlCommandSet)e.CommandSet).GetRespString())
			{
				this.responseXml = respString;
			}
			G50SystemData.responseEvent.Set();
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

		/// <summary>
		/// 文字変換
		/// </summary>
		/// <param name="val">入力文字</param>
		/// <returns>変換後文字</returns>
		/// <remarks>表記の違う文字を置き換えを行う。
		/// (例)"_"⇒"-"</remarks>
		private string ConvertModelName(string val)
		{
			// "_"を"-"に置換
			val = val.Replace('_', '-');

			return val;
		}
	}
}
