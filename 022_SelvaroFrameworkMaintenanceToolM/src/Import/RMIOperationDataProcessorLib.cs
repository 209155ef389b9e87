/*
 * Post-processes an imported RMI operation record identified by a request ID, with database access
 * through dataMtNetPack's DBManager and unit attributes and unit creation from commMtNetPack. The
 * public steps fill in threshold values for units with attribute codes 132 and 166 and change the
 * stored connect status. For each unit with attribute code 131 they also copy the monitor record,
 * its connected units and their monitor data under a derived ID of the form requestID_address.
 * Each step reports 0 at start and 100 in its finally block through OnProgressChanged, and Stop
 * sets a flag the loops check to abandon work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    public class RMIOperationDataProcessorLib
    {
        /// <summary>
        /// Set only by Stop and never cleared, so an instance cannot resume after a stop; volatile
        /// so that a Stop from another thread is seen by a running loop.
        /// </summary>
        private volatile bool isCancel = false;

        public event ProgressChangedEventHandler OnProgressChanged;
        protected ILogOutput _processLog = null;
        protected MainteToolNetLibrary commMtNetPack { get; set; }
        protected MainteToolNetLibrary dataMtNetPack { get; set; }

        public RMIOperationDataProcessorLib(MainteToolNetLibrary commMtNetPack,
                                            MainteToolNetLibrary dataMtNetPack)
        {
            this._processLog = LogManager.GetLogOutputInstance(LogType.Process);
            this.commMtNetPack = commMtNetPack;
            this.dataMtNetPack = dataMtNetPack;
        }

        public void Stop()
        {
            this.isCancel = true;
        }
        
        //===============================================================================================
        // 機能	     ：オペレーション監視の対象室外機のアドレスリストを取得します
        // 引数	     ：
        // 戻 り 値	 ：オペレーション監視の対象室外機のアドレスリスト
        // 処理概要	 ：
        //===============================================================================================        
        public List<int> GetOCAddressList(string requestID)
        {
            List<int> ocAdrsList = new List<int>();
            // Lists only units whose UnitAttrCode is 131, each address cast to int, in the order
            // UnitInfo.Get returns them.
            dataMtNetPack.DBManager.UnitInfo.Get(requestID).FindAll(ocUnit => ocUnit.UnitAttrCode == 131).ForEach(ocUnit => ocAdrsList.Add((int)ocUnit.UnitAdrs));
            return ocAdrsList;
        }

        /// <summary>
        /// Returns false only when cancelled; exceptions are logged and the method still returns
        /// true, with nothing saved if the throw came before the final Set.
        /// </summary>
        public bool MonitorAdditionalInfo(string requestID)
        {
            ReportProgress(0, null);
            bool result = true;
            try
            {
                List<UnitInfoModel> unitList = dataMtNetPack.DBManager.UnitInfo.Get(requestID);
                List<UnitInfoModel> updateUnitList = new List<UnitInfoModel>();

                foreach (UnitInfoModel unit in unitList)
                {
                    if (this.isCancel)
                    {
                        return false;
                    }
                    // Progress uses the unit's position before it is handled: with 4 units the
                    // reports are 0, 25, 50 and 75, and the finally block sends 100.
                    ReportProgress((int)(((double)unitList.IndexOf(unit) / (double)unitList.Count) * 100), null);
                    // Only these two attribute codes are processed; other units are neither
                    // changed nor saved.
                    if (unit.UnitAttrCode == 132 ||
                        unit.UnitAttrCode == 166)
                    {
                        // 室内機の場合は差圧設定値を取得する
                        UnitAttribute dummy = commMtNetPack.UnitAttributeInfo[(int)unit.UnitAdrs];
                        if (dummy.IsIndividualMonitorRequired(IndividualMonitorMode.Normal))
                        {
                            commMtNetPack.UnitInfoManager.CreateUnit((int)unit.UnitAdrs);
                            // The attribute entry is read again after CreateUnit so the checks
                            // below use the entry as it stands after that call.
                            dummy = commMtNetPack.UnitAttributeInfo[(int)unit.UnitAdrs];
                            if (this.isCancel)
                            {
                                return false;
                            }
                            // A mismatch in attribute or model code skips the unit, so its stored
                            // threshold is left as it was.
                            if (dummy.AttributeCode != unit.UnitAttrCode ||
                                dummy.KisyuCode != unit.UnitKisyuCode)
                            {
                                // ユニット属性が以前の保存時と異なる場合は処理しない
                                continue;
                            }
                            dummy.IndividualMonitor(IndividualMonitorMode.Normal);
                        }

                        // When no individual monitor is required, the threshold comes from the
                        // existing attribute entry, without CreateUnit or IndividualMonitor.
                        unit.QjThreshold = (dummy as IBranchController).QjThreshold;
                        updateUnitList.Add(unit);
                    }
                }
                // All collected units are written in one Set call after the loop, so a cancel
                // during the loop writes nothing.
                if (updateUnitList.Count > 0)
                {
                    this.dataMtNetPack.DBManager.UnitInfo.Set(updateUnitList);
                }
            }
            catch (Exception ex)
            {
                this._processLog.OutputLog(string.Format("追加情報の取得に失敗しました[{0}]", ex.Message));
            }
            finally
            {
                ReportProgress(100, null);
            }

            return result;
        }

        public bool ChangeConnectStatus(string requestID, string connectStatus)
        {
            bool result = false;
            ReportProgress(0, null);
            try
            {
                MonitorInfoModel monitorInfo = this.dataMtNetPack.DBManager.MonitorInfo.Get(requestID);
                monitorInfo.ConnectStatus = connectStatus;

                // MonitorInfo.Set returning -1 is treated as failure; any other value counts as
                // success.
                result = !(-1 == this.dataMtNetPack.DBManager.MonitorInfo.Set(monitorInfo));
            }
            catch (Exception ex)
            {
                this._processLog.OutputLog(string.Format("接続状態の変更に失敗しました[{0}]", ex.Message));
                result = false;
            }
            finally
            {
                ReportProgress(100, null);
            }

            return result;
        }

        public bool MakeSystemData(string requestID)
        {
            bool result = true;
            ReportProgress(0, null);

            try
            {
                // Each unit with attribute code 131 gets its own derived record set; the loop
                // stops at the first cancel or failed step and returns false.
                List<UnitInfoModel> unitList = this.dataMtNetPack.DBManager.UnitInfo.Get(requestID).FindAll(unit => unit.UnitAttrCode == 131);
                for (int cnt = 0; cnt < unitList.Count; cnt++)
                {
                    if (this.isCancel)
                    {
                        result = false;
                        break;
                    }
                    UnitInfoModel unit = unitList[cnt];
                    // With 2 such units progress reads 0, then 50, and the finally block sends
                    // 100.
                    ReportProgress((int)(((double)cnt / (double)unitList.Count) * 100), null);
                    result = MakeSystemMonitorInfo(requestID, unit);
                    if (!result)
                    {
                        break;
                    }
                    result = MakeSystemUnitInof(requestID, unit);
                    if (!result)
                    {
                        break;
                    }
                    // Addresses parsed from this unit's ConnectInfo, without the unit's own
                    // address, select which monitor data ExtractSystemMonitorData copies;
                    // MakeSystemUnitInof builds the same list but adds the unit itself.
                    List<int> adrsNoList = CreateAdrsNoList(unit);
                    this.dataMtNetPack.DBManager.TxRxData.ExtractSystemMonitorData(requestID, (int)unit.UnitAdrs, adrsNoList.ToArray());
                }
            }
            catch (Exception ex)
            {
                this._processLog.OutputLog(string.Format("システムデータの作成に失敗しました[{0}]", ex.Message));
                result = false;
            }
            finally
            {
                ReportProgress(100, null);
            }

            return result;
        }

        private bool MakeSystemMonitorInfo(string requestID, UnitInfoModel unit)
        {
            bool result = false;
            try
            {
                MonitorInfoModel monInfo = this.dataMtNetPack.DBManager.MonitorInfo.Get(requestID);
                // The derived ID and name append an underscore and the unit address, so request R1
                // and unit 5 give R1_5; MakeSystemUnitInof builds the same ID so the copied units
                // match this monitor record.
                monInfo.RequestID = monInfo.RequestID + "_" + unit.UnitAdrs.ToString();
                monInfo.MonitorName = monInfo.MonitorName + "_" + unit.UnitAdrs.ToString();

                result = !(-1 == this.dataMtNetPack.DBManager.MonitorInfo.Set(monInfo));
            }
            catch (Exception ex)
            {
                this._processLog.OutputLog(string.Format("システムモニタ情報の抽出に失敗しました[{0}]", ex.Message));
                result = false;
            }
            return result;
        }

        private bool MakeSystemUnitInof(string requestID, UnitInfoModel unit)
        {
            bool result = false;

            try
            {
                string sysRequestID = requestID + "_" + unit.UnitAdrs.ToString();
                List<int> connectList = CreateAdrsNoList(unit);
                // The unit's own address is put first so it is copied together with the units it
                // lists as connected.
                connectList.Insert(0, (int)unit.UnitAdrs);
                List<UnitInfoModel> unitList = this.dataMtNetPack.DBManager.UnitInfo.Get(requestID).FindAll(sys => connectList.Contains((int)sys.UnitAdrs));

                // The fetched models are retagged with the derived ID before being passed to
                // UnitInfo.Create.
                unitList.ForEach(sys => sys.RequestID = sysRequestID);

                result = !(-1 == this.dataMtNetPack.DBManager.UnitInfo.Create(unitList));
            }
            catch (Exception ex)
            {
                this._processLog.OutputLog(string.Format("システムユニット情報の抽出に失敗しました[{0}]", ex.Message));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Without a subscriber the report is dropped; every call in this class passes null as
        /// userState.
        /// </summary>
        private void ReportProgress(int progressPercentage, object userState)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, new ProgressChangedEventArgs(progressPercentage, userState));
            }
        }

        private List<int> CreateAdrsNoList(UnitInfoModel unit)
        {
            List<int> adrsNoList = new List<int>();
            // ConnectInfo is split on DELIMITER_AND into items, and each item's text before its
            // first DELIMITER_EQUAL is parsed as hexadecimal, so items beginning 1A and 33 give 26
            // and 51; a non-hex item throws FormatException, which both callers catch and log.
            string[] adrsNoArray = unit.ConnectInfo.Split(new string[] { MtNetLibConstants.DELIMITER_AND }, StringSplitOptions.None);

            foreach (string connectInfo in adrsNoArray)
            {
                string[] param = connectInfo.Split(new string[] { MtNetLibConstants.DELIMITER_EQUAL }, StringSplitOptions.None);
                adrsNoList.Add(Convert.ToInt32(param[0], 16));
            }

            return adrsNoList;
        }
    }
}
