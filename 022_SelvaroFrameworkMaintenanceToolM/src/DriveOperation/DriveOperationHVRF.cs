/*
 * Reads and writes valve opening levels on the unit at a given address, one request and reply per
 * valve, through the monitoring manager of the supplied library. Each monitor method asks Polling
 * for one set number per valve; Polling builds a level-monitor request, sends it and parses the
 * level and fixed flag, returning null when parsing fails. Each setting method calls SendCommand
 * per valve, which sends a set-level command and judges success by the prefix of the reply. The
 * single-valve LEV setters record fixed levels in m_fixedLevInfo, keyed by valve number and then
 * address. ReleaseFixedLev later walks that record and resends every entry with the fixed flag
 * off.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using static Selvaro.Framework.LogManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// 駆動操作クラス(HVRF用)
    /// </summary>
    public class DriveOperationHVRF
    {
        #region [プロパティ]

        /// <summary>
        /// メンテナンスツール通信パック
        /// </summary>
        private MainteToolNetLibrary _mtNetPack { get; set; }

        #endregion [プロパティ]

        #region [モデルクラス]

        /// <summary>
        /// SV設定データクラスモデル
        /// </summary>
        public class SVSettingModel
        {
            /// <summary>
            /// MV設定開度レベル
            /// </summary>
            public int MVLevel { get; set; }
            /// <summary>
            /// FCV設定開度レベル
            /// </summary>
            public int FCVLevel { get; set; }
            /// <summary>
            /// 固定レベル設定有無
            /// </summary>
            public bool IsFixed { get; set; }
        }

        /// <summary>
        /// LEV設定データクラスモデル
        /// </summary>
        public class LEVSettingModel
        {
            /// <summary>
            /// 設定開度レベル
            /// </summary>
            public int Level { get; set; }
            /// <summary>
            /// 固定レベル設定有無
            /// </summary>
            public bool IsFixed { get; set; }
        }

        /// <summary>
        /// VB設定データクラスモデル
        /// </summary>
        public class VBSettingModel
        {
            /// <summary>
            /// 設定開度レベル
            /// </summary>
            public int Level { get; set; }
            /// <summary>
            /// 固定レベル設定有無
            /// </summary>
            public bool IsFixed { get; set; }
        }

        /// <summary>
        /// 弁監視応答データクラスモデル
        /// </summary>
        public class ValveSettingModel
        {
            /// <summary>
            /// 設定開度レベル
            /// </summary>
            public int Level { get; set; }
            /// <summary>
            /// 固定レベル設定有無
            /// </summary>
            public bool IsFixed { get; set; }
        }

        #endregion [モデルクラス]

        #region [フィールド]

        /// <summary>
        /// 固定レベル情報
        /// １ｓｔ：弁種別No
        ///   ２ｎｄ：アドレス, レベル値
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> m_fixedLevInfo = new Dictionary<int, Dictionary<int, int>>();

        #endregion [フィールド]

        #region [コンストラクタ]

        /// <summary>
        /// Every request in this class is sent through the MonManager of this library instance.
        /// </summary>
        public DriveOperationHVRF(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        #endregion [コンストラクタ]

        #region [パブリックメソッド]

        #region [送信 - 監視]

        #region [SV__SV/FCV__LEVEL__MON]

        /// <summary>
        /// SV監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="count">弁の数</param>
        /// <param name="retSVData">監視結果のSV情報(MV/FCV)</param>
        /// <returns>
        /// True：:監視成功
        /// False：監視失敗
        /// </returns>
        public bool SendMonitorSV(int addr, int count, out SVSettingModel[] retSVData)
        {
            // The array is sized before polling, so an early false return leaves the slots from
            // the failed valve onward null.
            retSVData = new SVSettingModel[count];

            // Valve i uses MV set number 49+i and FCV set number 33+i. For count 2 the polls run
            // 49, 33, 50, 34.
            int mvNo = 49;
            int fcvNo = 33;
            for (int i = 0; i < count; i++)
            {
                // MV
                ValveSettingModel retMvData = Polling(addr, mvNo);
                // Any failed poll ends the whole scan at once; the valves after it are not polled.
                if (retMvData == null)
                {
                    return false;
                }
                // FCV
                ValveSettingModel retFcvData = Polling(addr, fcvNo);
                if (retFcvData == null)
                {
                    return false;
                }

                // IsFixed is taken from the MV reply only; the fixed flag parsed from the FCV
                // reply is not copied.
                retSVData[i] = new SVSettingModel();
                retSVData[i].MVLevel = retMvData.Level;
                retSVData[i].IsFixed = retMvData.IsFixed;
                retSVData[i].FCVLevel = retFcvData.Level;

                // Both numbers advance together, so the MV and FCV of the same valve stay paired
                // by index.
                mvNo++;
                fcvNo++;
            }
            return true;
        }

        #endregion [SV__SV/FCV__LEVEL__MON]

        #region [LEV__LEVEL__MON]

        /// <summary>
        /// LEV監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="count">弁の数</param>
        /// <param name="retLEVData">監視結果のLEV情報</param>
        /// <returns>
        /// True：:監視成功
        /// False：監視失敗
        /// </returns>
        public bool SendMonitorLEV(int addr, int count, out LEVSettingModel[] retLEVData)
        {
            // As in SendMonitorSV, a failure returns false with the remaining slots still null.
            retLEVData = new LEVSettingModel[count];

            // LEV set numbers start at 1, so array index i maps to set number i+1.
            int levNo = 1;
            for (int i = 0; i < count; i++)
            {
                var ret = Polling(addr, levNo);
                if (ret == null)
                {
                    return false;
                }

                retLEVData[i] = new LEVSettingModel();
                retLEVData[i].Level = ret.Level;
                retLEVData[i].IsFixed = ret.IsFixed;

                levNo++;
            }
            return true;
        }

        /// <summary>
        /// LEV監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="levNo">LEVNo</param>
        /// <returns>
        /// LEV設定情報(NG時はnullを返却)
        /// </returns>
        public LEVSettingModel MonitorLEV(int addr, int levNo)
        {
            // This poll does not read or change m_fixedLevInfo; it only reports what the unit
            // replies.
            ValveSettingModel retLevData = Polling(addr, levNo);
            if (retLevData == null)
            {
                return null;
            }


            return new LEVSettingModel()
            {
                Level = retLevData.Level,
                IsFixed = retLevData.IsFixed,
            };
        }

        /// <summary>
        /// LEV監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="levNo">LEVNo</param>
        /// <returns>
        /// LEV設定情報(NG時はnullを返却)
        /// </returns>
        public LEVSettingModel MonitorLEV(int addr, eValveNo levNo)
        {
            // The enum value is used directly as the set number.
            return MonitorLEV(addr, (int)levNo);
        }

        #endregion [LEV__LEVEL__MON]

        #region [VB__VB(K1-K4)__LEVEL__MON]
        /// <summary>
        /// VB監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="count">弁の数</param>
        /// <param name="retVBData">監視結果のVB情報</param>
        /// <returns>
        /// True：:監視成功
        /// False：監視失敗
        /// </returns>
        public bool SendMonitorVB(int addr, int count, out VBSettingModel[] retVBData)
        {
            // A failed poll returns false and leaves this slot and the later ones null.
            retVBData = new VBSettingModel[count];

            // VB set numbers start at 128, so index i maps to set number 128+i.
            int vbNo = 128;
            for (int i = 0; i < count; i++)
            {
                var ret = Polling(addr, vbNo);
                if (ret == null)
                {
                    return false;
                }
                retVBData[i] = new VBSettingModel();
                retVBData[i].Level = ret.Level;
                retVBData[i].IsFixed = ret.IsFixed;

                vbNo++;
            }
            return true;
        }

        /// <summary>
        /// VB監視
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="vb">VB種別</param>
        /// <param name="retVBData">監視結果のVB情報</param>
        /// <returns></returns>
        public bool SendMonitorVB(int addr, eVBKind vb, out VBSettingModel retVBData)
        {
            // The out value is null whenever false is returned.
            retVBData = null;
            ValveSettingModel ret = Polling(addr, (int)vb);
            if (ret != null)
            {
                retVBData = new VBSettingModel();
                retVBData.Level = ret.Level;
                retVBData.IsFixed = ret.IsFixed;
                return true;
            }
            return false;
        }
        #endregion [VB__VB(K1-K4)__LEVEL__MON]

        #endregion [送信 - 監視]

        #region [送信 - 設定]

        #region [SV__SV/FCV__LEVEL__SET]

        /// <summary>
        /// SV設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="setSVData">設定SV情報</param>
        /// <param name="errMsg">エラーメッセージ(設定値異常のアドレスレベル)</param>
        /// <returns>
        /// True：設定成功
        /// False：設定失敗
        /// </returns>
        public bool SendSettingSv(int addr, SVSettingModel[] setSVData, out string errMsg)
        {
            // All valves are sent even after a failure; ret is the AND of every send, so one
            // failed send makes the whole call false.
            bool ret = true;
            StringBuilder sbMv = new StringBuilder();
            StringBuilder sbFcv = new StringBuilder();

            int mvNo = 49;
            int fcvNo = 33;

            // MV and FCV of each entry are sent with the same IsFixed flag. Valve i is written to
            // set numbers 49+i and 33+i, matching SendMonitorSV.
            for (int i = 0; i < setSVData.Length; i++)
            {
                // MV
                bool tmpret = SendCommand(addr, mvNo, setSVData[i].MVLevel, setSVData[i].IsFixed);
                if (!tmpret)
                {
                    // The failed valve is marked by a letter from its index, for example index 0
                    // gives 'a' and index 2 gives 'c', placed into the format string returned by
                    // tv.exb().
                    sbMv.Append(string.Format(tv.exb(), (char)('a' + i)));
                }
                // Using &= keeps ret false once any send has failed, while the loop still goes on
                // to the remaining valves.
                ret &= tmpret;
                // FCV
                tmpret = SendCommand(addr, fcvNo, setSVData[i].FCVLevel, setSVData[i].IsFixed);
                if (!tmpret)
                {
                    sbFcv.Append(string.Format(tv.exc(), (char)('a' + i)));
                }
                ret &= tmpret;

                mvNo++;
                fcvNo++;
            }

            // MV failures and FCV failures each go on their own line, MV first, and a group with
            // no failures adds no line.
            StringBuilder sb = new StringBuilder();
            if (sbMv.Length > 0)
            {
                sb.AppendLine(sbMv.ToString());
            }
            if (sbFcv.Length > 0)
            {
                sb.AppendLine(sbFcv.ToString());
            }

            // Every match of the pattern returned by tv.ewz() is removed from the message. errMsg
            // is assigned on every path, including when nothing failed.
            errMsg = Regex.Replace(sb.ToString(), tv.ewz(), "");
            return ret;
        }
        #endregion [SV__SV/FCV__LEVEL__SET]

        #region [LEV__LEVEL__SET]
        /// <summary>
        /// LEV設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="setLEVData">設定LEV情報</param>
        /// <param name="errMsg">エラーメッセージ(設定値異常のアドレスレベル)</param>
        /// <returns>
        /// True：設定成功
        /// False：設定失敗
        /// </returns>
        public bool SendSettingLev(int addr, LEVSettingModel[] setLEVData, out string errMsg)
        {
            bool ret = true;
            StringBuilder sb = new StringBuilder();

            // Index i is written to set number i+1, matching SendMonitorLEV.
            int levNo = 1;
            for (int i = 0; i < setLEVData.Length; i++)
            {
                // LEV
                bool tmpret = SendCommand(addr, levNo, setLEVData[i].Level, setLEVData[i].IsFixed);
                if (!tmpret)
                {
                    // Failures are marked by a digit character from the index, so index 0 gives
                    // '1' and index 1 gives '2'.
                    sb.Append(string.Format(tv.exa(), (char)('1' + i)));
                }
                ret &= tmpret;

                levNo++;
            }
            errMsg = Regex.Replace(sb.ToString(), tv.ewz(), "");
            return ret;
        }

        /// <summary>
        /// LEV設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="levNo">LEVNo</param>
        /// <param name="sendData">設定情報</param>
        /// <returns> True：設定成功 False：設定失敗 </returns>
        public bool SendSettingLev(int addr, int levNo, LEVSettingModel sendData)
        {
            // Only the single-valve LEV overloads record the fixed level, so valves set through
            // the other overloads are not released by ReleaseFixedLev.
            var ret = SendCommand(addr, levNo, sendData.Level, sendData.IsFixed);
            if (ret)
            {
                // The record is updated only after a successful send, so on failure it keeps
                // whatever state it had before.
                UpdateFixedLev(addr, levNo, sendData.Level, sendData.IsFixed);
            }
                
            return ret;
        }

        /// <summary>
        /// LEV設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="levNo">LEVNo</param>
        /// <param name="sendData">設定情報</param>
        /// <returns> True：設定成功 False：設定失敗 </returns>
        public bool SendSettingLev(int addr, eValveNo levNo, LEVSettingModel sendData)
        {
            // Goes through the int overload so the fixed-level record is updated as well.
            return SendSettingLev(addr, (int)levNo, sendData);
        }
        #endregion [LEV__LEVEL__SET]

        #region [VB__VB(K1-K4)__LEVEL__SET]
        /// <summary>
        /// VB設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="setVBData">設定VB情報</param>
        /// <param name="errMsg">エラーメッセージ(設定値異常のアドレスレベル)</param>
        /// <returns>
        /// True：設定成功
        /// False：設定失敗
        /// </returns>
        public bool SendSettingVB(int addr, VBSettingModel[] setVBData, out string errMsg)
        {
            bool ret = true;
            StringBuilder sb = new StringBuilder();

            // Index i is written to set number 128+i, matching SendMonitorVB. Unlike the single
            // LEV setter, nothing here touches the fixed-level record.
            int vbNo = 128;
            for (int i = 0; i < setVBData.Length; i++)
            {
                // VB
                bool tmpret = SendCommand(addr, vbNo, setVBData[i].Level, setVBData[i].IsFixed);
                if (!tmpret)
                {
                    // The failed valve is marked by a letter from its index, for example index 1
                    // gives 'b', placed into the format from tv.ewy().
                    sb.Append(string.Format(tv.ewy(), (char)('a' + i)));
                }
                ret &= tmpret;

                vbNo++;
            }
            errMsg = Regex.Replace(sb.ToString(), tv.ewz(), "");
            return ret;
        }

        /// <summary>
        /// VB設定
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="vb">VB種別</param>
        /// <param name="setVBData">設定VB情報</param>
        /// <returns> True：設定成功 False：設定失敗 </returns>
        public bool SendSettingVB(int addr, eVBKind vb, VBSettingModel setVBData)
        {
            // No fixed-level record is kept for this overload.
            return SendCommand(addr, (int)vb, setVBData.Level, setVBData.IsFixed);
        }
        #endregion [VB__VB(K1-K4)__LEVEL__SET]

        #endregion [送信 - 設定]

        #region [通信処理]

        /// <summary>
        /// ポーリング
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="setNo">SetNo</param>
        /// <returns>ポーリング結果</returns>
        private ValveSettingModel Polling(int addr, int setNo)
        {
            // The reply to the request is parsed for this same setNo. When parsing fails the
            // caller gets null, never a partly filled model.
            ValveSettingModel ret = new ValveSettingModel();
            // 実行要求
            string command = MnetCommandsGenerator.SvLevLevelMonReq(addr, setNo).RequestCommand;
            int outLevel;
            bool outIsFixed;
            // The send and the parse happen in one step; polRet is false whenever the analyzer
            // rejects the reply.
            bool polRet = MnetCommandsAnalyzer.SvLevLevelMonRes(_mtNetPack.MonManager.Polling(command, addr), setNo, out outLevel, out outIsFixed);
            if (!polRet)
            {
                return null;
            }
            ret.Level = outLevel;
            ret.IsFixed = outIsFixed;
            return ret;
        }

        /// <summary>
        /// コマンド送信
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="setNo">SetNo</param>
        /// <param name="curLevel">レベル</param>
        /// <param name="IsFixed">固定レベル有効</param>
        /// <returns>
        /// True：設定成功
        /// False：設定失敗
        /// </returns>
        private bool SendCommand(int addr, int setNo, int curLevel, bool IsFixed)
        {
            ValveSettingModel ret = new ValveSettingModel();
            // 実行要求
            string command = MnetCommandsGenerator.SetSvLevLevel(addr, setNo, curLevel, IsFixed).RequestCommand;
            // The raw reply is wrapped in an MnetCommand, and its string form is what the prefix
            // check below reads.
            MnetCommand com = new MnetCommand(_mtNetPack.MonManager.Polling(command, addr));

            // 応答チェック
            return com.ToString().StartsWith(tv.ewx());
        }
        #endregion [通信処理]

        #region [内部メソッド]

        /// <summary>
        /// 固定LEV情報更新
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="valveNo">弁No</param>
        /// <param name="level">設定レベル</param>
        /// <param name="isfixed">固定LEV設定状態</param>
        public void UpdateFixedLev(int addr, int valveNo, int level, bool isfixed)
        {
            // Callers outside this class can use this to add or remove entries in the same record
            // that ReleaseFixedLev walks.
            UpdateFixedLev(m_fixedLevInfo, addr, valveNo, level, isfixed);
        }

        /// <summary>
        /// 固定LEV情報更新
        /// </summary>
        /// <param name="fixedLevInfo">固定レベル情報</param>
        /// <param name="addr">アドレス</param>
        /// <param name="valveNo">弁No</param>
        /// <param name="level">設定レベル</param>
        private void UpdateFixedLev(Dictionary<int, Dictionary<int, int>> fixedLevInfo, int addr, int valveNo, int level, bool isfixed)
        {
            // 未定義なら作る
            if (!fixedLevInfo.ContainsKey(valveNo))
            {
                // The inner map is created even when isfixed is false. Clearing every address of a
                // valve therefore leaves an empty map under that valve number.
                fixedLevInfo[valveNo] = new Dictionary<int, int>();
            }
            // Example: fixed level 5 for valve 2 at address 10 stores [2][10]=5. A later unfixed
            // write for the same pair removes key 10, and removing an absent address does nothing.
            if (isfixed)
            {
                // アドレスキーがなければ新規作成、あれば上書き
                fixedLevInfo[valveNo][addr] = level;
            }
            else
            {
                // 固定LEV無効は取り除く
                fixedLevInfo[valveNo].Remove(addr);
            }
        }

        #endregion [内部メソッド]

        #region [固定レベル関連]

        /// <summary>
        /// UnlockAll only delegates to ReleaseFixedLev.
        /// </summary>
        public void UnlockAll()
        {
            ReleaseFixedLev();
        }

        /// <summary>
        /// Each recorded valve is sent at its recorded level with the fixed flag off.
        /// </summary>
        public void ReleaseFixedLev()
        {
            // FixedLevInfoのコピーを作成して、オリジナルを変更しながら削除処理する。
            foreach (var valve in m_fixedLevInfo.ToArray())
            {
                // ValveNo
                int valveNo = valve.Key;
                // 0：アドレス，1：レベル
                foreach (var lev in valve.Value.ToArray())
                {
                    int addr = lev.Key;
                    // This goes through the int SendSettingLev overload. A successful send calls
                    // UpdateFixedLev with isfixed false, which removes this address from the live
                    // record while the loops walk array copies. A failed send leaves the entry in
                    // place, so a later call tries it again.
                    this.SendSettingLev(addr, valveNo, new LEVSettingModel { Level = lev.Value, IsFixed = false });
                }
            }
        }
        #endregion [固定レベル関連]

        #endregion [パブリックメソッド]
    }
}
