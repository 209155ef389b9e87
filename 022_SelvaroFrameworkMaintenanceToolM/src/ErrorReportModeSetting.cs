/*
 * Reads and writes the error-report settings of an MNC and of the units attached to it, through
 * the MainteToolNetLibrary given at construction. Most calls go to its ErrorReportIF, while
 * unit-level commands are polled through its MonManager. Monitor methods read settings back into
 * out values or models, and Send and Set methods write them, stopping at the first failed call.
 * Connecting or disconnecting a unit is built from protocol strings in the private
 * SetMncInfoToUnit overloads. SendResetSetting saves and disables the report time before clearing,
 * and restores it if any clearing step fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class ErrorReportModeSetting
	{
    private const int IU_ADDRESS_MIN = 1;
    private const int IU_ADDRESS_MAX = 50;
    /// <summary>
    /// Size of the unit flag array sent by SendContentsSetting; slot i stands for address i + 1, so
    /// it covers addresses 1 to 100.
    /// </summary>
    private const int IUOU_ADDRESS_MAX = 100;

		private MainteToolNetLibrary _mtNetPack;

		/// <summary>
		/// ƒRƒ“ƒXƒgƒ‰ƒNƒ^Bˆø”1 MainteToolNetLibrary.OpenConnect()‚ÅÝ’è‚³‚ê‚½ƒCƒ“ƒXƒ^ƒ“ƒXƒIƒuƒWƒFƒNƒg‚ðŽw’è
		/// </summary>
		public ErrorReportModeSetting(MainteToolNetLibrary mtNetPack)
		{
			_mtNetPack = mtNetPack;
		}

		//UnitConnInfoMonitor

		public bool UnitConnInfoMonitor(int addr, out AttributeCodes outAttr, out int outKisyu, out ConnectInfo outConnInfo)
		{
			// These defaults are returned when nothing can be learned: the no-unit attribute, type
			// code 999 and an empty ConnectInfo.
			outAttr = AttributeCodes.NONE_UNIT;
			outKisyu = 999;
			outConnInfo = new ConnectInfo();

			// ƒŠƒXƒgî•ñ‚ðŽæ“¾‚Å‚«‚Ä‚È‚¢(–¢Žg—p‚©‚à)Žž
			if (_mtNetPack.UnitAttributeInfo[addr] is UnitAttributeNONE)
			{
				int outAttrInt;
				int outKisyuInt;
				int outAddrInt;

				// When the cached entry is UnitAttributeNONE, the xj call is tried; if it returns
				// false, the method still returns true with the defaults above.
				if (!_mtNetPack.xj(addr, out outAttrInt, out outKisyuInt, out outAddrInt))
				{
					return true;
				}
				CommandSet comSet = new Selvaro.Framework.CommunicationEngine.Mnet.CommandSet();
				// Otherwise the connect info is polled live, and an empty response set yields
				// false, which is the only failing path.
				comSet.Add(MnetCommandsGenerator.ConnectInfoMonReq(addr, MnetCommandsGenerator.RcvMax._18));
				CommandSet resSet = _mtNetPack.MonManager.MultiPolling(comSet);
				ConnectInfo connInfo = new ConnectInfo();
				if (resSet.Count > 0)
				{
					MnetCommandsAnalyzer.ConnectInfoMonRes(resSet[0], out connInfo);
				}
				else
				{
					return false;
				}

				// Žæ“¾‚µ‚½î•ñ‚ðÝ’è
				outAttr = (AttributeCodes)outAttrInt;
				outKisyu = outKisyuInt;
				outConnInfo = connInfo;
			}
			else
			{
				// A cached entry is used as it stands, without any polling.
				outAttr = (AttributeCodes)_mtNetPack.UnitAttributeInfo[addr].AttributeCode;
				outKisyu = _mtNetPack.UnitAttributeInfo[addr].KisyuCode;
				outConnInfo = _mtNetPack.UnitAttributeInfo[addr].ConnectInfo;
			}
			return true;
		}

		//VersionMonitor

		public bool VersionMonitor(out string version)
		{
			return _mtNetPack.ErrorReportIF.MonVersion(out version);
		}

		//ModeMonitor

		public bool ModeMonitor(out eSettingMode mode)
		{
			MNModeType modeType = default(MNModeType);
			MNModel model = default(MNModel);
			bool ret = _mtNetPack.ErrorReportIF.MonMode(out modeType, out model);
			// Only Maintenance and ErrorReport map to a mode. Any other value reports
			// MaintenanceMode and returns false even if the read succeeded; otherwise the read's
			// own result is returned.
			switch (modeType)
			{
				case MNModeType.Maintenance:
					mode = eSettingMode.MaintenanceMode;
					break;
				case MNModeType.ErrorReport:
					mode = eSettingMode.ErrorReportMode;
					break;
				default:
					mode = eSettingMode.MaintenanceMode;
					return false;
			}
			return ret;
		}

		public bool MncAddrMonitor(out int mncAddr)
		{
			return _mtNetPack.ErrorReportIF.MonMnetAddress(out mncAddr);
		}

		public ErrorReportModeSettingModel SendSettingMonitor()
		{
			// The Mon calls write straight into the model's public fields through out, and the
			// first failing read returns null, so a caller gets either a full model or null.
			ErrorReportModeSettingModel setData = new ErrorReportModeSettingModel();

			//MNCƒAƒhƒŒƒXŽæ“¾
			if (!_mtNetPack.ErrorReportIF.MonMnetAddress(out setData.MNCAddress))
			{
				return null;
			}

			if (!_mtNetPack.ErrorReportIF.MonText(out setData.SiteName))
			{
				return null;
			}


			// Tone and target are read into locals of their enum types and copied into the model
			// once the call succeeds.
			MNConverterModemTone outTone = default(MNConverterModemTone);
			if (!_mtNetPack.ErrorReportIF.MonTelNo(out outTone
				, out setData.EnableInactivityTimeout, out setData.SRegisterNo, out setData.TimeoutTime
				, out setData.PhoneNo))
			{
				return null;
			}
			setData.Tone = outTone;

			ErrorReportTarget outTarget = default(ErrorReportTarget);


			if (!_mtNetPack.ErrorReportIF.MonErrorCode(out outTarget, out setData.ReportTargetCode))
			{
				return null;
			}
			setData.Target = outTarget;

			if (!_mtNetPack.ErrorReportIF.MonMaskCode(out setData.ReportMaskCode))
			{
				return null;
			}

			return setData;
		}

		public bool SendContentsSetting(ErrorReportModeSettingModel setData, List<int> currentSelectedUnitList, int oldMncAddr)
		{
			// MNCAddressÝ’è
				if (!_mtNetPack.ErrorReportIF.SetMnetAddress(setData.MNCAddress))
				{
					return false;
				}

				// Writes go in the same order that SendSettingMonitor reads them and stop at the
				// first failure, leaving the earlier writes applied.
				if (!_mtNetPack.ErrorReportIF.SetText(setData.SiteName))
				{
					return false;
				}

				MNConverterModemTone tone = (MNConverterModemTone)setData.Tone;
				if (!_mtNetPack.ErrorReportIF.SetTelNo(tone
					, setData.EnableInactivityTimeout, setData.SRegisterNo, setData.TimeoutTime
					, setData.PhoneNo))
				{
					return false;
				}

				ErrorReportTarget reportTarget = (ErrorReportTarget)setData.Target;

				if (!_mtNetPack.ErrorReportIF.SetErrorCode(reportTarget, setData.ReportTargetCode))
				{
					return false;
				}

				if (!_mtNetPack.ErrorReportIF.SetMaskCode(setData.ReportMaskCode))
				{
					return false;
				}

				// An empty selection skips SetUnit, so the unit flags already on the MNC stay as
				// they are.
				if (currentSelectedUnitList.Count > 0)
				{
					// Example: a selection of {3, 7} sets slots 2 and 6 true and the other 98
					// false; addresses above 100 in the list have no slot.
					bool[] tmpSetUnitAddr = new bool[IUOU_ADDRESS_MAX];
					for (int i = 0; i < tmpSetUnitAddr.Length; i++)
					{
						tmpSetUnitAddr[i] = currentSelectedUnitList.Contains(i + 1);
					}
					if (!_mtNetPack.ErrorReportIF.SetUnit(tmpSetUnitAddr))
					{
						return false;
					}
				}
            return true;
		}

		//SetConnectionInfo

		public bool SetConnectionInfo(int unitAddr, AttributeCodes unitAttr, int oldMncAddr, int newMncAddr, List<int> lastUnitList, List<int> currentUnitList)
		{
			// A unit that was previously connected is first disconnected from the old MNC when the
			// MNC address changed or the unit was deselected. For example, old 1, new 2 and the
			// unit in both lists gives a disconnect from 1, then a connect to 2.
			if (lastUnitList.Contains(unitAddr))
			{
				if (oldMncAddr != newMncAddr || !currentUnitList.Contains(unitAddr))
				{
					if (!SetMncInfoToUnit(unitAddr, unitAttr, oldMncAddr))
					{
						return false;
					}
				}
			}
			// The four-argument SetMncInfoToUnit returns true on an error reply, so a true result
			// here means the connect failed.
			if (currentUnitList.Contains(unitAddr) && SetMncInfoToUnit(unitAddr, unitAttr, newMncAddr, true))
			{
				return false;

			}
			return true;


		}

		//SetMncErrorReportMode
		public bool SetMncErrorReportMode()
		{
			return _mtNetPack.ErrorReportIF.SetMode(MNModeType.ErrorReport);
		}

		public bool SendResetSetting()
		{
			int tmpReportTime;
			// The current report time is saved before reporting is disabled, so that it can be
			// restored below.
			if (!DisableMncErrorReport(out tmpReportTime))
			{
				return false;
			}

			// The three clearing steps short-circuit, so a failure skips the later ones, and any
			// failure restores the saved report time.
			if (
					!_mtNetPack.ErrorReportIF.SetMode(MNModeType.Maintenance)

					|| !_mtNetPack.ErrorReportIF.SetText("")

					|| !_mtNetPack.ErrorReportIF.ClearUnit()

				)
			{
          EnableMncErrorReport(tmpReportTime);
					return false;
			}

			// The reset is requested only after all clearing steps succeed.
			if (!RequestMncReset())
			{
				return false;
			}


			return true;
		}
		public bool RequestMncReset()
		{
			return _mtNetPack.ErrorReportIF.ReqMncReset();
		}

		//ClearConnectionInfo

		public bool ClearConnectionInfo(int unitAddr, AttributeCodes unitAttr, int oldMncAddr)
		{
			// With an unknown attribute, the attribute is taken from the xj call's out value
			// whatever that call returns. If it is still NONE_UNIT, nothing is sent and the result
			// is true.
			if (unitAttr == AttributeCodes.NONE_UNIT)
			{
				int _unitAttr;
				int _kisyu;
				int _addr;
				_mtNetPack.xj(unitAddr, out _unitAttr, out _kisyu, out _addr);
				unitAttr = (AttributeCodes)_unitAttr;
			}

			if (unitAttr != AttributeCodes.NONE_UNIT)
			{
				if (!SetMncInfoToUnit(unitAddr, unitAttr, oldMncAddr))
				{
					return false;
				}
			}
			return true;
		}

		//SendConnectionMonitor

		public List<int> SendConnectionMonitor()
		{
			List<int> currentList = new List<int>();

			bool[] isSettingAtError;
			// A failed read returns an empty list, which looks the same as no units being set.
			if (!_mtNetPack.ErrorReportIF.MonUnit(out isSettingAtError))
			{
				return currentList;
			}
			for (int unitAddrIndex = 0; unitAddrIndex < isSettingAtError.Length; unitAddrIndex++)
			{
				// Slot index 0 is address 1, mirroring the array built in SendContentsSetting.
				int unitAddr = unitAddrIndex + 1;
				if (isSettingAtError[unitAddrIndex])
				{
					currentList.Add(unitAddr);
				}
			}

			return currentList;
		}

		public bool SendTestReportRequest()
		{
			return _mtNetPack.ErrorReportIF.ReqErrorReport();
		}

		public ErrorReportResult SendTestReportMonitor()
		{
			ErrorReportResult result = default(ErrorReportResult);

			int callingTime = 0;
			int redialInterval = 0;
			bool enableRetry = false;
			int redialCount = 0;
			int responseTimeoutTime = 0;
			ServerOrTool serverOrTool = default(ServerOrTool);
			int dataResendCount = 0;
			if (!_mtNetPack.ErrorReportIF.MonModem(out callingTime, out redialInterval, out enableRetry, out redialCount, out responseTimeoutTime, out serverOrTool, out dataResendCount))
			{
				return ErrorReportResult.None;
			}

			// The wait passed to MonErrorReport is the modem calling time plus the response
			// timeout, for example 60 + 30 = 90. If either read fails, the result is
			// ErrorReportResult.None.
			int mTimeOut = callingTime + responseTimeoutTime;

			if (!_mtNetPack.ErrorReportIF.MonErrorReport(out result, mTimeOut))
			{
				return ErrorReportResult.None;
			}
			return result;
		}

		public bool EnableMncErrorReport(int reportTime)
		{
			return _mtNetPack.ErrorReportIF.SetReportTime(reportTime);
		}

		public bool DisableMncErrorReport(out int reportTime)
		{
			reportTime = 0;
			int currentReportTime;
			// If the current report time can't be read, reporting is left enabled and false is
			// returned. Otherwise reportTime holds the value to hand back to EnableMncErrorReport.
			if (GetErrorReportTime(out currentReportTime))
			{
				reportTime = currentReportTime;
			}
			else
			{
				return false;
			}
			return _mtNetPack.ErrorReportIF.DisableErrorReport();
		}

		public bool GetErrorReportTime(out int reportTime)
		{
			// reportTime stays 0 when the read fails.
			reportTime = 0;
			int tmpReportTime;
			if (_mtNetPack.ErrorReportIF.MonReportTime(out tmpReportTime))
			{
				reportTime = tmpReportTime;
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Disconnects a unit from the given MNC and returns true on success. For IC units, the
		/// operation settings are read first and written back after the disconnect.
		/// </summary>
		private bool SetMncInfoToUnit(int unitAddr, AttributeCodes unitAttr, int mncAddr)
		{
			int operationMode = 0;
			int iuAddr = 0;
			int subLine = 0;
			if (unitAttr == AttributeCodes.IC)
			{
				CommandSet ccommandSet = new CommandSet();
				ccommandSet.Add(MnetCommandsGenerator.OperationMonReq(unitAddr));
				CommandSet cresultSet = _mtNetPack.MonManager.MultiPolling(ccommandSet);
				// An IC unit that gives no reply to the operation monitor request fails before
				// anything is sent.
				if (cresultSet.Count > 0 && cresultSet[0].ResponseCommands.Count > 0)
				{
					MnetCommandsAnalyzer.OperationMonRes(cresultSet[0].ResponseCommands[0], out operationMode, out iuAddr, out subLine);
				}
				else
				{
					return false;
				}
			}
			// The four-argument overload returns true on an error reply, hence the inverted test.
			if (SetMncInfoToUnit(unitAddr, unitAttr, mncAddr, false))
			{
				return false;
			}
			if (unitAttr == AttributeCodes.IC && !SetMncInfoToUnit(unitAddr, operationMode, subLine))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the drive operation settings as one string: the operation mode (or FREEEX_S when
		/// the mode is 2), the unit address and the sub line, each formatted with MtnetData.NUM.
		/// Success needs a reply that begins with COM_S.
		/// </summary>
		private bool SetMncInfoToUnit(int unitAddr, int operationMode, int subLine)
		{
			StringBuilder tmpOpeSettings = new StringBuilder();
			if (operationMode == 2)
			{
				tmpOpeSettings.Append(MtnetData.FREEEX_S);
			}
			else
			{
				tmpOpeSettings.Append(operationMode.ToString(MtnetData.NUM));
			}
			tmpOpeSettings.Append(unitAddr.ToString(MtnetData.NUM));
			tmpOpeSettings.Append(subLine.ToString(MtnetData.NUM));

			Selvaro.Framework.CommunicationEngine.Mnet.CommandSet commandSet = new CommandSet();
			commandSet.Add(MnetCommandsGenerator.SetDriveOpe(unitAddr, tmpOpeSettings.ToString()));
			Selvaro.Framework.CommunicationEngine.Mnet.CommandSet resultSet = _mtNetPack.MonManager.MultiPolling(commandSet);
			if (resultSet.Commands.Count > 0 && resultSet.Commands[0].ResponseCommands.Count > 0
				&& resultSet.Commands[0].ResponseCommands[0].StartsWith(MtnetData.COM_S))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds a connect (I_S) or disconnect (CNA_S) command from DKI_S, the first two
		/// characters of the formatted attribute, unit address and MNC address, and HO_S, then
		/// polls it to the unit. Returns true when the reply signals an error: a reply starting
		/// with AA_S in both cases, or one starting with AB_S on a disconnect.
		/// </summary>
		private bool SetMncInfoToUnit(int unitAddr, AttributeCodes unitAttr, int mncAddr, bool isConnect)
		{
			bool errFlg = false;

			StringBuilder outOptionCode = new StringBuilder();

			outOptionCode.Append(MtnetData.DKI_S);
			if (isConnect == true)
			{
				outOptionCode.Append(MtnetData.I_S);
			}
			else
			{
				outOptionCode.Append(MtnetData.CNA_S);
			}
			// Substring(0, 2) needs each formatted number to be at least two characters long.
			outOptionCode.Append(((int)unitAttr).ToString(MtnetData.NUM).Substring(0, 2));
			outOptionCode.Append(unitAddr.ToString(MtnetData.NUM).Substring(0, 2));
			outOptionCode.Append(MtnetData.HO_S);

			outOptionCode.Append(mncAddr.ToString(MtnetData.NUM).Substring(0, 2));
			string resData = _mtNetPack.MonManager.Polling(outOptionCode.ToString(), unitAddr, "");
			if (resData.StartsWith(MtnetData.AA_S))
			{
				errFlg = true;
			}
			else if (!isConnect && resData.StartsWith(MtnetData.AB_S))
			{
				errFlg = true;
			}
			else
			{
				errFlg = false;
			}

			return errFlg;
		}
	}
}
