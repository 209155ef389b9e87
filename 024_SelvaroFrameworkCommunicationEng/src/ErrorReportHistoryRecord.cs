/*
 * Plain record of a serial number, address, error code string and result.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public class ErrorReportHistoryRecord
	{
		public int SerialNo;
		public int Address;
		public string ErrorCode;
		public ErrorReportResult Result;
	}
}
