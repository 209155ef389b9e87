using System;
using Selvaro.Framework.TG_2000.Xml;
using System.Threading;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// 機能制御の状態取得設定に関して、XmlFunctionControlクラスのメソッドを使用して操作するクラスです。
	/// </summary>
	/// <seealso cref="XmlFunctionControl"/>
	internal class G50FunctionControl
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
		public G50FunctionControl()
		{
		}

		/// <summary>
		/// 機能制御の状態を取得します。
		/// </summary>
		/// <param name="userType">種別</param>
		/// <returns>取得データ</returns>
		/// <remarks>
		/// 機能制御の状態を取得します。
		/// </remarks>
		public G50FunctionControlDataModel Send(G50FunctionControlIndex userType)
		{
			G50FunctionControlDataModel ret;

			var xmlFunctionControl = (XmlFunctionControl)XmlManager.g50Base.CreateNewFunctionControlCommand();
			// 機能制御コマンドを作成（要求する）
			string requestXml = xmlFunctionControl.GetRequestXml();

			// XmlFunctionControlCommandをG50コマンドの形に変換する。
			var commandSet = new G50XmlCommandSet(this.OnReceived, false);

			// 挿入
			commandSet.AddXmlString(requestXml);

			// Created before the send, so a quick reply sets it; the static event is shared across
			// instances, so concurrent calls can signal each other's wait.
			G50FunctionControl.responseEvent = new ManualResetEvent(false);

			this.StartSendThread(commandSet);

			int res = WaitHandle.WaitAny(new ManualResetEvent[] { G50FunctionControl.responseEvent }, G50FunctionControl.receiveTimeout);

			// The request is logged only after the wait, so it appears after up to 60 seconds.
			XmlManager.logOutput.OutputLog("[送信データ]" + requestXml + "[送信データ]");

			ret = null;

			// On timeout or an empty reply the result stays null.
			if (this.responseXml != null && this.responseXml.Length > 0 && res != (int)WaitHandle.WaitTimeout)
			{
				XmlManager.logOutput.OutputLog("[受信データ]" + this.responseXml + "[受信データ]");

				XmlFunctionControl.Index requestIndex;

				// Only Distributer (0x07) maps to MainteSimple; every other userType, including values added
				// later, reads the Mainte (0x0A, Advanced) record.
				switch (userType)
				{
					case G50FunctionControlIndex.Distributer:
						requestIndex = XmlFunctionControl.Index.MainteSimple;
						break;

					default:
						requestIndex = XmlFunctionControl.Index.Mainte;
						break;
				}

				// 応答XMLから指定種別のレコードを取得します。
				var functionControl = (XmlFunctionControl)XmlManager.g50Base.CreateNewFunctionControlCommand(this.responseXml);
				XmlFunctionControl.FunctionRecordValue record = functionControl.GetRecordAllValues(requestIndex);

				ret = new G50FunctionControlDataModel();
				ret.Index = (G50FunctionControlIndex)record.Index;
				ret.Status = (G50FunctionControlStatus)record.Status;
				ret.TimeLimit = record.TimeLimit;
				ret.Option = record.Option;
			}
			return ret;
		}

		/// <summary>
		/// 受信処理を行います。
		/// </summary>
		/// <param name="sender">イベントを発行したオブジェクト</param>
		/// <param name="e">XmlCommManagerEventArgsクラスのインスタンス</param>
		/// <remarks>G50の機能制御の状態取得設定の応答内容をプロパティに設定し、受信待ちイベントをセットします。</remarks>
		private void OnReceived(object sender, XmlCommManagerEventArgs e)
		{
			foreach (string respString in ((G50XmlCommandSet)e.CommandSet).GetRespString())
			{
				this.responseXml = respString;
			}
			G50FunctionControl.responseEvent.Set();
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
	}
}
