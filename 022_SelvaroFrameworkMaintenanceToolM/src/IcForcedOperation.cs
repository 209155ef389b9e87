/*
 * Sends one forced-operation level command to a unit and reports whether the unit accepted it. It
 * also returns a record of the request and response.
 */
using System.Windows.Forms;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public  class IcForcedOperation
	{
		/// <summary>
		/// The 40 to 3000 bounds are public for callers; SendSetting passes liLevel through without
		/// comparing it to them.
		/// </summary>
		public const int MAX_LI_LEVEL = 3000;
		public const int MIN_LI_LEVEL = 40;

		private MainteToolNetLibrary _mtNetPack;

		public IcForcedOperation(MainteToolNetLibrary mtNetPack)
		{
			this._mtNetPack = mtNetPack;
		}

		public bool SendSetting(int address, int liLevel, bool isFixed, out ManualCommandModel trxModel)
		{
			string requestCommand;
			string responseCommand;
			requestCommand = MnetCommandsGenerator.ControlIcLevLevel(address, liLevel, isFixed).RequestCommand;
			// The request goes out through the shared monitor manager's Polling for this address.
			// The returned string is both recorded in trxModel and checked for success.
			responseCommand = _mtNetPack.MonManager.Polling(requestCommand, address);
			trxModel = new ManualCommandModel(address, _mtNetPack.MonManager.SelfMnetAddress, requestCommand);
			trxModel.RxCommands = new string[] {responseCommand};

			return MnetCommandsAnalyzer.IcLevControlRes(responseCommand);
		}

	}
}
