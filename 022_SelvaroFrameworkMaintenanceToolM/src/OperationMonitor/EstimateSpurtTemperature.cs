/*
 * Computes a temperature value for indoor units and decides whether enough stable history exists
 * before it is used. Calc takes the gas, liquid and inlet temperatures, operating mode and on/off
 * state, either from a monitor table row, as strings or as parsed values. Each form converts its
 * input and passes it to the next. IsStabilizationWaiting replays stored monitoring cycles into a
 * private buffer, newest first, and requires every cycle back to the wait time to be calculable.
 * IsCalcUnit limits the feature to indoor units connected to outdoor units of certain model codes.
 */
using System;
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// スパート判定クラス
    /// </summary>
    public class EstimateSpurtTemperature
    {

        /// <summary>MtNetPack</summary>
        private MainteToolNetLibrary MtNetPack { get; set; }

        /// <summary>判定監視履歴テーブル</summary>
        MonitorDispTbl[][] _tmpDspTbls;

        /// <summary>判定対象系統名称</summary>
        public static string Caption { get { return English.IsEnglish ? DA.SPURT_TARGET_NAME_En : DA.SPURT_TARGET_NAME; } }

        /// <summary>経過待ち時間[分]</summary>
        public int StabilizationWaitTime { get; set; }

        /// <summary>OperationMonitorLibraryクラス</summary>
        private OperationMonitorLibrary MonLib { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EstimateSpurtTemperature(MainteToolNetLibrary mtNetPack, OperationMonitorLibrary monLib, int stabilizationWaitTime)
        {
            this.MtNetPack = mtNetPack;
            this.MonLib = monLib;
            this.StabilizationWaitTime = stabilizationWaitTime;

            // The buffer has one row per monitored unit address, in the same order as
            // MonLib.UnitAddress. It is filled with Clone() results of the current tables and then
            // reused as the target that GetOfflineData writes into.
            this._tmpDspTbls = new MonitorDispTbl[this.MonLib.UnitAddress.Length][];
            MonitorDispTbl[][] initMonDspTbl = this.MonLib.GetMonitorDispTbl(false);
            for (int a = 0; a < initMonDspTbl.GetLength(0); a++)
            {
                this._tmpDspTbls[a] = new MonitorDispTbl[initMonDspTbl[a].Length];
                for (int x = 0; x < initMonDspTbl[a].Length; x++)
                {
                    this._tmpDspTbls[a][x] = initMonDspTbl[a][x].Clone();
                }
            }
        }

        /// <summary>
        /// スパート判定対象ユニット判定
        /// </summary>
        /// <param name="adr">判定対象アドレス（IC）</param>
        /// <returns>対象ユニットか</returns>
        public bool IsCalcUnit(int adr)
        {
            // adr is used directly as an index into UnitAttributeInfo.
            var refAttr = this.MtNetPack.UnitAttributeInfo[adr];

            // IC以外はスパート判定非対応ユニット
            if (refAttr.AttributeCode != (int)AttributeCodes.IC) return false;

            // Looks up every OC unit connected to this IC. The IC qualifies if any of those units
            // has one of the four listed KisyuCode values.
            var connects = refAttr.ConnectInfo.UnitList.Where(a => a.AttributeCode == (int)AttributeCodes.OC).Select(a => this.UnitAttributeInfo(a));
            return connects.Any(a => a.KisyuCode == 162
                 || a.KisyuCode == 167
                 || a.KisyuCode == 169
                 || a.KisyuCode == 177);
        }

        /// <summary>
        /// CH判定
        /// </summary>
        /// <param name="dspTbl">監視表示テーブル</param>
        /// <param name="result">CH算出値</param>
        /// <returns>CH算出成否</returns>
        public bool Calc(MonitorDispTbl[] dspTbl, out double result)
        {
            result = 0;

            try
            {
                // First throws when an item is missing from the row; the catch turns that into a
                // false return. Items 2, 3 and 4 are passed as the gas, liquid and inlet
                // temperatures, item 12 as the mode and item 11 as the on/off state.
                var fsGasEntry = dspTbl.First(a => a.ItemNo == 2);
                var fsLiquidEntry = dspTbl.First(a => a.ItemNo == 3);
                var fsInletEntry = dspTbl.First(a => a.ItemNo == 4);
                var fsActMode = dspTbl.First(a => a.ItemNo == 12);
                var fsActOnOff = dspTbl.First(a => a.ItemNo == 11);

                // The string overload takes gas first, then liquid, then inlet.
                return Calc(fsGasEntry.ItemValue, fsLiquidEntry.ItemValue, fsInletEntry.ItemValue, fsActMode.ItemValue, fsActOnOff.ItemValue, out result);
            }
            catch { }

            return false;
        }

        /// <summary>
        /// CH判定
        /// </summary>
        /// <param name="gas">ガス管温度[℃]</param>
        /// <param name="liq">液管温度[℃]</param>
        /// <param name="inlet">吸込温度[℃]</param>
        /// <param name="mode">運転モード</param>
        /// <param name="onOff">運転OnOff</param>
        /// <returns>CH判定</returns>
        public bool Calc(string gas, string liq, string inlet, string mode, string onOff, out double result)
        {
            result = 0;

            try
            {
                double dGas, dLiq, dInlet;

                // Any temperature that does not parse as a double fails the whole calculation. The
                // mode and on/off text must also be keys in the converter tables.
                if (!double.TryParse(gas, out dGas)) return false;
                if (!double.TryParse(liq, out dLiq)) return false;
                if (!double.TryParse(inlet, out dInlet)) return false;
                if (string.IsNullOrEmpty(mode) || !CommandValueConverter.DriveModeConvTable.ContainKey(mode)) return false;
                if (string.IsNullOrEmpty(onOff) || !CommandValueConverter.DriveStateConvTable.ContainKey(onOff)) return false;
                eDriveState eonoff = CommandValueConverter.DriveStateConvTable.ToValue(onOff);
                eDriveMode emode = CommandValueConverter.DriveModeConvTable.ToValue(mode);
                
                return Calc(dGas, dLiq, dInlet, emode, eonoff, out result);
            }
            catch { }

            return false;
        }

        /// <summary>
        /// CH判定
        /// </summary>
        /// <param name="gas">ガス管温度[℃]</param>
        /// <param name="liq">液管温度[℃]</param>
        /// <param name="inlet">吸込温度[℃]</param>
        /// <param name="mode">運転モード</param>
        /// <param name="onOff">運転OnOff</param>
        /// <returns>CH判定</returns>
        public bool Calc(double gas, double liq, double inlet, eDriveMode mode, eDriveState onOff, out double result)
        {
            result = 0;

            // Only On, ForceOn and TestRun continue. Every other state returns false with result
            // 0.
            switch (onOff)
            {
                case eDriveState.On:
                case eDriveState.ForceOn:
                case eDriveState.TestRun:
                    break;
                default:
                    return false;
            }
            
            if (mode == eDriveMode.Cool || mode == eDriveMode.AutoCool)
            {
                // In cooling: gas 10, liquid 6 and inlet 25 give a basis of 8. Since 25 - 8 = 17
                // is not below 12, the result is 8 + 3 = 11. With inlet 14, 14 - 8 = 6 is below
                // 12, so the result is (8 + 14) / 2 = 11.
                result = calcChCooling(gas, liq, inlet, 12, 3);
            }
            else if (mode == eDriveMode.Heat || mode == eDriveMode.AutoHeat)
            {
                // In heating: gas 40, liquid 30 and inlet 20 give a basis of 35. Since 35 - 20 =
                // 15 is not below 5, the result is 35 - 3 = 32. With inlet 33, 35 - 33 = 2 is
                // below 5, so the result is 34.
                result = calcChHeating(gas, liq, inlet, 5, -3);
            }
            else
            {
                // Any other mode, such as fan or dry, is not calculated and returns false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// スパート判定値経過待ち状態
        /// </summary>
        /// <param name="adr">対象室内アドレス</param>
        /// <param name="nowTime">基準判定日時</param>
        /// <returns>経過待ち状態か</returns>
        public bool IsStabilizationWaiting(int adr, DateTime nowTime)
        {
            // 経過時間の設定が無ければ判定対象とする
            if (this.StabilizationWaitTime <= 0)
            {
                return false;
            }

            // This is the cut-off time: with a wait of 10 minutes and nowTime 12:30, cycles
            // stamped 12:20 or earlier end the wait.
            DateTime targetTime = nowTime.AddMinutes((-1) * this.StabilizationWaitTime);

            // Walks stored cycles backward from the cycle that matches nowTime down to cycle 1.
            // Cycle 0 is never read. Each pass overwrites _tmpDspTbls with that cycle's data.
            for (int i = this.MonLib.GetCycleNoFromTime(nowTime); i > 0; i--)
            {
                DateTime judgeTime = default(DateTime);
                if (!this.MonLib.GetOfflineData(i, ref judgeTime, ref this._tmpDspTbls))
                {
                    return true;   // データ取得失敗時は経過待ち
                }

                // Selects the row for adr, since buffer rows follow the order of
                // MonLib.UnitAddress.
                int idx = Array.IndexOf(this.MonLib.UnitAddress, adr);

                double result;
                // Any cycle in the window that cannot be calculated, for example because the unit
                // was off, keeps the unit waiting.
                if (!this.Calc(this._tmpDspTbls[idx], out result))
                {
                    return true;
                }

                // The cut-off is checked only after Calc succeeds, so the boundary cycle must
                // itself be calculable. Running out of cycles before reaching the cut-off also
                // returns true.
                if (targetTime >= judgeTime)
                {
                    return false;
                }
            }

            return true;
        }

        #region internal

        /// <summary>
        /// 冷房運転CH算出
        /// </summary>
        /// <param name="a">ガス管温度[℃]</param>
        /// <param name="b">液管温度[℃]</param>
        /// <param name="c">吸込温度[℃]</param>
        private static double calcChCooling(double a, double b, double c, double d, double e)
        {
            // 基準値 = (ガス管温度+液管温度)/2 とし、(吸込温度 - 基準値 < 12) ? (基準値 + 吸込温度)/2 : 基準値 + 3
            double basis = (a + b) / 2;
            // The cooling result is then raised to at least the liquid temperature b.
            double cand = ((c - basis) < d) ? ((basis + c) / 2) : (basis + e);

            if (b > cand)
            {
                cand = b;
            }

            return cand;
        }
        
        /// <summary>
        /// 暖房運転CH算出
        /// </summary>
        /// <param name="a">ガス管温度[℃]</param>
        /// <param name="b">液管温度[℃]</param>
        /// <param name="c">吸込温度[℃]</param>
        private static double calcChHeating(double a, double b, double c, double d, double e)
        {
            // 基準値 = (ガス管温度+液管温度)/2 とし、(基準値 - 吸込温度 < 5) ? (基準値 + 吸込温度)/2 : 基準値 - 3
            double basis = (a + b) / 2;
            // In heating, the candidate moves toward the inlet temperature when the basis is close
            // to it, and otherwise is the basis plus e, which is -3 in the caller.
            double cand = ((basis - c) < d) ? ((basis + c) / 2) : (basis + e);

            // The heating result is then lowered to at most the gas temperature a.
            if (a < cand)
            {
                cand = a;
            }

            return cand;
        }

        /// <summary>
        /// アドレスより対象ユニットを取得
        /// </summary>
        /// <param name="a">対象ユニットアドレス</param>
        /// <returns>対象アドレスのユニット情報</returns>
        private UnitAttribute UnitAttributeInfo(Units a)
        {
            // Indexes UnitAttributeInfo by the connected unit's Address.
            return this.MtNetPack.UnitAttributeInfo[a.Address];
        }
        #endregion
    }
}
