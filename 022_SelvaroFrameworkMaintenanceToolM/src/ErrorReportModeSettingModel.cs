/*
 * Field bag filled by ErrorReportModeSetting.SendSettingMonitor and sent by SendContentsSetting;
 * the fields are public so that the Mon calls can write them through out.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class ErrorReportModeSettingModel
	{
		public string SiteName;
		public string PhoneNo;
		public MNConverterModemTone Tone;
		public int MNCAddress;
		public bool EnableInactivityTimeout;
		public int SRegisterNo;
		public int TimeoutTime;
		public ErrorReportTarget Target;

		public string[] ReportTargetCode = new string[0];
		public string[] ReportMaskCode = new string[0];
		public bool IsConnectWithHostSc;
	}
}
