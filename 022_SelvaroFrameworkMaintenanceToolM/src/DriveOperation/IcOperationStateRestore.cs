/*
 * Saves indoor-unit run states to a text file and later writes them back to the units. Status is
 * read with IsMonitorOperationState, which polls a unit and fills an IcOperationStateRestoreModel.
 * IsStoreRecords writes those models to STORE_FILENAME, keeping any stored rows from the current
 * and previous day. GetValidDateRecords reads those rows back, and IsSetOperationState sends one
 * model's values to its unit. Every exchange goes through MtNetPack.MonManager.Polling. An empty
 * reply, a reply whose HD+CM is not the expected response, or an unexpected OP[1] value makes that
 * step return false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation {
  public class IcOperationStateRestore {
    #region define
    public delegate bool ProcessCancelEventHandler(DoWorkEventArgs e);
    #endregion define

    #region event
    public event ProcessCancelEventHandler ProcessCancel;
    #endregion event

    #region property
    /// <summary>
    /// Shared library object; every unit lookup and every poll in this class goes through it, so it
    /// must be set before any method is called.
    /// </summary>
    private MainteToolNetLibrary MtNetPack { get; set; }
    #endregion property

    #region constant
    private const int IC_ADDRESS_MAX = 50;

    /// <summary>
    /// Path of the state file; GetValidDateRecords reads it and IsStoreRecords truncates and
    /// rewrites it.
    /// </summary>
    private readonly string STORE_FILENAME = tv.eww();

    /// <summary>
    /// Marker for "no room temperature". Process_Individual sends no temperature when it sees it,
    /// and SetUnitInfo gives it to OC rows.
    /// </summary>
    private const double TEMP_INVALID_VALUE = -1.0;
    #endregion constant

    #region constructor
    public IcOperationStateRestore(MainteToolNetLibrary mtNetPack) {
      MtNetPack = mtNetPack;
    }
    #endregion constructor

    #region public method

    /// <summary>
    /// Returns true only when XmlAnalyze succeeds and the value it writes to getIntAddr equals the
    /// numeric code of attr. The other two out values are ignored.
    /// </summary>
    public bool CheckUnitExistance(int addr, AttributeCodes attr) {
      int getIntAddr, parentAddr, kisyu;
      if (!MtNetPack.XmlAnalyze(addr, out getIntAddr, out parentAddr, out kisyu)) {
        return false;
      }
      if ((int)attr == getIntAddr) {
        return true;
      }
      return false;

    }
    /// <summary>
    /// Creates the unit entry first so the UnitAttributeInfo indexer has something to return, then
    /// runs a Normal-mode individual monitor and copies the result into the model.
    /// </summary>
    public void ExecIndivisualMonitor(IcOperationStateRestoreModel model) {
      MtNetPack.UnitInfoManager.CreateUnit(model.Address);
      UnitAttribute unitAttr = MtNetPack.UnitAttributeInfo[model.Address];
      unitAttr.IndividualMonitor(IndividualMonitorMode.Normal);
      model.SetUnitInfo(unitAttr);

    }
    /// <summary>
    /// Collects the addresses of IC-coded units in the connection list of the unit at ocAddr.
    /// Duplicates are dropped and first-seen order is kept; an empty list means no IC units are
    /// connected.
    /// </summary>
    public List<int> GetConnectingIcAddrList(int ocAddr) {
      List<int> addrList = new List<int>();

      foreach (Units unit in MtNetPack.UnitAttributeInfo[ocAddr].ConnectInfo.UnitList) {
        if (unit.AttributeCode == (int)AttributeCodes.IC) {
          if (!addrList.Contains(unit.Address)) {
            addrList.Add(unit.Address);
          }
        }
      }
      return addrList;
    }
    /// <summary>
    /// Builds one display model for each known unit whose code is IC_AIR_FLOW or that is a
    /// UnitAttributeAIC. Units for which GetIcOperationStateRestore returns null are left out.
    /// </summary>
    public List<IcOperationStateRestoreModel> GetStoreDispModel() {
      List<IcOperationStateRestoreModel> list = new List<IcOperationStateRestoreModel>();
      foreach (UnitAttribute unitAttr in MtNetPack.UnitAttributeInfo) {
        if (unitAttr.AttributeCode == (int)AttributeCodes.IC_AIR_FLOW || unitAttr is UnitAttributeAIC) {
          IcOperationStateRestoreModel storeUnitInfo = GetIcOperationStateRestore(unitAttr.Address);
          if (storeUnitInfo != null) {
            list.Add(storeUnitInfo);
          }
        }
      }
      return list;
    }
    /// <summary>
    /// A negative address gives null at once. A NOT_CONNECT unit also gives null; any other unit
    /// gets a fresh model filled through SetUnitInfo.
    /// </summary>
    public IcOperationStateRestoreModel GetIcOperationStateRestore(int addr) {
      if (addr < 0) {
        return null;
      }
      UnitAttribute unitAttr = null;
      // 親状態取得するためのユニット点検が必要
      if (CheckUnitExist(addr, AttributeCodes.NONE_UNIT, out unitAttr)) {
        MtNetPack.UnitInfoManager.CreateUnit(addr);
        unitAttr = MtNetPack.UnitAttributeInfo[addr];
      }
      if (unitAttr.AttributeCode != (int)AttributeCodes.NOT_CONNECT) {
        IcOperationStateRestoreModel storeUnitInfo = new IcOperationStateRestoreModel();
        storeUnitInfo.SetUnitInfo(unitAttr);
        return storeUnitInfo;
      }
      return null;
    }

    #region Check Operation State
    /// <summary>
    /// Reads the unit's current state into storeUnitInfo. The function query decides the path:
    /// group-auto-capable units take the group path, all others the individual path. The result is
    /// false as soon as a required query fails.
    /// </summary>
    public bool IsMonitorOperationState(IcOperationStateRestoreModel storeUnitInfo) {
      bool ret = true;
      int addr = storeUnitInfo.Address;

      ICFunctionMonitorModel icFunctionMon;
      ret = Process_ICFunctionMon(addr, out icFunctionMon);
      if (!ret) {
        return ret;
      }
      if (icFunctionMon.CanGroupAutoMode) {
        storeUnitInfo.SettingIndividual.Value = 1;// Group
        ret = Process_ICFunctionItemMon(addr, ref icFunctionMon);
        if (!ret) {
          return ret;
        }
        // Automatic2 must be set before Process_MonitorGroup runs, because Process_Mode uses it to
        // map the mode codes 44 and 45.
        if (icFunctionMon.HasAutoMode && icFunctionMon.HasAuto2Mode) {
          storeUnitInfo.Automatic2.Value = 1;// Auto2
        } else {
          storeUnitInfo.Automatic2.Value = 0;// 動作管理
        }
        // The &= keeps any earlier failure; true stays true only if the whole group read succeeds.
        ret &= Process_MonitorGroup(addr, ref storeUnitInfo);
      } else {
        storeUnitInfo.SettingIndividual.Value = 0;// Individual
        storeUnitInfo.Automatic2.Value = 0;// 動作管理
        ret &= Process_MonitorIndividual(addr, ref storeUnitInfo);
      }
      return ret;
    }

    /// <summary>
    /// Writes a stored model back to its unit. It first asks the unit whether it is
    /// group-auto-capable, and that answer must agree with what the model holds. If the two
    /// disagree, nothing is sent and the result is false.
    /// </summary>
    public bool IsSetOperationState(ref IcOperationStateRestoreModel storeUnitInfo) {
      int addr = storeUnitInfo.Address;

      ICFunctionMonitorModel icFunctionMon;
      if (!Process_ICFunctionMon(addr, out icFunctionMon)) {
        return false;
      }

      if (icFunctionMon.CanGroupAutoMode) {
        if (!Process_SetSetOperationGroup(addr, icFunctionMon, ref storeUnitInfo)) {
          return false;
        }
      } else {
        if (!Process_SetSetOperationIndividual(addr, ref storeUnitInfo)) {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Uses the non-short-circuit &amp; so temperature, operation and mode are all polled even when
    /// an earlier one fails; the result is true only if all three succeed.
    /// </summary>
    private bool Process_MonitorIndividual(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      bool ret = true;
      return ret & Process_Temperature(addr, ref storeUnitInfo) & Process_Operation(addr, ref storeUnitInfo) & Process_Mode(addr, ref storeUnitInfo);
    }
    /// <summary>
    /// A failed mode-temperature read returns early, so no operation or mode query is sent. Later
    /// failures are combined without stopping.
    /// </summary>
    private bool Process_MonitorGroup(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      bool ret = true;
      ret = Process_ModeTemp(addr, ref storeUnitInfo);
      if (!ret) {
        return ret;
      }
      ret &= Process_Operation(addr, ref storeUnitInfo);
      ret &= Process_Mode(addr, ref storeUnitInfo);
      return ret;
    }

    #region 個別ユニット
    /// <summary>
    /// 個別ユニットの動作状態設定
    /// 
    /// 1. 個別ユニット判定
    /// 2. 現在温湿度取得
    /// 3. 動作状態取得
    /// </summary>
    /// <param name="addr"></param>
    /// <param name="storeUnitInfo"></param>
    /// <returns></returns>
    /// <remarks>
    /// 3. の際にROOM温調と手元ONOFFリモコンの差異を考慮する。
    /// </remarks>
    private bool Process_SetSetOperationIndividual(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      // 1.
      if (storeUnitInfo.SettingIndividual.Value == 1) {
        // A model saved from a group-capable unit cannot be written to a unit that now reports
        // individual control.
        return false;
      }
      // 3. 動作状態取得
      if (!Process_SetOperationIndividual(addr, ref storeUnitInfo)) {
        return false;
      }
      return true;
    }
    /// <summary>
    /// The steps run in a fixed order: temperature, then operation and clutch, then mode. Each
    /// IsSuccess flag is set only after its step succeeds, so a caller can see how far the restore
    /// got.
    /// </summary>
    private bool Process_SetOperationIndividual(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      // 動作状態の設定
      // 1. 動作状態設定(temp, operation, chronotherm)
      // 2. モード設定(mode)
      if (!Process_Individual(addr, storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.Temp.IsSuccess = true;
      if (!Process_OperationIndividual(addr, storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.OperationState.IsSuccess = true;
      storeUnitInfo.ClutchOperate.IsSuccess = true;
      if (!Process_ModeIndividual(addr, ref storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.OperationMode.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// The CommandSet created here is not used by the rest of the method.
    /// </summary>
    private bool Process_Individual(int addr, IcOperationStateRestoreModel storeUnitInfo) {
      CommandSet cs = new CommandSet();

      double tempValue = storeUnitInfo.Temp.Value;
      // An invalid temperature counts as success with nothing sent, so OC-style rows do not stop
      // the rest of the restore.
      if (tempValue == TEMP_INVALID_VALUE) {
        return true;
      }
      StringBuilder op = new StringBuilder();
      // The temperature is sent in tenths of a degree, so 24.5 becomes 245. Rounding is done on a
      // decimal to avoid binary error in the multiply; the value is then formatted with tv.eac()
      // and followed by tv.cup().
      int iTemp = (int)Math.Round((decimal)(tempValue * 10), 0);
      op.Append(String.Format(tv.eac(), iTemp));
      op.Append(tv.cup());
      string cmd = MnetCommandsGenerator.SetTempSetting(addr, op.ToString()).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.SetTempSetRes) {
        return false;
      }
      // For set replies, OP[1] must equal tv.cud(), or the setting is treated as rejected.
      if (c.OP[1] != tv.cud()) {
        return false;
      }
      return true;
    }
    private bool Process_OperationIndividual(int addr, IcOperationStateRestoreModel storeUnitInfo) {
      // The stored display code is mapped to the wire code; for example, stored 0 becomes 1 and
      // stored 1 becomes 0. Any unknown value becomes -1.
      int iOpe = ConvertMounsOpeToComputerOpe(storeUnitInfo.OperationState.Value);
      int clutch = storeUnitInfo.ClutchOperate.Value;
      // When the clutch value equals its default, the whole command is skipped, including the
      // operation part, and the step still counts as successful.
      if (clutch == storeUnitInfo.ClutchOperate.DefaultValue) {
        return true;
      }
      StringBuilder op = new StringBuilder();
      // The payload is the operation code, then tv.cuv(), then the clutch value, with both numbers
      // formatted using tv.csp().
      op.Append(iOpe.ToString(tv.csp()));
      op.Append(tv.cuv());
      op.Append(clutch.ToString(tv.csp()));
      string cmd = MnetCommandsGenerator.SetDriveOpe(addr, op.ToString()).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.DriveOpeSetRes) {
        return false;
      }
      if (c.OP[1] != tv.cud()) {
        return false;
      }
      return true;
    }
    private bool Process_ModeIndividual(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      // The display mode is mapped to a wire code; for example, stored 2 becomes 8 and 6 becomes
      // 98. The default check compares the mapped code, not the stored one.
      int driveMode = ConvertMounsModeToComputerMode(storeUnitInfo.OperationMode.Value);
      if (driveMode == storeUnitInfo.OperationMode.DefaultValue) {
        return true;
      }
      StringBuilder op = new StringBuilder();
      op.Append(driveMode.ToString(tv.csp()));

      string cmd = MnetCommandsGenerator.SetDriveMode(addr, op.ToString()).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.DriveModeSetRes) {
        return false;
      }
      if (c.OP[1] != tv.cud()) {
        return false;
      }
      return true;
    }
    #endregion 個別ユニット

    #region グループユニット
    /// <summary>
    /// グループユニットの動作状態設定
    /// 
    /// 1. グループユニット判定
    /// 2. 現在温湿度取得
    /// 3. モード別温湿度設定
    /// 4. 動作状態取得
    /// </summary>
    /// <param name="addr"></param>
    /// <param name="storeUnitInfo"></param>
    /// <returns></returns>
    /// <remarks>
    /// 3. の際にROOM温調と手元ONOFFリモコンの差異を考慮する。
    /// </remarks>
    private bool Process_SetSetOperationGroup(int addr, ICFunctionMonitorModel icFunctionMon, ref IcOperationStateRestoreModel storeUnitInfo) {
      // 1.
      if (!Process_ICFunctionItemMon(addr, ref icFunctionMon)) {
        return false;
      }
      // A model saved from an individually controlled unit is refused by a group-capable unit.
      if (storeUnitInfo.SettingIndividual.Value != 1) {
        return false;
      }
      // The stored Automatic2 flag must match what the unit reports now. A value of 1 requires
      // both auto modes and 0 requires their absence; a mismatch returns false before any
      // temperature is sent.
      if (icFunctionMon.HasAutoMode && icFunctionMon.HasAuto2Mode) {
        if (storeUnitInfo.Automatic2.Value != 1) {
          return false;
        }
        if (!Process_SetOperationAuto2Mode(addr, ref storeUnitInfo, ref icFunctionMon)) {
          return false;
        }
      } else {
        if (storeUnitInfo.Automatic2.Value != 0) {
          return false;
        }
        if (!Process_SetOperationManagementMode(addr, ref storeUnitInfo)) {
          return false;
        }
      }
      // Automatic2 is marked successful only after the mode temperatures have been accepted.
      // Operation and mode are then written with the same steps the individual path uses.
      storeUnitInfo.Automatic2.IsSuccess = true;
      // 3. 動作状態取得
      if (!Process_OperationIndividual(addr, storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.OperationState.IsSuccess = true;
      storeUnitInfo.ClutchOperate.IsSuccess = true;
      if (!Process_ModeIndividual(addr, ref storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.OperationMode.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// Management mode sends the mode temperatures without the dead-band check. When the unit
    /// accepts them, all five Temp flags are marked successful.
    /// </summary>
    private bool Process_SetOperationManagementMode(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      if (!Process_ModeTempSetting(addr, storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.Temp1.IsSuccess = true;
      storeUnitInfo.Temp2.IsSuccess = true;
      storeUnitInfo.Temp3.IsSuccess = true;
      storeUnitInfo.Temp4.IsSuccess = true;
      storeUnitInfo.Temp5.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// The item refresh must come first, because it fills CanDeadBandControl and DeadBandValue for
    /// the check that follows.
    /// </summary>
    private bool Process_SetOperationAuto2Mode(int addr, ref IcOperationStateRestoreModel storeUnitInfo, ref ICFunctionMonitorModel icFunctionMon) {
      if (!Process_SetICFunctionItemMon(addr, ref storeUnitInfo, ref icFunctionMon)) {
        return false;
      }
      if (icFunctionMon.CanDeadBandControl) {
        // The gap between Temp1 and Temp2 must be at least the dead band. With a dead band of 2,
        // Temp1 26 and Temp2 23 pass (gap 3), but Temp2 25 fails (gap 1) and nothing is sent.
        if (icFunctionMon.DeadBandValue > storeUnitInfo.Temp1.Value - storeUnitInfo.Temp2.Value) {
          return false;
        }
      }
      if (!Process_ModeTempSetting(addr, storeUnitInfo)) {
        return false;
      }
      storeUnitInfo.Temp1.IsSuccess = true;
      storeUnitInfo.Temp2.IsSuccess = true;
      storeUnitInfo.Temp3.IsSuccess = true;
      storeUnitInfo.Temp4.IsSuccess = true;
      storeUnitInfo.Temp5.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// The payload starts with tv.cud(), followed by five encoded slots. Only Temp1 to Temp3 come
    /// from the model; the last two slots always carry InvalidModeTempValue, so the stored Temp4
    /// and Temp5 are never sent.
    /// </summary>
    private bool Process_ModeTempSetting(int addr, IcOperationStateRestoreModel storeUnitInfo) {
      CommandSet cs = new CommandSet();
      StringBuilder op = new StringBuilder();
      op.Append(tv.cud());
      MakeModeTempStr(storeUnitInfo.Temp1.Value, ref op);
      MakeModeTempStr(storeUnitInfo.Temp2.Value, ref op);
      MakeModeTempStr(storeUnitInfo.Temp3.Value, ref op);
      MakeModeTempStr(DriveOperationDisplayModel.InvalidModeTempValue, ref op);
      MakeModeTempStr(DriveOperationDisplayModel.InvalidModeTempValue, ref op);

      string cmd = MnetCommandsGenerator.SetModeTempSetting(addr, op.ToString()).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.SetModeTempSetRes) {
        return false;
      }
      if (c.OP[1] != tv.cud()) {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Each slot gets a hex digit followed by a number formatted with tv.ewt(). An invalid
    /// temperature is written as tv.cvn() instead.
    /// </summary>
    private void MakeModeTempStr(double temp, ref StringBuilder op) {
      if (temp == DriveOperationDisplayModel.InvalidModeTempValue) {
        op.Append(tv.cvn());
        return;
      }
      // For 25.0, the hundreds part is round(0.25) = 0, so the digit is 0. The remainder is
      // round(250) minus 0, which is 250. Math.Round on a double rounds halves to even.
      int tempKudo = (int)Math.Abs(Math.Round(temp / 100, 0));
      int tempTudo = (int)Math.Abs(Math.Round(temp * 10, 0)) - tempKudo * 1000;
      // Negative values add 8 to the leading digit, so -5.0 gives digit 8 and remainder 50.
      if (temp < 0) {
        tempKudo += 8;
      }
      op.Append(String.Format("{0}{1}", Convert.ToString(tempKudo, 16).ToUpper(), String.Format(tv.ewt(), tempTudo)));
    }
    #endregion グループユニット

    #endregion Check Operation State

    /// <summary>
    /// Every capability flag starts false, so an early return leaves a model that reports no group
    /// support. The method returns false only when the exchange itself fails.
    /// </summary>
    private bool Process_ICFunctionMon(int addr, out ICFunctionMonitorModel groupInfo) {
      groupInfo = new ICFunctionMonitorModel();
      groupInfo.CanModeTempSetting = false;
      groupInfo.HasAuto2Mode = false;
      groupInfo.CanGroupAutoMode = false;
      groupInfo.CanGroupSetback = false;
      // 1. ユニットのもつ通信機能取得
      string cmd = MnetCommandsGenerator.GroupFunctionMonReq(addr).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.GroupFunctionMonRes) {
        return false;
      }
      // 取得状態OK:00/NG:FFで判定。00以外はモード別温度設定はないとみなす
      if (c.OP[1] == tv.cup()) {
        groupInfo.CanModeTempSetting = false;
        return true;
      }
      if (MnetCommandsAnalyzer.GroupFunctionMonRes(s, ref groupInfo)) {
        // Mode-temperature setting follows CanGroupAutoMode, but only when the analyzer parses the
        // reply; otherwise the flag stays false.
        groupInfo.CanModeTempSetting = groupInfo.CanGroupAutoMode;
      }
      return true;
    }
    /// <summary>
    /// Unlike the group-function query, a tv.cup() reply here is a failure. The analyzer then
    /// replaces groupInfo entirely through its out parameter.
    /// </summary>
    private bool Process_ICFunctionItemMon(int addr, ref ICFunctionMonitorModel groupInfo) {
      // 1. ユニットのもつ通信機能取得
      string cmd = MnetCommandsGenerator.ICFunctionMonReq(addr).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.ICFunctionMon) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }
      MnetCommandsAnalyzer.ICFunctionMonRes(s, out groupInfo);
      return true;
    }
    /// <summary>
    /// Sends the item-monitor request with tv.ews() and merges the reply into the existing
    /// groupInfo by reference, which keeps flags read earlier.
    /// </summary>
    private bool Process_SetICFunctionItemMon(int addr, ref IcOperationStateRestoreModel storeUnitInfo, ref ICFunctionMonitorModel groupInfo) {
      // 1. ユニットのもつ通信機能取得
      string cmd = MnetCommandsGenerator.SetICFunctionItemMonitorReq(addr, tv.ews()).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.SetICFunctionItemMonitorRes) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }
      MnetCommandsAnalyzer.SetICFunctionItemMonitorRes(s, ref groupInfo);
      return true;
    }

    /// <summary>
    /// Only the indoor temperature is kept; the outdoor value from the reply is thrown away.
    /// </summary>
    private bool Process_Temperature(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      string cmd = MnetCommandsGenerator.TempObjMon(addr).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.TempObjMonRes) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }
      double tempInTemp, tempOutTemp;
      MnetCommandsAnalyzer.TempObjMonRes(s, out tempInTemp, out tempOutTemp);
      storeUnitInfo.Temp.Value = tempInTemp;
      storeUnitInfo.Temp.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// The analyzer is expected to return at least five values, which fill Temp1 to Temp5 in order.
    /// </summary>
    private bool Process_ModeTemp(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      string cmd = MnetCommandsGenerator.ModeTempObjMon(addr, 0).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.ModeTempObjMonRes) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }


      double[] temp;
      MnetCommandsAnalyzer.ModeTempObjMonRes(s, out temp);
      storeUnitInfo.Temp1.Value = temp[0];
      storeUnitInfo.Temp1.IsSuccess = true;
      storeUnitInfo.Temp2.Value = temp[1];
      storeUnitInfo.Temp2.IsSuccess = true;
      storeUnitInfo.Temp3.Value = temp[2];
      storeUnitInfo.Temp3.IsSuccess = true;
      storeUnitInfo.Temp4.Value = temp[3];
      storeUnitInfo.Temp4.IsSuccess = true;
      storeUnitInfo.Temp5.Value = temp[4];
      storeUnitInfo.Temp5.IsSuccess = true;
      return true;
    }
    /// <summary>
    /// A wire operation code outside 0, 1 and 3 maps to -1 and fails the step. When that happens
    /// the clutch value is not stored.
    /// </summary>
    private bool Process_Operation(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      string cmd = MnetCommandsGenerator.OperationMonReq(addr).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.OperationMon) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }
      int operation, opeMode, clutch;
      MnetCommandsAnalyzer.OperationMonRes(s, out operation, out opeMode, out clutch);
      // Maps back from the wire code; for example, wire 3 becomes stored 2 (Test). The mode value
      // in this reply is ignored.
      storeUnitInfo.OperationState.Value = ConvertComputerOpeToMounsOpe(operation);
      if (storeUnitInfo.OperationState.Value < 0) {
        return false;
      }
      storeUnitInfo.ClutchOperate.Value = clutch;
      storeUnitInfo.ClutchOperate.IsSuccess = true;
      return true;
    }
    private bool Process_Mode(int addr, ref IcOperationStateRestoreModel storeUnitInfo) {
      string cmd = MnetCommandsGenerator.ModeMonReq(addr).RequestCommand;
      string s = MtNetPack.MonManager.Polling(cmd, addr);
      if (String.IsNullOrEmpty(s)) {
        return false;
      }

      MnetCommand c = new MnetCommand(s.ToUpper());
      if (c.HD + c.CM != MnetRecieveCommands.ModeMonRes) {
        return false;
      }
      if (c.OP[1] == tv.cup()) {
        return false;
      }
      int driveMode;
      MnetCommandsAnalyzer.ModeMonRes(s, out driveMode);
      // The mapping depends on Automatic2, so wire mode 44 becomes 6 when Auto2 is set and 4
      // otherwise.
      storeUnitInfo.OperationMode.Value = ConvertComputerModeToMounsMode(driveMode, storeUnitInfo.Automatic2.Value);
      if (storeUnitInfo.OperationMode.Value < 0) {
        return false;
      }
      storeUnitInfo.OperationMode.IsSuccess = true;
      return true;
    }
    #endregion public method

    #region store
    /// <summary>
    /// Records from the current and previous day are read from the file before it is opened for
    /// writing. Reading after the write would find the file already truncated. Those old rows are
    /// appended after the new ones, and the merged list is written over the file.
    /// </summary>
    public bool IsStoreRecords(List<IcOperationStateRestoreModel> storeList) {
      /// 現在日時（当日・前日のみ）のレコード抽出 ⇒ 取得モデル
      List<IcOperationStateRestoreModel> validList = GetValidDateRecords(DateTime.Now);
      storeList.AddRange(validList);
      /// StreamWriterを指定して上書き保存
      try {
        // The second argument false truncates the file. Any exception during the write makes the
        // method return false.
        using (StreamWriter sw = new StreamWriter(STORE_FILENAME, false, Encoding.Default)) {
          foreach (IcOperationStateRestoreModel unitInfo in storeList) {
            // Each row holds the date, parent address, address, attribute token, model code and
            // model name, then the state fields. The fields are separated by tv.dcc().
            sw.Write(unitInfo.StoreDateTime.ToString(DriveOperationResource.Datetime_Format));
            sw.Write(tv.dcc());
            sw.Write(unitInfo.ParentAddress.ToString(tv.ewv()));
            sw.Write(tv.dcc());
            sw.Write(unitInfo.Address.ToString(tv.ewv()));
            sw.Write(tv.dcc());
            switch (unitInfo.Attribute) {
            // IC gets the tv.dfj() token and every other attribute gets tv.ely(), which
            // SetUnitInfo reads back as OC.
            case AttributeCodes.IC:
              sw.Write(tv.dfj());
              break;
            case AttributeCodes.OC:
            default:
              sw.Write(tv.ely());
              break;
            }
            sw.Write(tv.dcc());
            sw.Write(unitInfo.Kisyu);
            sw.Write(tv.dcc());
            sw.Write(unitInfo.KisyuName);
            sw.Write(tv.dcc());
            switch (unitInfo.Attribute) {
            case AttributeCodes.IC:
              // An IC row adds eleven state fields, giving seventeen in total. That is the upper
              // length bound SetUnitInfo accepts for reading the group fields.
              sw.Write(unitInfo.OperationState.Value.ToString(tv.cwn()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.OperationMode.Value.ToString(tv.cwn()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp.Value.ToString(tv.cxk()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.ClutchOperate.Value.ToString(tv.cwn()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.SettingIndividual.Value.ToString(tv.cwn()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Automatic2.Value.ToString(tv.cwn()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp1.Value.ToString(tv.cxk()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp2.Value.ToString(tv.cxk()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp3.Value.ToString(tv.cxk()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp4.Value.ToString(tv.cxk()));
              sw.Write(tv.dcc());
              sw.Write(unitInfo.Temp5.Value.ToString(tv.cxk()));
              break;
            case AttributeCodes.OC:
              // An OC row gets placeholder values in place of the state fields. An attribute that
              // is neither IC nor OC gets no state fields at all.
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cuj());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              sw.Write(tv.dcc());
              sw.Write(tv.cvp());
              break;
            default:
              break;
            }
            sw.WriteLine();
          }
        }
      } catch {
        return false;
      }
      return true;
    }
    /// <summary>
    /// 状態記憶ファイルから当日・前日のデータを抽出
    /// </summary>
    /// <param name="currendDate"></param>
    /// <returns></returns>
    public List<IcOperationStateRestoreModel> GetValidDateRecords(DateTime currendDate) {
      List<IcOperationStateRestoreModel> modelList = new List<IcOperationStateRestoreModel>();
      /// ファイルをReadして2日分のレコードを確認 ⇒ ストレージモデル
      if (!File.Exists(STORE_FILENAME)) {
        return modelList;
      }

      string records = "";
      try {
        using (StreamReader sr = new StreamReader(STORE_FILENAME, Encoding.Default)) {
          records = sr.ReadToEnd();
        }
      } catch {
        return modelList;
      }
      if (String.IsNullOrEmpty(records)) {
        return modelList;
      }
      // Both splits treat the tv values as regular-expression patterns, not plain text.
      string[] lines = Regex.Split(records, tv.ewu());
      foreach (string line in lines) {
        string[] values = Regex.Split(line, tv.dcc());
        DateTime storeRecordDateTime;
        // A row needs at least nine fields and a date in Datetime_Format. Anything else, including
        // a trailing blank line, is skipped.
        if (values.Length < 9 || !DateTime.TryParseExact(values[0], DriveOperationResource.Datetime_Format, null, DateTimeStyles.None, out storeRecordDateTime)) {
          continue;
        }
        /// 当日分、前日分以外は破棄する
        if (storeRecordDateTime.Date != currendDate.Date) {
          if (storeRecordDateTime.Date != (currendDate.Date.AddDays(-1))) {
            continue;
          }
        }
        IcOperationStateRestoreModel unitInfo = SetUnitInfo(storeRecordDateTime, values);
        modelList.Add(unitInfo);
      }
      return modelList;
    }
    /// <summary>
    /// The stored operation codes are 0 for Operation, 1 for Stop and 2 for Test. Any other code
    /// gives an empty string.
    /// </summary>
    public string GetOperationStateName(int opeState) {
      string ret = string.Empty;
      switch (opeState) {
      case 0:
        ret = DriveOperationResource.Operation;
        break;
      case 1:
        ret = DriveOperationResource.Stop;
        break;
      case 2:
        ret = DriveOperationResource.Test;
        break;
      default:
        break;
      }
      return ret;
    }
    /// <summary>
    /// Codes 4 and 6 both display as Auto, because ConvertComputerModeToMounsMode gives 4 or 6 for
    /// the auto wire codes depending on Automatic2.
    /// </summary>
    public string GetOperationModeName(int opeMode) {
      string ret = String.Empty;
      switch (opeMode) {
      case 0:
        ret = DriveOperationResource.Fan;
        break;
      case 1:
        ret = DriveOperationResource.Dry;
        break;
      case 2:
        ret = DriveOperationResource.Cool;
        break;
      case 3:
        ret = DriveOperationResource.Heat;
        break;
      case 4: // Fanに不具合があった時の予備
      case 6:
        ret = DriveOperationResource.Auto;
        break;
      case 5:
        ret = DriveOperationResource.Ventilation;
        break;
      default:
        break;
      }
      return ret;
    }
    /// <summary>
    /// The clutch codes are 0 for Stop, 1 for Low and 2 for High. Any other code gives an empty
    /// string.
    /// </summary>
    public string GetClutchOperateName(int opeState) {
      string ret = String.Empty;
      switch (opeState) {
      case 0:
        ret = DriveOperationResource.Stop;
        break;
      case 1:
        ret = DriveOperationResource.Low;
        break;
      case 2:
        ret = DriveOperationResource.High;
        break;
      default:
        break;
      }
      return ret;
    }
    #endregion store

    #region このクラスだけで使っているプライベートメソッド


    /// <summary>
    /// unitAttr is always filled with the indexer result, even when the codes differ, so callers
    /// can use it either way.
    /// </summary>
    private bool CheckUnitExist(int addr, AttributeCodes attr, out UnitAttribute unitAttr) {
      unitAttr = null;
      unitAttr = MtNetPack.UnitAttributeInfo[addr];
      if (unitAttr.AttributeCode == (int)attr) {
        return true;
      }
      return false;
    }

    #region value convert

    /// <summary>
    /// This mapping and ConvertComputerOpeToMounsOpe are inverses over 0, 1 and 2. An unknown value
    /// maps to -1.
    /// </summary>
    private int ConvertMounsOpeToComputerOpe(int opeState) {
      int iOpe = -1;
      switch (opeState) {
      case 0:
        iOpe = 1;
        break;
      case 1:
        iOpe = 0;
        break;
      case 2:
        iOpe = 3;
        break;
      default:
        break;
      }
      return iOpe;
    }
    private int ConvertComputerOpeToMounsOpe(int operation) {
      int opeState = -1;
      switch (operation) {
      case 1:
        opeState = 0;
        break;
      case 0:
        opeState = 1;
        break;
      case 3:
        opeState = 2;
        break;
      default:
        break;
      }
      return opeState;
    }
    /// <summary>
    /// This mapping is the inverse of ConvertComputerModeToMounsMode for stored codes 0 to 6. An
    /// unknown value maps to -1.
    /// </summary>
    private int ConvertMounsModeToComputerMode(int driveMode) {
      int mode = -1;
      switch (driveMode) {
      case 0:
        mode = 13;
        break;
      case 1:
        mode = 14;
        break;
      case 2:
        mode = 8;
        break;
      case 3:
        mode = 7;
        break;
      case 4:
        mode = 32;
        break;
      case 5:
        mode = 15;
        break;
      case 6:
        mode = 98;
        break;
      default:
        break;
      }
      return mode;
    }
    private int ConvertComputerModeToMounsMode(int opeMode, int auto2) {
      int operatioMode = -1;
      switch (opeMode) {
      case 13:
        operatioMode = 0;
        break;
      case 14:
        operatioMode = 1;
        break;
      case 8:
        operatioMode = 2;
        break;
      case 7:
        operatioMode = 3;
        break;
      case 32: // Fanに不具合があった時の予備
        operatioMode = 4;
        break;
      // Wire codes 44 and 45 have no entry in the forward mapping, so reading one and writing it
      // back sends 98 when Auto2 is set and 32 otherwise.
      case 44:
      case 45:
        if (auto2 == 1) {
          operatioMode = 6;
        } else {
          operatioMode = 4;
        }
        break;
      case 15:
        operatioMode = 5;
        break;
      case 98:
        operatioMode = 6;
        break;
      default:
        break;
      }
      return operatioMode;

    }
    #endregion value convert


    /// <summary>
    /// Builds a model from one split row. It returns null when the attribute token is neither IC
    /// nor OC. Fields are read by position, in the order IsStoreRecords writes them.
    /// </summary>
    private IcOperationStateRestoreModel SetUnitInfo(DateTime storedDateTime, string[] values) {
      IcOperationStateRestoreModel storeUnitInfo = new IcOperationStateRestoreModel();
      storeUnitInfo.StoreDateTime = storedDateTime;
      storeUnitInfo.ParentAddress = int.Parse(values[1]);
      storeUnitInfo.Address = int.Parse(values[2]);
      string attribute = values[3];
      if (attribute == tv.dfj()) {
        storeUnitInfo.Attribute = AttributeCodes.IC;
      } else if (attribute == tv.ely()) {
        storeUnitInfo.Attribute = AttributeCodes.OC;
      } else {
        return null;
      }
      storeUnitInfo.Kisyu = values[4];
      storeUnitInfo.KisyuName = values[5];
      // The display model name is derived from the stored model name, not read from the file.
      storeUnitInfo.DispKisyuName = MtNetPack.ProductBrandModels.ConvertUnitTypeName(storeUnitInfo.KisyuName);
      if (storeUnitInfo.Attribute == AttributeCodes.OC) {
        storeUnitInfo.OperationState.Value = -1;
        storeUnitInfo.OperationMode.Value = -1;
        storeUnitInfo.Temp.Value = TEMP_INVALID_VALUE;
        storeUnitInfo.ClutchOperate.Value = -1;
      } else {
        storeUnitInfo.OperationState.Value = int.Parse(values[6]);
        storeUnitInfo.OperationMode.Value = int.Parse(values[7]);
        storeUnitInfo.Temp.Value = double.Parse(values[8]);
        // A nine-field row carries no clutch field, so ClutchOperate keeps its default.
        if (values.Length >= 10) {
          // 過去互換性のため
          storeUnitInfo.ClutchOperate.Value = int.Parse(values[9]);
        }
        // The group fields are read only for rows with eleven to seventeen fields. A row outside
        // that range keeps the defaults for SettingIndividual, Automatic2 and Temp1 to Temp5.
        if (10 < values.Length && values.Length <= 17) {
          storeUnitInfo.SettingIndividual.Value = int.Parse(values[10]);
          storeUnitInfo.Automatic2.Value = int.Parse(values[11]);
          storeUnitInfo.Temp1.Value = double.Parse(values[12]);
          storeUnitInfo.Temp2.Value = double.Parse(values[13]);
          storeUnitInfo.Temp3.Value = double.Parse(values[14]);
          storeUnitInfo.Temp4.Value = double.Parse(values[15]);
          storeUnitInfo.Temp5.Value = double.Parse(values[16]);
        }
      }
      return storeUnitInfo;
    }
    #endregion このクラスだけで使っているプライベートメソッド

  }
}
