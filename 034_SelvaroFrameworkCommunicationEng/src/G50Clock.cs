/*
 * Reads and sets the host clock. Each call sends one XML command and blocks until the response
 * callback fires or 60 seconds pass. Every call creates a new handle, sends through a background
 * thread that it joins, and then waits; Xml_CommManager_CommandSetCompleted stores the last
 * response string and sets the handle. The handle field is static, so it is shared by every
 * instance.
 */
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 區域
	using System;
	using System.Xml;
	using System.Threading;
	using Selvaro.Framework.TG_2000.Xml;
	#endregion using 區域

	/// <summary>
	/// 類別描述：讀取與設定主機的時鐘
	/// 編寫日期：2018-06-08
	/// </summary>
	internal class G50Clock
	{
		#region 欄位
		
		private static readonly int g50CommTimeout = 60000;		//g50comm timeout

		private static ManualResetEvent _g50ResponseXml;
		
		private Thread _thread;		// 執行緒
		private string _xmlString = null;

		#endregion 欄位

		#region 建構子
		
		/// <summary>
		/// 構造 G50Clock 的執行個體
		/// </summary>
		public G50Clock()
		{
		}

		#endregion 建構子

		#region 方法
		
		/// <summary>
		/// g50 clock send xml command
		/// </summary>
		/// <returns>G50ClockDataModel</returns>
		public G50ClockDataModel Send()
		{
			var returnData = new G50ClockDataModel();

			var clockCommand = (XmlClock)XmlManager.g50Base.CreateNewClockCommand();
			var requestXmlString = clockCommand.GetRequestXml();

			var xmlCommandSet = new G50XmlCommandSet(Xml_CommManager_CommandSetCompleted, false);
			xmlCommandSet.AddXmlString(requestXmlString);
			
			// Created before the send, so a response that arrives very quickly still sets this
			// call's handle.
			_g50ResponseXml = new ManualResetEvent(false);

			// Join blocks until SendXml comes back from AsyncSendXmlString. The wait below then
			// covers the response itself, which arrives through the callback.
			ExecSendXmlThread(xmlCommandSet);

			var handles = new ManualResetEvent[]
				{
					_g50ResponseXml
				};

			var result = WaitHandle.WaitAny(handles, g50CommTimeout);
			// On a timeout or an empty response, returnData is returned as it was created, with
			// every field 0.
			if (_xmlString != null && _xmlString.Length > 0 && result != WaitHandle.WaitTimeout)
			{
				var g50ClockCommand = (XmlClock)XmlManager.g50Base.CreateNewClockCommand(_xmlString);

				var returnValue = g50ClockCommand.GetAllValues();

				returnData.Year = returnValue.Year;
				returnData.Month = returnValue.Month;
				returnData.Day = returnValue.Day;
				returnData.Hour = returnValue.Hour;
				returnData.Minute = returnValue.Minute;
				returnData.Second = returnValue.Second;
			}

			return returnData;
		}

		/// <summary>
		/// 設置主機的G50::時脈 To::主機的時鐘
		/// </summary>
		/// <param name="data">G50ClockDataModel</param>
		/// <returns>是否成功</returns>
		public bool SendSetting(G50ClockDataModel data)
		{
			// The caller's fields are copied unchanged, with no range check here, and SetAllValues
			// receives the struct by ref.
			var setValueStruct = new XmlClock.ClockValue
			{
				Year = data.Year,
				Month = data.Month,
				Day = data.Day,
				Hour = data.Hour,
				Minute = data.Minute,
				Second = data.Second
			};

			var setClockCommand = (XmlClock)XmlManager.g50Base.CreateNewClockCommand();
			setClockCommand.SetAllValues(ref setValueStruct);
			
			var requestXmlString = setClockCommand.SetRequestXml();

			var xmlCommandSet = new G50XmlCommandSet(Xml_CommManager_CommandSetCompleted, false);
			xmlCommandSet.AddXmlString(requestXmlString);

			_g50ResponseXml = new ManualResetEvent(false);
			ExecSendXmlThread(xmlCommandSet);

			var handles = new ManualResetEvent[]
				{
					_g50ResponseXml
				};

			// True means only that a non-empty response string is held and the wait did not time
			// out; the content of the response is not examined.
			var result = WaitHandle.WaitAny(handles, g50CommTimeout);
			if (_xmlString != null && _xmlString.Length > 0 && result != WaitHandle.WaitTimeout)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// End Send Xml Command
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">XmlCommManagerEventArgs</param>
		private void Xml_CommManager_CommandSetCompleted(object sender, XmlCommManagerEventArgs e)
		{
			var responseXmlCommand = (G50XmlCommandSet)e.CommandSet;
			// When a command set returns several responses, only the last one is kept.
			foreach (string xmlString in responseXmlCommand.GetRespString())
			{
				_xmlString = xmlString;
			}

			// 通知 Xml WaitHandle
			_g50ResponseXml.Set();
		}

		/// <summary>
		/// exec send xml thread
		/// </summary>
		/// <param name="ics">G50XmlCommandSet</param>
		private void ExecSendXmlThread(G50XmlCommandSet ics)
		{
			this._thread = new Thread(SendXml);
			this._thread.IsBackground = true;
			this._thread.Start(ics);
			this._thread.Join();
		}

		/// <summary>
		/// g50 Send Xml
		/// </summary>
		/// <param name="icsObject">Object</param>
		private void SendXml(object icsObject)
		{
			// The send thread takes XmlManager.mainThreadCulture, so values are formatted as they
			// would be on the main thread.
			Thread.CurrentThread.CurrentCulture = XmlManager.mainThreadCulture;
			Thread.CurrentThread.CurrentUICulture = XmlManager.mainThreadCulture;
			G50XmlCommandSet xmlCommandSet = (G50XmlCommandSet)icsObject;
			XmlManager.xmlCommManager.AsyncSendXmlString(xmlCommandSet);
		}

		#endregion 方法
	}
	
	/// <summary>
	/// G50Clock Data Model
	/// </summary>
	public class G50ClockDataModel
	{
		#region 欄位

		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;

		#endregion 欄位
	}
}
