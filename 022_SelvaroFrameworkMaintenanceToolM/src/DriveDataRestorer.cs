/*
 * Captures a unit's current drive settings by address and later sends them back. The Save_ methods
 * query the unit through DriveOperationLibrary and, on success, write the value into a per-address
 * DriveDataStore held in a dictionary. RestoreAll reads that store and resends each value that was
 * captured. Group and IC function monitor results are fetched on demand and cached in the same
 * store, and they decide which operation-mode and temperature form is read. The Save_ methods must
 * run for an address before RestoreAll, since only captured values are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class DriveDataRestorer
    {
        /// <summary>
        /// Keyed by unit address; entries are created lazily by vfUnitStatus and never removed
        /// here, so captured values persist until overwritten.
        /// </summary>
        private Dictionary<int, DriveDataStore> _driveDataSaveArea = null;

        /// <summary>
        ///  driveDataSaveArea
        /// </summary>
        public Dictionary<int, DriveDataStore> DriveDataSaveArea
        {
            get { return _driveDataSaveArea; }

        }

        /// <summary>
        /// Shared with the DriveOperationLibrary built in the constructor and with every
        /// CommandSender this class creates.
        /// </summary>
        MainteToolNetLibrary _mtNetPack = null;

        /// <summary>
        /// Used for all reads in the Save_ methods and for most sends in RestoreAll; the
        /// temperature sends go through a new CommandSender instead.
        /// </summary>
        private DriveOperation.DriveOperationLibrary _driveOperationLibrary;

        public DriveDataRestorer(MainteToolNetLibrary mtNetPack)
        {

            this._mtNetPack = mtNetPack;

            this._driveDataSaveArea = new Dictionary<int, DriveDataStore>();

            this._driveOperationLibrary = new DriveOperation.DriveOperationLibrary(_mtNetPack);
        }

        /// <summary>
        /// Returns the cached group function for the address and queries the unit only while the
        /// cache holds null; a failed query stores null, so the next call queries again.
        /// </summary>
        public ICFunctionMonitorModel GetGroupFunction(int address)
        {
            if (this.vfUnitStatus(address).GroupFunc == null)
            {
                this.vfUnitStatus(address).GroupFunc = this.MonitorGroupFunction(address);
            }
            return this.vfUnitStatus(address).GroupFunc;
        }

        /// <summary>
        /// Sends a fresh query on every call without touching the cache; any result other than OK
        /// yields null instead of whatever the out parameter received.
        /// </summary>
        public ICFunctionMonitorModel MonitorGroupFunction(int address)
        {
            ICFunctionMonitorModel groupFunction;
            MnetCommandAnalyzerResult result = (new MtNetLibrary.CommandSender.CommandSender(this._mtNetPack)).MonitorGroupFunction(address, out groupFunction);
            if(result != MnetCommandAnalyzerResult.OK)
            {
                groupFunction = null;
            }
            return groupFunction;
        }
        /// <summary>
        /// Same caching rule as GetGroupFunction, applied to the IC function.
        /// </summary>
        public ICFunctionMonitorModel GetIcFunction(int address)
        {
            if (this.vfUnitStatus(address).IcFunc == null)
            {
                this.vfUnitStatus(address).IcFunc = this.MonitorIcFunction(address);
            }
            return this.vfUnitStatus(address).IcFunc;
        }


        public ICFunctionMonitorModel MonitorIcFunction(int address)
        {
            ICFunctionMonitorModel icFunction;
            MnetCommandAnalyzerResult result = (new MtNetLibrary.CommandSender.CommandSender(this._mtNetPack)).MonitorIcFunction(address, out icFunction);
            if(result != MnetCommandAnalyzerResult.OK)
            {
                icFunction = null;
            }
            return icFunction;
        }
        /// <summary>
        /// Null when either monitor query failed; true only when the group allows auto mode and the
        /// IC has both auto and auto-2 modes. For example, CanGroupAutoMode true, HasAutoMode true
        /// and HasAuto2Mode false gives false.
        /// </summary>
        public bool? IsAuto2Unit(int adr)
        {
            ICFunctionMonitorModel groupFunctionMonitorModel = GetGroupFunction(adr);
            ICFunctionMonitorModel icFunctionMonitorModel = GetIcFunction(adr);
            if (groupFunctionMonitorModel == null || icFunctionMonitorModel == null)
            {
                return null;
            }
            bool isAuto2Unit = groupFunctionMonitorModel.CanGroupAutoMode && icFunctionMonitorModel.HasAutoMode && icFunctionMonitorModel.HasAuto2Mode;
            return isAuto2Unit;
        }
        #region ドライブ退避

        /// <summary>
        /// Creates an empty store the first time an address is seen, so the Get and Restore paths
        /// also add dictionary entries.
        /// </summary>
        private DriveDataStore vfUnitStatus(int a)
        {
            if ((this._driveDataSaveArea.ContainsKey(a) == false))
            {
                this._driveDataSaveArea[a] = new DriveDataStore();
            }
            return this._driveDataSaveArea[a];
        }

        /// <summary>
        /// ON/OFF退避
        /// </summary>
        public bool Save_DriveOnOff(int adr)
        {
            int onOff;

            DriveOperationDisplayModel.OnOff driveOnOffDisplayModel;
            // Only the display model is kept; the raw onOff integer is discarded. On failure any
            // previously saved value stays in place.
            bool result = this._driveOperationLibrary.GetDriveOnOff(adr, out onOff, out driveOnOffDisplayModel);

            if (result)
            {
                this.vfUnitStatus(adr).OnOff = driveOnOffDisplayModel;
            }

            return result;
        }

        /// <summary>
        /// OperationMode退避
        /// </summary>
        public bool Save_DriveOperationMode(int adr)
        {
            // Units with attribute ACCBu or ACCRa use the ModeBuWh read and field; all others use
            // Mode, which needs the auto-2 capability first.
            AttributeCodes attributeCode = (AttributeCodes)this._mtNetPack.UnitAttributeInfo[adr].AttributeCode;
            if (attributeCode == AttributeCodes.ACCBu || attributeCode == AttributeCodes.ACCRa)
            {
                DriveOperationDisplayModel.ModeBuWh modeBuWh;

                bool result = this._driveOperationLibrary.GetDriveOperationModeForBuWh(adr, out modeBuWh);
                if (result)
                {
                    this.vfUnitStatus(adr).ModeBuWh = modeBuWh;
                    return true;
                }
            }
            else
            {
                // If the capability cannot be determined, nothing is read and the method reports
                // failure.
                bool? canGroupAutoModeMaybeNull = this.IsAuto2Unit(adr);
                if (canGroupAutoModeMaybeNull == null)
                {
                    return false;
                }
                bool canGroupAutoMode = (bool)canGroupAutoModeMaybeNull;

                DriveOperationDisplayModel.Mode mode;

                bool result = this._driveOperationLibrary.GetDriveOperationMode(adr, out mode, canGroupAutoMode);
                if (result)
                {
                    this.vfUnitStatus(adr).Mode = mode;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 設定温度退避
        /// </summary>
        /// <param name="adr"></param>
        /// <returns></returns>
        public bool Save_Temp(int adr)
        {
            // Without group function data the temperature form cannot be chosen, so the save
            // fails.
            ICFunctionMonitorModel groupFunctionModelMaybeNull = GetGroupFunction(adr);
            if (groupFunctionModelMaybeNull == null)
            {
                return false;
            }
            // Group auto mode reads one temperature per pattern into TempEachPtn; otherwise a
            // single value goes into Temp.
            if (groupFunctionModelMaybeNull.CanGroupAutoMode)
            {
                double[] temperatures;
                bool result = this._driveOperationLibrary.GetTemp(adr, out temperatures);

                if (result)
                {
                    this.vfUnitStatus(adr).TempEachPtn = temperatures;
                }

                return result;
            }
            else
            {
                double temperature;
                bool result = this._driveOperationLibrary.GetTemp(adr, out temperature);

                if (result)
                {
                    this.vfUnitStatus(adr).Temp = temperature;
                }

                return result;
            }
        }

        /// <summary>
        /// 風量退避
        /// </summary>
        public bool Save_Fan(int adr)
        {
            int fan;

            MnetCommandAnalyzerResult driveFanResult = this._driveOperationLibrary.GetFan(adr, out fan);
            if (driveFanResult == MnetCommandAnalyzerResult.OK)
            {
                // Accepts 0 through 11 inclusive. A reading of 12 returns false and leaves any
                // earlier Fan value unchanged, even though the query itself succeeded.
                if(0 > fan || fan > 11)
                {
                    return false;
                }
                this.vfUnitStatus(adr).Fan = fan;
            }

            // True only when the query returned OK and the value passed the range check.
            return driveFanResult == MnetCommandAnalyzerResult.OK;
        }



        #endregion

        #region ドライブリストア

        /// <summary>
        /// 前回のドライブを条件を復帰する
        /// </summary>
        public bool RestoreAll(int adr)
        {
            // Collects one result per value actually sent; fields that were never captured add
            // nothing.
            List<MnetCommandAnalyzerResult> resultList = new List<MnetCommandAnalyzerResult>();

            // Sends run in a fixed order: on/off, mode, BuWh mode, per-pattern temperatures,
            // single temperature, then fan. A failed send does not stop the later ones.
            vfDoWhenNotNull<DriveOperationDisplayModel.OnOff>(resultList,
                onOff => this._driveOperationLibrary.SendOnOffSetting(adr, onOff, 0),
                vfUnitStatus(adr).OnOff);

            vfDoWhenNotNull<DriveOperationDisplayModel.Mode>(resultList,
                (mode) => this._driveOperationLibrary.SendModeSetting(adr, mode),
                vfUnitStatus(adr).Mode);

            vfDoWhenNotNull<DriveOperationDisplayModel.ModeBuWh>(resultList,
               (modeBuWh) => this._driveOperationLibrary.SendModeSettingForBuWh(adr, modeBuWh),
               vfUnitStatus(adr).ModeBuWh);

            vfDoWhenNotNull<double[]>(resultList,
                (temperatures) => new CommandSender.CommandSender(_mtNetPack).SetTemperatures(adr, temperatures),
                vfUnitStatus(adr).TempEachPtn);

            vfDoWhenNotNull<double>(resultList,
                (temperature) => new CommandSender.CommandSender(_mtNetPack).SetTemperatureNew(adr, temperature),
                vfUnitStatus(adr).Temp);

            vfDoWhenNotNull<int>(resultList,
                (fan) => this._driveOperationLibrary.SendFan(adr, fan),
                vfUnitStatus(adr).Fan);
            
            // True only if every send returned OK; with nothing captured the list is empty and All
            // returns true.
            return resultList.All(r => r == MnetCommandAnalyzerResult.OK);
        }

        /// <summary>
        /// Overload for nullable value types such as OnOff?, Mode?, double? and int?; skips the
        /// send when no value was captured.
        /// </summary>
        private void vfDoWhenNotNull<T>(List<MnetCommandAnalyzerResult> resultList, Func<T, MnetCommandAnalyzerResult> func, T? nullableValue) where T : struct
        {
            if (!nullableValue.HasValue)
            {
                return;
            }
            resultList.Add(func(nullableValue.Value));
        }

        /// <summary>
        /// Overload for reference types, used for the double[] temperatures; skips the send when
        /// the field is null.
        /// </summary>
        private void vfDoWhenNotNull<T>(List<MnetCommandAnalyzerResult> resultList, Func<T, MnetCommandAnalyzerResult> func, T value) where T : class
        {
            if (value == null)
            {
                return;
            }
            resultList.Add(func(value));
        }

        #endregion

    }

    /// <summary>
    /// ドライブを行うのに必要な情報を保持しておくクラス
    /// </summary>
    public class DriveDataStore
    {
        public DriveDataStore()
        {
        }

        /// <summary>
        /// Cached by GetGroupFunction; null means it was not yet fetched or the last fetch failed.
        /// </summary>
        public ICFunctionMonitorModel GroupFunc
        {
            get;
            set;
        }
        /// <summary>
        /// Cached by GetIcFunction under the same null rule as GroupFunc.
        /// </summary>
        public ICFunctionMonitorModel IcFunc
        {
            get;
            set;
        }

        /// <summary>
        /// ON/OFF値
        /// </summary>
        public DriveOperation.DriveOperationDisplayModel.OnOff? OnOff
        {
            get;
            set;
        }

        /// <summary>
        /// 運転モード値
        /// </summary>
        public DriveOperation.DriveOperationDisplayModel.Mode? Mode
        {
            get;
            set;
        }

        /// <summary>
        /// 運転モード値 ビル・ウォーターボムービ
        /// </summary>
        public DriveOperation.DriveOperationDisplayModel.ModeBuWh? ModeBuWh
        {
            get;
            set;
        }

        /// <summary>
        /// 設定温度値
        /// </summary>
        public double? Temp
        {
            get;
            set;
        }

        /// <summary>
        /// パターン毎温度
        /// </summary>
        public double[] TempEachPtn
        {
            get;set;
        }

        /// <summary>
        /// パターン毎温度を取得
        /// </summary>
        /// <param name="ptn">パターン 1~</param>
        public double GetTempByPtnNo(int ptn)
        {
            // Pattern numbers start at 1, so ptn 1 reads index 0; this throws if no per-pattern
            // temperatures were saved or if ptn is out of range.
            return TempEachPtn[ptn - 1];
        }


        /// <summary>
        /// 風量設定値
        /// </summary>
        public int? Fan
        {
            get;
            set;
        }
    }
}
