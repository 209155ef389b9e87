/*
 * Reads and writes the MNC's report-time and modem retry settings through ErrorReportIF, using
 * ErrorReportOptionSettingModel to carry the values. SendMonitor returns null on any failed read.
 * SendSetting returns false at the first failed write, and any earlier writes stay applied.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class ErrorReportOptionSetting
	{
		private MainteToolNetLibrary _mtNetPack;

		/// <summary>
		/// ƒRƒ“ƒXƒgƒ‰ƒNƒ^Bˆø”1 MainteToolNetLibrary.OpenConnect()‚ÅÝ’è‚³‚ê‚½ƒCƒ“ƒXƒ^ƒ“ƒXƒIƒuƒWƒFƒNƒg‚ðŽw’è
		/// </summary>
		public ErrorReportOptionSetting(MainteToolNetLibrary mtNetPack)
		{
			_mtNetPack = mtNetPack;
		}

		//Monitor
		public ErrorReportOptionSettingModel SendMonitor()
		{
			ErrorReportOptionSettingModel outData = new ErrorReportOptionSettingModel();

			if (!_mtNetPack.ErrorReportIF.MonReportTime(out outData.MinimumReportTime))
			{
				return null;
			}


			if (!_mtNetPack.ErrorReportIF.MonModem(
				 out outData.CallingTime
				, out outData.RedialInterval
				, out outData.EnableRetry
				, out outData.RedialCount
				, out outData.ResponseTimeoutTime
				, out outData.ServerOrToolSelection
				, out outData.DataResendCount))
			{
				return null;
			}


			return outData;
		}

		//SendSetting
		public bool SendSetting(ErrorReportOptionSettingModel setData)
		{

			if (!_mtNetPack.ErrorReportIF.SetReportTime(setData.MinimumReportTime))
			{
				return false;
			}

			// SetModem takes no server-or-tool value, so ServerOrToolSelection is only filled by
			// SendMonitor and is not sent.
			if (!_mtNetPack.ErrorReportIF.SetModem(
				  setData.CallingTime
				, setData.RedialInterval
				, setData.EnableRetry
				, setData.RedialCount
				, setData.ResponseTimeoutTime
				, setData.DataResendCount))
			{
				return false;
			}

			return true;
		}
	}

	public class ErrorReportOptionSettingModel
	{
		/// <summary>
		/// MinimumReportTime is read and written through the same MonReportTime and SetReportTime
		/// calls that the disable and restore steps in ErrorReportModeSetting use.
		/// </summary>
		public int MinimumReportTime;
		public int CallingTime;
		public int RedialInterval;
		public int RedialCount;
		public bool EnableRetry;
		public int ResponseTimeoutTime;
		public int DataResendCount;
		public ServerOrTool ServerOrToolSelection;

	}
}
