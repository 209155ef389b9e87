/*
 * Runs a five-step timed diagnosis on the units connected to one address. LevDiagInit splits the
 * qualifying connected units into two groups by capacity and builds the first display model.
 * ProcFirstCycle then sends the opening commands, and LevDiagProc is called once per monitor cycle
 * with fresh monitor data. Each call re-checks the run state of units not yet aborted, refreshes
 * the display tables from a copy of the last saved model, and at the step boundaries sends
 * commands to one group and records that group's three-part open or close condition results. The
 * two per-group dictionaries carry this state between calls, and the last step writes each unit's
 * final result and returns false.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// Holds the state of one diagnosis run. LevDiagInit must run before IsSendingCycle, LevDiagProc,
  /// LevDiagStateCheck or GetLeftTimeMessage, because they read _diagCondition and _startMonCycle,
  /// which are set there.
  /// </summary>
  public class LevDiagnosis
  {
    private MainteToolNetLibrary _mtNetPack;
    /// <summary>
    /// Address whose ConnectInfo supplies the diagnosed units; its
    /// MON_ITEM_NAME_OC_DISPLAY_MONITOR1 value is the reference for condition 1 of both checks and
    /// the TeOc header.
    /// </summary>
    private int _ocAddr;
    /// <summary>
    /// Monitor cycle at initialization; every step boundary is an offset from it.
    /// </summary>
    private int _startMonCycle;
    /// <summary>
    /// Time per monitor cycle, in the same unit as secElapsed in GetLeftTimeMessage; it is used
    /// only to turn remaining cycles into the remaining-time message.
    /// </summary>
    private int _oneCycleTime;
    /// <summary>
    /// Baseline for each LevDiagProc call, which starts from a copy of it, so column text written
    /// at earlier steps carries forward.
    /// </summary>
    private LevDiagDispModel _lastDispModel;
    private LevDiagnosisConditionModel _diagCondition;

    /// <summary>
    /// Per-unit state for each group, keyed by unit address and rebuilt by each LevDiagInit call.
    /// </summary>
    private Dictionary<int, LevDiagInfo> _grpADiagInfo = new Dictionary<int, LevDiagInfo>();
    private Dictionary<int, LevDiagInfo> _grpBDiagInfo = new Dictionary<int, LevDiagInfo>();

    public LevDiagnosis(MainteToolNetLibrary mtNetPack)
    {
      _mtNetPack = mtNetPack;
    }

    /// <summary>
    /// True only at the five step boundaries. Example: start 10, SamplingCycle1 3, SamplingCycle2 5
    /// gives cycles 10, 13, 18, 21 and 26.
    /// </summary>
    public bool IsSendingCycle(int currentMonCycle)
    {
      if (currentMonCycle == _startMonCycle)
      {
        return true;
      }
      if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1)
      {
        return true;
      }
      if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
      {
        return true;
      }
      // The fourth and fifth boundaries repeat the two sampling cycles in the same order, so the
      // second half mirrors the first with the group roles swapped.
      if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1)
      {
        return true;
      }
      if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
      {
        return true;
      }

      return false;
    }

    public void LevDiagInit(int monCycle, int oneCycleTime, int ocAddr, LevDiagnosisConditionModel cond, out LevDiagDispModel dispModel)
    {
      _ocAddr = ocAddr;
      _startMonCycle = monCycle;
      _oneCycleTime = oneCycleTime;
      _diagCondition = cond;

      // ocAddr is used as a direct index into UnitAttributeInfo, so it must be in range; the
      // connected addresses below are range-checked before use.
      var oc = _mtNetPack.UnitAttributeInfo[ocAddr];

      List<UnitAttribute> ics = new List<UnitAttribute>();
      // Only connected units with AttributeCode 128, an address inside UnitAttributeInfo, and an
      // attribute that implements IOperationStatus are diagnosed.
      foreach (Units unit in oc.ConnectInfo)
      {
        if (unit.AttributeCode == 128 && unit.Address >= 0 && unit.Address < _mtNetPack.UnitAttributeInfo.Length)
        {
          UnitAttribute pack = _mtNetPack.UnitAttributeInfo[unit.Address];
          if (pack is IOperationStatus)
          {
            ics.Add(pack);
          }
        }
      }

      _grpADiagInfo.Clear();
      _grpBDiagInfo.Clear();

      // Sorts by capacity from largest to smallest, breaking ties by ascending address, so the
      // greedy split below gives the same groups for the same input.
      ics.Sort((a, b) =>
      {
        IOperationStatus aStatus = (IOperationStatus)a;
        IOperationStatus bStatus = (IOperationStatus)b;
        int capDiff = bStatus.Capacity - aStatus.Capacity;
        int retVal = 0;
        if (capDiff == 0)
        {
          retVal = a.Address - b.Address;
        }
        else
        {
          retVal = capDiff;
        }
        return retVal;
      });

      int capSum = 0;
      foreach (IOperationStatus c in ics)
      {
        capSum += c.Capacity;
      }
      // The split target is half of the total capacity, kept as a double so an odd total is not
      // rounded down.
      double capSumHalf = (double)capSum / 2.0;
      List<int> grpAAddrs = new List<int>();
      List<int> grpBAddrs = new List<int>();
      int tmpCap = 0;
      for (int i = 0; i < ics.Count; i++)
      {
        UnitAttribute ic = ics[i];
        IOperationStatus status = (IOperationStatus)ic;
        // The largest unit always goes to group A. Each later unit joins A only if A's running
        // total stays within half. Example with capacities 50, 40, 30, 20 (half 70): 50 goes to A,
        // 40 (90) and 30 (80) go to B, and 20 (70) goes to A. A single unit leaves group B empty.
        if (i == 0 || tmpCap + status.Capacity <= capSumHalf)
        {
          grpAAddrs.Add(ic.Address);
          tmpCap += status.Capacity;
        }
        else
        {
          grpBAddrs.Add(ic.Address);
        }
      }
      // Addresses are sorted again so the dictionaries and table rows are created in address
      // order, not capacity order.
      grpAAddrs.Sort();
      grpBAddrs.Sort();

      foreach (int addr in grpAAddrs)
      {
        _grpADiagInfo[addr] = new LevDiagInfo();
      }
      foreach (int addr in grpBAddrs)
      {
        _grpBDiagInfo[addr] = new LevDiagInfo();
      }

      // Group A starts with its close columns marked as not yet available and its open columns
      // blank, and group B the reverse, because A runs the close check first and B runs the open
      // checks first.
      LevDiagDispModel model = new LevDiagDispModel();
      LevDiagDispModel.TblHeadModel grpAHead = model.GrpAHead;
      LevDiagDispModel.TblHeadModel grpBHead = model.GrpBHead;

      grpAHead.Caption = TextInfo.LD_DO_GROUP_A01;
      grpAHead.TeOc = TextInfo.LD_HYPHENS;
      grpAHead.Th2Min = TextInfo.LD_HYPHENS;
      foreach (int addr in _grpADiagInfo.Keys)
      {
        LevDiagDispModel.TblRowDataModel rowData = new LevDiagDispModel.TblRowDataModel();
        rowData.IcAddr = addr.ToString(TextInfo.CM_IC_NOW3);
        rowData.Th2 = TextInfo.LD_HYPHENS_ROW;
        rowData.Sh = TextInfo.LD_HYPHENS_ROW;
        rowData.Mode = TextInfo.LD_BLANK;
        rowData.OnOff = TextInfo.LD_BLANK;
        rowData.LevDiagResult = TextInfo.LD_RESULT_NA;
        rowData.CondClose[0] = TextInfo.LD_RESULT_NA;
        rowData.CondClose[1] = TextInfo.LD_RESULT_NA;
        rowData.CondClose[2] = TextInfo.LD_RESULT_NA;
        rowData.CondOpen[0] = TextInfo.LD_BLANK;
        rowData.CondOpen[1] = TextInfo.LD_BLANK;
        rowData.CondOpen[2] = TextInfo.LD_BLANK;
        model.GrpATblRowData[addr] = rowData;
      }

      grpBHead.Caption = TextInfo.LD_DO_GROUP_B01;
      grpBHead.TeOc = TextInfo.LD_HYPHENS;
      grpBHead.Th2Min = TextInfo.LD_HYPHENS;
      foreach (int addr in _grpBDiagInfo.Keys)
      {
        LevDiagDispModel.TblRowDataModel rowData = new LevDiagDispModel.TblRowDataModel();
        rowData.IcAddr = addr.ToString(TextInfo.CM_IC_NOW3);
        rowData.Th2 = TextInfo.LD_HYPHENS_ROW;
        rowData.Sh = TextInfo.LD_HYPHENS_ROW;
        rowData.Mode = TextInfo.LD_BLANK;
        rowData.OnOff = TextInfo.LD_BLANK;
        rowData.LevDiagResult = TextInfo.LD_RESULT_NA;
        rowData.CondClose[0] = TextInfo.LD_BLANK;
        rowData.CondClose[1] = TextInfo.LD_BLANK;
        rowData.CondClose[2] = TextInfo.LD_BLANK;
        rowData.CondOpen[0] = TextInfo.LD_RESULT_NA;
        rowData.CondOpen[1] = TextInfo.LD_RESULT_NA;
        rowData.CondOpen[2] = TextInfo.LD_RESULT_NA;
        model.GrpBTblRowData[addr] = rowData;
      }
      // Stored as the baseline that LevDiagProc copies on its first call.
      _lastDispModel = model;
      dispModel = model;
    }

    private string GetMonData(string monItemName, int addr, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      // Returns the trimmed value of the first entry whose trimmed ItemName equals the trimmed
      // item name. It returns "" when that entry has no value, and null when the address or the
      // item is absent. Callers either treat null and "" alike through IsNullOrEmpty or pass the
      // result to Conversion.Val.
      if (monDataDict.ContainsKey(addr))
      {
        MonitorDispTbl[] monDispTbl = monDataDict[addr];
        foreach (MonitorDispTbl dispTbl in monDispTbl)
        {
          if (dispTbl != null && dispTbl.ItemName != null && dispTbl.ItemName.Trim().Equals(monItemName.Trim()))
          {
            if (dispTbl.ItemValue == null)
            {
              return "";
            }
            else
            {
              return dispTbl.ItemValue.Trim();
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// 中断していない室内ユニットへ制御指令を順に送信する
    /// </summary>
    /// <param name="diagInfoList">送信対象のグループ内の室内ユニットリスト</param>
    /// <param name="sendFunc">室内ユニットのアドレスを受け取り制御指令を送信する処理</param>
    private void BypassOn(Dictionary<int, LevDiagInfo> diagInfoList, System.Action<int> sendFunc)
    {
      // The sends run on a worker thread, one unit at a time and in dictionary order, and aborted
      // units are skipped. sendFunc therefore runs on the worker thread, not the caller's thread.
      Thread sendThread = new Thread(delegate ()
      {
        foreach (var pair in diagInfoList)
        {
          // エラー発生しているICは吸出し対象外とする

          if (pair.Value.IsAbort)
          {
            continue;
          }

          sendFunc.Invoke(pair.Key);
        }
      });
      // As a background thread it does not keep the process alive. The loop below waits in 100 ms
      // slices and pumps UI messages between them, so BypassOn returns only after every send has
      // finished.
      sendThread.IsBackground = true;
      sendThread.Start();

      // コマンド送信中はUIのイベントを処理させる

      while (!sendThread.Join(100))
      {
        Application.DoEvents();
      }
    }

    private void ForceWork(Dictionary<int, LevDiagInfo> diagInfoList)
    {
      // delay counts the units actually sent, because aborted units are skipped before sendFunc
      // runs. Each sent unit gets the next value, and the first two characters of that value
      // formatted with CM_FIVE_DIGITS are appended to CMD_OPERATION.
      int delay = 0;
      BypassOn(diagInfoList, delegate (int tmpAddr)
      {
        CommandSet commands = new CommandSet();
        commands.Add(MnetCommandsGenerator.SetDriveMode(tmpAddr, CmdCtrlInfo.FORCE_WORK_DRIVE_MODE));
        commands.Add(MnetCommandsGenerator.SetDriveOpe(tmpAddr, CmdCtrlInfo.CMD_OPERATION + delay.ToString(TextInfo.CM_FIVE_DIGITS).Substring(0, 2)));
        commands.Add(MnetCommandsGenerator.SetFan(tmpAddr, CmdCtrlInfo.CMD_SET_AUTO));
        // The drive mode, operation and fan commands for one unit go out together in a single
        // MultiPolling call.
        _mtNetPack.MonManager.MultiPolling(commands);
        delay++;
      });
    }

    /// <summary>
    /// Same sequence as ForceWork, but with FORCE_STOP_DRIVE_MODE as the drive mode.
    /// </summary>
    private void ForceStop(Dictionary<int, LevDiagInfo> diagInfoList)
    {
      int delay = 0;
      BypassOn(diagInfoList, delegate (int tmpAddr)
      {
        CommandSet commands = new CommandSet();
        commands.Add(MnetCommandsGenerator.SetDriveMode(tmpAddr, CmdCtrlInfo.FORCE_STOP_DRIVE_MODE));
        commands.Add(MnetCommandsGenerator.SetDriveOpe(tmpAddr, CmdCtrlInfo.CMD_OPERATION + delay.ToString(TextInfo.CM_FIVE_DIGITS).Substring(0, 2)));
        commands.Add(MnetCommandsGenerator.SetFan(tmpAddr, CmdCtrlInfo.CMD_SET_AUTO));
        _mtNetPack.MonManager.MultiPolling(commands);
        delay++;
      });
    }

    /// <summary>
    /// Sends only the cool operation command, with the same per-unit delay suffix, and leaves the
    /// drive mode and fan as they are.
    /// </summary>
    private void ForceCoolOperation(Dictionary<int, LevDiagInfo> diagInfoList)
    {
      int delay = 0;
      BypassOn(diagInfoList, delegate (int addr)
      {
        CommandSet commands = new CommandSet();
        commands.Add(MnetCommandsGenerator.SetDriveOpe(addr, CmdCtrlInfo.CMD_COOL_OPERATION + delay.ToString(TextInfo.CM_FIVE_DIGITS).Substring(0, 2)));
        _mtNetPack.MonManager.MultiPolling(commands);
        delay++;
      });
    }

    /// <summary>
    /// CloseLock sets a unit's close-check abort flag; both open kinds set its open-check abort
    /// flag.
    /// </summary>
    private enum eDiagKind { CloseLock, OpenLock_1, OpenLock_2 };
    /// <summary>
    /// Aborts every non-aborted unit for which the predicate is false. No code in this class clears
    /// an abort flag, so it stays set until LevDiagInit creates new LevDiagInfo objects.
    /// </summary>
    private void SetDiagLock(Dictionary<int, LevDiagInfo> diagInfoList, eDiagKind kind, Predicate<int> condition)
    {
      foreach (int addr in diagInfoList.Keys)
      {
        if (diagInfoList[addr].IsAbort)
        {
          continue;
        }
        if (!condition.Invoke(addr))
        {
          if (kind == eDiagKind.CloseLock)
          {
            diagInfoList[addr].IsAbort_CloseLockCheck = true;
          }
          else if (kind == eDiagKind.OpenLock_1 || kind == eDiagKind.OpenLock_2)
          {
            diagInfoList[addr].IsAbort_OpenLockCheck = true;
          }
        }
      }
    }

    private void SetIsAborts(ref Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict, eDiagKind kind)
    {
      // The unit stays in the close check only while its UNIT_STATE reads LD_COND_RUN and its
      // UNIT_CONTROL reads LEV_MON_MODE_COOL; a missing or empty value fails the check.
      SetDiagLock(diagInfoList, kind, delegate (int addr)
      {
        string driveMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_STATE, addr, monDataDict);
        if (string.IsNullOrEmpty(driveMode) || !driveMode.Equals(TextInfo.LD_COND_RUN))
        {
          return false;
        }

        string runMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_CONTROL, addr, monDataDict);
        if (string.IsNullOrEmpty(runMode) || !runMode.Equals(CmdCtrlInfo.LEV_MON_MODE_COOL))
        {
          return false;
        }

        return true;
      });
    }

    private void SetIsAbortsOpen_1(ref Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict, eDiagKind kind)
    {
      // First open pass: the unit must read LD_COND_RUN with control mode LEV_MON_MODE_HEAT.
      SetDiagLock(diagInfoList, kind, delegate (int addr)
      {
        string driveMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_STATE, addr, monDataDict);
        if (string.IsNullOrEmpty(driveMode) || !driveMode.Equals(TextInfo.LD_COND_RUN))
        {
          return false;
        }

        string runMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_CONTROL, addr, monDataDict);
        if (string.IsNullOrEmpty(runMode) || !runMode.Equals(CmdCtrlInfo.LEV_MON_MODE_HEAT))
        {
          return false;
        }

        return true;
      });
    }

    private void SetIsAbortsOpen_2(ref Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict, eDiagKind kind)
    {
      // Second open pass: the unit must read LD_COND_STOP with control mode LEV_MON_MODE_HEAT.
      SetDiagLock(diagInfoList, kind, delegate (int addr)
      {
        string driveMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_STATE, addr, monDataDict);
        if (string.IsNullOrEmpty(driveMode) || !driveMode.Equals(TextInfo.LD_COND_STOP))
        {
          return false;
        }

        string runMode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_CONTROL, addr, monDataDict);
        if (string.IsNullOrEmpty(runMode) || !runMode.Equals(CmdCtrlInfo.LEV_MON_MODE_HEAT))
        {
          return false;
        }

        return true;
      });
    }

    /// <summary>
    /// True only when every unit in the group is aborted; an empty group also returns true, so
    /// LevDiagProc stops with LD_ERR_MSG_07.
    /// </summary>
    private bool IsAbort(Dictionary<int, LevDiagInfo> diagInfoList)
    {
      foreach (LevDiagInfo info in diagInfoList.Values)
      {
        if (!info.IsAbort)
        {
          return false;
        }
      }
      return true;
    }

    private void SetOpenLock(ref Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict, eDiagKind kind)
    {
      // Conversion.Val reads the leading numeric part of the text, so a value that does not start
      // with a number is taken as 0.
      double ocMoni1 = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_OC_DISPLAY_MONITOR1, _ocAddr, monDataDict));
      foreach (int addr in diagInfoList.Keys)
      {
        // On the second pass, a unit whose first pass met none of its conditions gets all three
        // results set to false without reading its data, even if it is aborted. Otherwise, aborted
        // units keep their earlier arrays.
        if (kind == eDiagKind.OpenLock_2 && diagInfoList[addr].OpenLock_1_General == false)
        {
          diagInfoList[addr].OpenLock_2 = new bool[] { false, false, false };
        }
        else if (!diagInfoList[addr].IsAbort)
        {
          double tho = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_INCONDENSER, addr, monDataDict));
          double shl = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_SUCTIONSUPERHEAT, addr, monDataDict));
          // Condition 1: tho exceeds the OC value plus OpenLockCond1; for example, with an OC
          // value of 20 and OpenLockCond1 of 5, a tho of 27 passes. Condition 2: shl exceeds
          // OpenLockCond2. Condition 3: tho lies strictly between OpenLockCond3_1 and
          // OpenLockCond3_2 while shl exceeds OpenLockCond3_3.
          bool[] openLock = new bool[] {
            tho > ocMoni1 + _diagCondition.OpenLockCond1,
            shl > _diagCondition.OpenLockCond2,
            _diagCondition.OpenLockCond3_1 < tho && tho < _diagCondition.OpenLockCond3_2 && shl > _diagCondition.OpenLockCond3_3 };
          if (kind == eDiagKind.OpenLock_1)
          {
            diagInfoList[addr].OpenLock_1 = openLock;
          }
          else
          {
            diagInfoList[addr].OpenLock_2 = openLock;
          }
        }
      }
    }

    /// <summary>
    /// A unit passes the close check only if all three conditions hold; see CloseLock_General.
    /// Th2Min is taken from the non-aborted units of the group being checked, and falls back to 0
    /// when none are left.
    /// </summary>
    private void SetCloseLock(ref Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      double ocMoni1 = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_OC_DISPLAY_MONITOR1, _ocAddr, monDataDict));
      double? th2Min = GetTh2Min(diagInfoList, monDataDict);
      if (!th2Min.HasValue)
      {
        th2Min = 0;
      }
      foreach (int addr in diagInfoList.Keys)
      {
        if (!diagInfoList[addr].IsAbort)
        {
          double th2 = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_INCONDENSER, addr, monDataDict));
          double shl = Conversion.Val(GetMonData(TextInfo.MON_ITEM_NAME_SUCTIONSUPERHEAT, addr, monDataDict));
          // Condition 1: th2 is below the OC value plus CloseLockCond1. Condition 2: th2 is below
          // either th2Min plus CloseLockCond2_1 or the fixed CloseLockCond2_2. Condition 3: shl is
          // below CloseLockCond3. Example: th2Min 10, CloseLockCond2_1 3, th2 12 gives 12 < 13, so
          // condition 2 holds. th2Min includes this unit's own value.
          diagInfoList[addr].CloseLock = new bool[] { th2 < ocMoni1 + _diagCondition.CloseLockCond1, th2 < th2Min.Value + _diagCondition.CloseLockCond2_1 || th2 < _diagCondition.CloseLockCond2_2, shl < _diagCondition.CloseLockCond3 };
        }
      }
    }

    private void SetDispModelTblLock(ref Dictionary<int, LevDiagDispModel.TblRowDataModel> tblRowData, Dictionary<int, LevDiagInfo> diagInfoList)
    {
      // Open columns show OK or NG from the second-pass results only. Rows of aborted units keep
      // the abort text written by GetDispTableData, and every key must already have a row from
      // LevDiagInit.
      foreach (KeyValuePair<int, LevDiagInfo> pair in diagInfoList)
      {
        int ic = pair.Key;
        LevDiagInfo info = pair.Value;
        if (!info.IsAbort)
        {
          for (int i = 0; i < 3; i++)
          {
            tblRowData[ic].CondOpen[i] = info.OpenLock_2[i] ? TextInfo.LD_COND_OK : TextInfo.LD_COND_NG;
          }
        }
      }
    }

    private void SetDispModelTblLock_A(ref Dictionary<int, LevDiagDispModel.TblRowDataModel> tblRowData, Dictionary<int, LevDiagInfo> diagInfoList)
    {
      // Close columns show OK or NG from the close results of units that are not aborted.
      foreach (KeyValuePair<int, LevDiagInfo> pair in diagInfoList)
      {
        int ic = pair.Key;
        LevDiagInfo info = pair.Value;
        if (!info.IsAbort)
        {
          for (int i = 0; i < 3; i++)
          {
            tblRowData[ic].CondClose[i] = info.CloseLock[i] ? TextInfo.LD_COND_OK : TextInfo.LD_COND_NG;
          }
        }
      }
    }

    private bool GetDispTableData(ref LevDiagDispModel model, int currentMonCycle, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      bool success = true;

      // The non-short-circuit & makes group B's table refresh even when group A's refresh fails.
      success = success &
        GetDispTableData(ref model.GrpAHead, ref model.GrpATblRowData, _grpADiagInfo, monDataDict) &
        GetDispTableData(ref model.GrpBHead, ref model.GrpBTblRowData, _grpBDiagInfo, monDataDict);

      // The remaining-time message is written here; LevDiagProc overwrites it on error or at the
      // final step.
      model.Message = GetLeftTimeMessage(currentMonCycle);
      model.IsErrorMsg = false;

      return success;
    }

    private bool GetDispTableData(ref LevDiagDispModel.TblHeadModel tblHead, ref Dictionary<int, LevDiagDispModel.TblRowDataModel> tblRowData, Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      double? th2Min = null;

      foreach (KeyValuePair<int, LevDiagInfo> pair in diagInfoList)
      {
        int addr = pair.Key;
        LevDiagInfo info = pair.Value;

        string th2 = GetMonData(TextInfo.MON_ITEM_NAME_INCONDENSER, addr, monDataDict);
        string sh = GetMonData(TextInfo.MON_ITEM_NAME_SUCTIONSUPERHEAT, addr, monDataDict);

        // Stops at the first unit that lacks either reading. Rows already processed stay updated
        // in the copy, and the head values are not refreshed.
        if (string.IsNullOrEmpty(th2) || string.IsNullOrEmpty(sh))
        {
          return false;
        }

        // Only non-aborted units count toward the displayed minimum, matching GetTh2Min.
        if (!info.IsAbort)
        {
          double d_th2 = Conversion.Val(th2);
          if (th2Min.HasValue)
          {
            th2Min = Math.Min(th2Min.Value, d_th2);
          }
          else
          {
            th2Min = d_th2;
          }
        }

        LevDiagDispModel.TblRowDataModel rowData = tblRowData[addr];
        rowData.Th2 = th2;
        rowData.Sh = sh;
        rowData.Mode = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_CONTROL, addr, monDataDict);
        rowData.OnOff = GetMonData(TextInfo.MON_ITEM_NAME_UNIT_STATE, addr, monDataDict);
        if (info.IsAbort)
        {
          // The star check limits this to the first refresh after a unit aborts, because later
          // copies carry the star. The columns of the check that aborted the unit get
          // LD_RESULT_ABORT, and if both flags are set, the close columns are the ones marked.
          if (!rowData.IcAddr.Contains(TextInfo.LD_CHAR_STAR))
          {
            rowData.IcAddr = addr.ToString(TextInfo.CM_IC_NOW3) + TextInfo.LD_CHAR_STAR;

            if (info.IsAbort_CloseLockCheck)
            {
              for (int i = 0; i < 3; i++)
              {
                rowData.CondClose[i] = TextInfo.LD_RESULT_ABORT;
              }
            }
            else
            {
              for (int i = 0; i < 3; i++)
              {
                rowData.CondOpen[i] = TextInfo.LD_RESULT_ABORT;
              }
            }
          }
        }
      }

      tblHead.TeOc = GetMonData(TextInfo.MON_ITEM_NAME_OC_DISPLAY_MONITOR1, _ocAddr, monDataDict);
      // Blank when the group is empty or every unit is aborted; otherwise the minimum uses the
      // default double formatting.
      tblHead.Th2Min = th2Min.HasValue ? th2Min.Value.ToString() : TextInfo.LD_BLANK;

      return true;
    }

    public void ProcFirstCycle()
    {
      // Group A is forced into work mode and group B into stop mode. Each call blocks until its
      // sends finish.
      ForceWork(_grpADiagInfo);
      ForceStop(_grpBDiagInfo);
    }

    public bool LevDiagProc(int currentMonCycle, Dictionary<int, MonitorDispTbl[]> monDataDict, out LevDiagDispModel dispModel)
    {
      // The steps run in this order: copy the baseline, update abort flags, refresh tables, check
      // for errors, then take the step action. Returns true to continue, or false on missing data,
      // a fully aborted group, or completion. _lastDispModel is replaced only when the call
      // returns true.
      dispModel = _lastDispModel.GetCopy();

      LevDiagStateCheck(currentMonCycle, monDataDict);

      if (!GetDispTableData(ref dispModel, currentMonCycle, monDataDict))
      {
        dispModel.Message = TextInfo.LD_ERR_MSG_01;
        dispModel.IsErrorMsg = true;
        return false;
      }

      if (IsAbort(_grpADiagInfo) || IsAbort(_grpBDiagInfo))
      {
        dispModel.Message = TextInfo.LD_ERR_MSG_07;
        dispModel.IsErrorMsg = true;
        return false;
      }

      if (currentMonCycle == _startMonCycle)
      {
        // 第1工程
      }
      else if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1)
      {
        // 第2工程
        ForceCoolOperation(_grpBDiagInfo);
        // Group B's first open pass reads monDataDict as passed in, so it reflects data gathered
        // before the cool command just sent.
        SetOpenLock(ref _grpBDiagInfo, monDataDict, eDiagKind.OpenLock_1);
      }
      else if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
      {
        // 第3工程

        ForceStop(_grpADiagInfo);
        // Unlike BypassOn, this wait pumps no UI messages, so the calling thread is blocked for
        // the full ten seconds.
        Thread.Sleep(10000);  // 停止中の待機
        ForceWork(_grpBDiagInfo);

        // Group A's close check and group B's second open pass both use the same monDataDict, read
        // before the commands above were sent.
        SetCloseLock(ref _grpADiagInfo, monDataDict);

        SetDispModelTblLock_A(ref dispModel.GrpATblRowData, _grpADiagInfo);

        SetOpenLock(ref _grpBDiagInfo, monDataDict, eDiagKind.OpenLock_2);

        SetDispModelTblLock(ref dispModel.GrpBTblRowData, _grpBDiagInfo);

        // Each group now begins its other check, so A's open columns and B's close columns return
        // to abort or not-available text.
        foreach (KeyValuePair<int, LevDiagInfo> pair in _grpADiagInfo)
        {
          int ic = pair.Key;
          LevDiagInfo info = pair.Value;
          for (int i = 0; i < 3; i++)
          {
            dispModel.GrpATblRowData[ic].CondOpen[i] = info.IsAbort ? TextInfo.LD_RESULT_ABORT : TextInfo.LD_RESULT_NA;
          }
        }
        foreach (KeyValuePair<int, LevDiagInfo> pair in _grpBDiagInfo)
        {
          int ic = pair.Key;
          LevDiagInfo info = pair.Value;
          for (int i = 0; i < 3; i++)
          {
            dispModel.GrpBTblRowData[ic].CondClose[i] = info.IsAbort ? TextInfo.LD_RESULT_ABORT : TextInfo.LD_RESULT_NA;
          }
        }

        dispModel.GrpAHead.Caption = TextInfo.LD_DO_GROUP_A02;
        dispModel.GrpBHead.Caption = TextInfo.LD_DO_GROUP_B02;
      }
      else if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1)
      {
        // 第4工程

        ForceCoolOperation(_grpADiagInfo);
        // The roles swap: group A now runs its first open pass, mirroring step 2.
        SetOpenLock(ref _grpADiagInfo, monDataDict, eDiagKind.OpenLock_1);
      }
      else if (currentMonCycle == _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
      {
        // 第5工程

        ForceCoolOperation(_grpADiagInfo);
        ForceCoolOperation(_grpBDiagInfo);

        // Group A's second open pass and group B's close check complete both groups, and the final
        // result is then derived from the close, first-open and second-open arrays.
        SetOpenLock(ref _grpADiagInfo, monDataDict, eDiagKind.OpenLock_2);
        SetDispModelTblLock(ref dispModel.GrpATblRowData, _grpADiagInfo);

        SetCloseLock(ref _grpBDiagInfo, monDataDict);
        SetDispModelTblLock_A(ref dispModel.GrpBTblRowData, _grpBDiagInfo);

        SetLevDiagResult(ref dispModel.GrpATblRowData, _grpADiagInfo);
        SetLevDiagResult(ref dispModel.GrpBTblRowData, _grpBDiagInfo);


        dispModel.GrpAHead.Caption = TextInfo.LD_DO_GROUP_A03;
        dispModel.GrpBHead.Caption = TextInfo.LD_DO_GROUP_B03;

        dispModel.Message = TextInfo.LD_OP_FINISH_MSG;
        dispModel.IsErrorMsg = false;

        // Returning false here ends the run; this final model is returned but not stored in
        // _lastDispModel.
        return false;
      }

      _lastDispModel = dispModel;

      return true;
    }

    public void LevDiagStateCheck(int currentMonCycle, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      // Abort checks run in four ranges, and each range includes its closing boundary. Example
      // with start 10, SamplingCycle1 3 and SamplingCycle2 5: cycles 11–13, 14–18, 19–21 and
      // 22–26. Nothing is checked at or before the start or after the last boundary.
      if (currentMonCycle > _startMonCycle)
      {
        if (currentMonCycle <= _startMonCycle + _diagCondition.SamplingCycle1)
        {
          SetIsAborts(ref _grpADiagInfo, monDataDict, eDiagKind.CloseLock);
          SetIsAbortsOpen_1(ref _grpBDiagInfo, monDataDict, eDiagKind.OpenLock_1);
        }
        else if (currentMonCycle <= _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
        {
          SetIsAborts(ref _grpADiagInfo, monDataDict, eDiagKind.CloseLock);
          SetIsAbortsOpen_2(ref _grpBDiagInfo, monDataDict, eDiagKind.OpenLock_2);
        }
        else if (currentMonCycle <= _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1)
        {
          // From here the roles swap: group B is held to the close-check state and group A to the
          // open-check states.
          SetIsAborts(ref _grpBDiagInfo, monDataDict, eDiagKind.CloseLock);
          SetIsAbortsOpen_1(ref _grpADiagInfo, monDataDict, eDiagKind.OpenLock_1);
        }
        else if (currentMonCycle <= _startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2)
        {
          SetIsAborts(ref _grpBDiagInfo, monDataDict, eDiagKind.CloseLock);
          SetIsAbortsOpen_2(ref _grpADiagInfo, monDataDict, eDiagKind.OpenLock_2);
        }
      }
    }

    private void SetLevDiagResult(ref Dictionary<int, LevDiagDispModel.TblRowDataModel> dispTbls, Dictionary<int, LevDiagInfo> levDiagInfoList)
    {
      foreach (KeyValuePair<int, LevDiagInfo> pair in levDiagInfoList)
      {
        int addr = pair.Key;
        LevDiagInfo info = pair.Value;

        // OK needs at least one true second-pass open condition and all three close conditions
        // true; this branch does not look at the abort flags.
        if (info.OpenLock_2_General && info.CloseLock_General)
        {
          dispTbls[addr].LevDiagResult = TextInfo.LD_COND_OK;
        }
        else if (!info.IsAbort && info.OpenLock_1_General && !info.OpenLock_2_General)
        {
          dispTbls[addr].LevDiagResult = TextInfo.LD_RESULT_REVERSE;
        }
        else
        {
          dispTbls[addr].LevDiagResult = TextInfo.LD_COND_NG;
        }
      }
    }

    public string GetLeftTimeMessage(int currentMonCycle)
    {
      return GetLeftTimeMessage(currentMonCycle, 0);
    }

    public string GetLeftTimeMessage(int currentMonCycle, int secElapsed)
    {
      // Remaining cycles to the last boundary, times _oneCycleTime, minus secElapsed, clamped at
      // 0. Example: end 26, current 20, _oneCycleTime 30, secElapsed 15 gives 6 × 30 − 15 = 165,
      // which is formatted as 2 and 45.
      int leftTime = ((_startMonCycle + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2 + _diagCondition.SamplingCycle1 + _diagCondition.SamplingCycle2) - currentMonCycle) * _oneCycleTime - secElapsed;

      if (leftTime < 0)
      {
        leftTime = 0;
      }

      return string.Format(TextInfo.LD_REST_TIME, leftTime / 60, leftTime % 60);
    }

    private double? GetTh2Min(Dictionary<int, LevDiagInfo> diagInfoList, Dictionary<int, MonitorDispTbl[]> monDataDict)
    {
      // Returns null when the group is empty or every unit is aborted. A reading that is missing
      // or not numeric is taken as 0, which can make the minimum 0.
      double? th2Min = null;

      foreach (KeyValuePair<int, LevDiagInfo> pair in diagInfoList)
      {
        int addr = pair.Key;
        LevDiagInfo info = pair.Value;
        string th2 = GetMonData(TextInfo.MON_ITEM_NAME_INCONDENSER, addr, monDataDict);
        if (!info.IsAbort)
        {
          double d_th2 = Conversion.Val(th2);
          if (th2Min.HasValue)
          {
            th2Min = Math.Min(th2Min.Value, d_th2);
          }
          else
          {
            th2Min = d_th2;
          }
        }
      }

      return th2Min;
    }

    /// <summary>
    /// Per-unit diagnosis state: two abort flags and the three-element results of the first open
    /// pass, the second open pass and the close check.
    /// </summary>
    private class LevDiagInfo
    {
      public bool IsAbort_OpenLockCheck = false;
      public bool IsAbort_CloseLockCheck = false;

      public bool IsAbort
      {
        get
        {
          return IsAbort_OpenLockCheck || IsAbort_CloseLockCheck;
        }
      }

      /// <summary>
      /// The arrays start all false, so a pass that never ran counts as no open condition met and
      /// as a failed close check.
      /// </summary>
      public bool[] OpenLock_1 = new bool[3];
      /// <summary>
      /// True when any of the three first-pass open conditions held.
      /// </summary>
      public bool OpenLock_1_General
      {
        get
        {
          foreach (bool val in OpenLock_1)
          {
            if (val)
            {
              return true;
            }
          }
          return false;
        }
      }

      public bool[] OpenLock_2 = new bool[3];
      /// <summary>
      /// True when any of the three second-pass open conditions held.
      /// </summary>
      public bool OpenLock_2_General
      {
        get
        {
          foreach (bool val in OpenLock_2)
          {
            if (val)
            {
              return true;
            }
          }
          return false;
        }
      }

      public bool[] CloseLock = new bool[3];
      /// <summary>
      /// Unlike the open results, the close result needs all three conditions to hold.
      /// </summary>
      public bool CloseLock_General
      {
        get
        {
          foreach (bool val in CloseLock)
          {
            if (!val)
            {
              return false;
            }
          }
          return true;
        }
      }
    }
  }
}
