namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	#region using 區域

	using System;
	using System.Xml;
	using System.Threading;
	using System.Collections.Generic;

	using Selvaro.Framework.TG_2000.Xml;

	#endregion using 區域

	/// <summary>
	/// 類別描述：讀取與設定主機的 Alarm List
	/// 編寫日期：2018-06-08
	/// </summary>
	internal class G50AlarmList
	{
		#region 欄位

		/// <summary>
		/// Timeout in milliseconds (60 seconds) for each wait on a controller response.
		/// </summary>
		private static readonly int g50CommTimeout = 60000;
		
		/// <summary>
		/// Static, so every instance shares one handle. Concurrent requests can signal each other's
		/// waits.
		/// </summary>
		private static ManualResetEvent _g50ResponseXml;

		private Thread _thread;//thread
		private string _xmlString = null;

		#endregion 欄位

		#region 建構子

		public G50AlarmList()
		{
			
		}

		#endregion 建構子

		#region 方法
		
		/// <summary>
		/// g50 alarm list send command
		/// </summary>
		/// <returns>G50AlarmListDataModel</returns>
		public G50AlarmListDataModel Send()
		{
			var returnData = new G50AlarmListDataModel();

			// One request per priority level, sent in enum order. Results are merged into one
			// model tagged with their level.
			foreach (G50AlarmListPriorityLevel priorityLevel in Enum.GetValues(typeof(G50AlarmListPriorityLevel)))
			{
				var alarmListCommand = (XmlAlarmList)XmlManager.g50Base.CreateNewAlarmListCommand();
				alarmListCommand.SetPriorityLevel((XmlAlarmList.PriorityLevel)priorityLevel);
				var requestXmlString = alarmListCommand.GetRequestXml();

				var xmlCommandSet = new G50XmlCommandSet(Xml_CommManager_CommandSetCompleted, false);
				xmlCommandSet.AddXmlString(requestXmlString);

				// The handle is created before the send, so the callback always signals this level's handle.
				_g50ResponseXml = new ManualResetEvent(false);

				SendXml(xmlCommandSet);
				var handles = new ManualResetEvent[]
				{
					_g50ResponseXml
				};

				var result = WaitHandle.WaitAny(handles, g50CommTimeout);
				// _xmlString is never cleared, so a timed-out level is still skipped, but a stale
				// reply from an earlier level can be reparsed.
				if (_xmlString != null && _xmlString.Length > 0 && result != WaitHandle.WaitTimeout)
				{
					var g50AlarmListCommand = (XmlAlarmList)XmlManager.g50Base.CreateNewAlarmListCommand(_xmlString);

					foreach (var record in g50AlarmListCommand.GetRecords())
					{
						var alarmInfo = new G50AlarmListDataInfo();
						alarmInfo.Index = record.Index;
						// int.Parse throws on a non-numeric address, which aborts the whole read.
						alarmInfo.Address = int.Parse(record.Address);
						alarmInfo.ErrCode = record.AlarmCode;
						alarmInfo.Year = record.Year;
						alarmInfo.Month = record.Month;
						alarmInfo.Day = record.Day;
						alarmInfo.Hour = record.Hour;
						alarmInfo.Minute = record.Minute;
						alarmInfo.Second = record.Second;
						alarmInfo.priorityLevel = priorityLevel;

						returnData.Add(alarmInfo);
					}
				}
			}

			return returnData;

		}

		/// <summary>
		/// 送出指定優先等級的 Alarm List 設定命令
		/// </summary>
		/// <param name="priorityLevel">G50AlarmListPriorityLevel</param>
		/// <returns>是否成功</returns>
		public bool SendCommand(G50AlarmListPriorityLevel priorityLevel)
		{
			var alarmListCommand = (XmlAlarmList)XmlManager.g50Base.CreateNewAlarmListCommand();
			alarmListCommand.SetPriorityLevel((XmlAlarmList.PriorityLevel)priorityLevel);
			// Builds the set-request form rather than the get-request form used by Send.
			var requestXmlString = alarmListCommand.SetRequestXml();

			var xmlCommandSet = new G50XmlCommandSet(Xml_CommManager_CommandSetCompleted, false);
			xmlCommandSet.AddXmlString(requestXmlString);
			SendXml(xmlCommandSet);
			
			// Returns true as soon as the send is queued. The response is not awaited.
			return true;
		}

		/// <summary>
		/// Xml CommManager End Send Xml Command
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">XmlCommManagerEventArgs</param>
		private void Xml_CommManager_CommandSetCompleted(object sender, XmlCommManagerEventArgs e)
		{
			var responseXmlCommand = (G50XmlCommandSet)e.CommandSet;
			foreach (string xmlString in responseXmlCommand.GetRespString())
			{
				// Only the last response string in the set is kept.
				_xmlString = xmlString;
			}

			// 訊號 Xml WaitHandle
			if (_g50ResponseXml != null)
			{
				_g50ResponseXml.Set();
			}
		}

		/// <summary>
		/// Exec Send Xml Thread
		/// </summary>
		/// <param name="ics">G50XmlCommandSet</param>
		private void ExecSendXmlThread(G50XmlCommandSet ics)
		{
			this._thread = new Thread(SendXml);
			this._thread.IsBackground = true;
			this._thread.Start(ics);
			// Join only waits for the async send to be issued, not for the response.
			this._thread.Join();
		}

		/// <summary>
		/// g50 Send Xml
		/// </summary>
		/// <param name="icsObject">Object</param>
		private void SendXml(object icsObject)
		{
			// The thread culture is set before sending, so numbers and dates in the XML follow
			// XmlManager.mainThreadCulture.
			Thread.CurrentThread.CurrentCulture = XmlManager.mainThreadCulture;
			Thread.CurrentThread.CurrentUICulture = XmlManager.mainThreadCulture;
			G50XmlCommandSet xmlCommandSet = (G50XmlCommandSet)icsObject;
			XmlManager.xmlCommManager.AsyncSendXmlString(xmlCommandSet);
		}

		#endregion 方法
	}
	
	/// <summary>
	/// G50AlarmList Data Model
	/// </summary>
	public class G50AlarmListDataModel
	{
		#region Visual Studio 建立的欄位\屬性或事件的方法

		/// <summary>
		/// 取出 G50AlarmListDataInfo
		/// </summary>
		/// <param name="idx">int</param>
		/// <returns>G50AlarmListDataInfo</returns>
		public G50AlarmListDataInfo this[int idx]
		{
			get { return _alarmListData[idx]; }
		}

		/// <summary>
		///  gets the records 
		/// </summary>
		/// <returns>G50AlarmListDataInfo</returns>
		public IEnumerable<G50AlarmListDataInfo> GetRecords()
		{
			foreach (var alarmdata in _alarmListData)
			{
				yield return alarmdata;
			}
		}

		/// <summary>
		/// 增加 G50AlarmListDataInfo
		/// </summary>
		/// <param name="alarmInfo">G50AlarmListDataInfo</param>
		public void Add(G50AlarmListDataInfo alarmInfo)
		{
			_alarmListData.Add(alarmInfo);
		}

		/// <summary>
		/// gets Count
		/// </summary>
		public int Count
		{
			get { return this._alarmListData.Count; }
		}

		#endregion Visual Studio 建立的欄位\屬性或事件的方法

		#region 欄位

		/// <summary>
		/// Records are kept in insertion order, grouped by priority level as Send adds them.
		/// </summary>
		private List<G50AlarmListDataInfo> _alarmListData = new List<G50AlarmListDataInfo>();

		#endregion 欄位
	}
	
	/// <summary>
	/// G50AlarmList Data Info
	/// </summary>
	public class G50AlarmListDataInfo
	{
		#region 欄位

		public int Index;
		public int Address;
		public string ErrCode;
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;

		public G50AlarmListPriorityLevel priorityLevel;

		#endregion 欄位
	}
}
