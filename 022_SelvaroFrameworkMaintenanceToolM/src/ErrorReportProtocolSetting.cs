/*
 * Sends the MNC's serial line settings (baud rate, parity, data length, stop bits and timeout) in
 * one SetSerialProtocol call and returns its success. Parity and StopBits are the System.IO.Ports
 * enums; the other types come from the communication engine.
 */
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using System.IO.Ports;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class ErrorReportProtocolSetting
	{
		private MainteToolNetLibrary _mtNetPack;

		/// <summary>
		/// ƒRƒ“ƒXƒgƒ‰ƒNƒ^Bˆø”1 MainteToolNetLibrary.OpenConnect()‚ÅÝ’è‚³‚ê‚½ƒCƒ“ƒXƒ^ƒ“ƒXƒIƒuƒWƒFƒNƒg‚ðŽw’è
		/// </summary>
		public ErrorReportProtocolSetting(MainteToolNetLibrary mtNetPack)
		{
			_mtNetPack = mtNetPack;
		}

		//SendSetting

		public bool SendSetting(ErrorReportProtocolSettingModel setData)
		{
			if (!_mtNetPack.ErrorReportIF.SetSerialProtocol(setData.Baudrate, setData.Parity, setData.DataLength, setData.StopBit, setData.Timeout))
			{
				return false;
			}
			return true;
		}
	}

	public class ErrorReportProtocolSettingModel
	{
		public SerialDataBaudRate Baudrate;
		public Parity Parity;
		public SerialDataLength DataLength;
		public StopBits StopBit;
		public int Timeout;
	}
}
