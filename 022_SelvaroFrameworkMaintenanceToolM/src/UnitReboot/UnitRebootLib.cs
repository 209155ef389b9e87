/*
 * Identifies which units can be rebooted and sends them delayed reboot commands, one address at a
 * time. Both passes first clear three shared lists, then sort each address into the target,
 * non-target or communication-failure list. Callers read those lists through the properties after
 * the call returns. The identify pass uses separate Transmit and Receive calls, while the reboot
 * and power-recovery requests each use a single Polling call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitReboot 
{
    /// <summary>
    /// 室外機機器再起動ライブラリ
    /// </summary>
    public class UnitRebootLib
    {
        #region メンバー変数
        /// <summary>
        /// The properties hand these lists out by reference, so a caller that keeps one sees it
        /// emptied and refilled by the next pass.
        /// </summary>
        private List<int>  m_tagetUnitAdrs    = new List<int>();  //再起動対象アドレスリスト
        private List<int>  m_notTagetUnitAdrs = new List<int>();  //再起動非対象アドレスリスト
        private List<int>  m_errorUnitAdrs    = new List<int>();  //通信失敗アドレスリスト
        /// <summary>
        /// Transmit must return ACK_RCV for a request to count as sent, and Receive returns
        /// ANS_WAITING while the answer is still pending.
        /// </summary>
        private readonly int ACK_RCV          = 1;                //ACK受信状態
        private readonly int ANS_WAITING      = 99999;            //ANS待ち状態
        private MainteToolNetLibrary m_mtLib;                     //MainteToolNetLibraryのインスタンス
        #endregion メンバー変数

        #region コンストラクタ
        /// <summary>インスタンスを初期化する</summary>
        /// <param name="mtLib">MainteToolNetLibraryのインスタンス</param>
        public UnitRebootLib(MainteToolNetLibrary mtLib)
        {
            m_mtLib = mtLib;
        }
        #endregion コンストラクタ

        #region プロパティ
        /// <summary>再起動対象アドレスリスト</summary>
        public List<int> TargetUnitAdrs
        {
            get { return m_tagetUnitAdrs; }
        }

        /// <summary>再起動非対象アドレスリスト</summary>
        public List<int> NotTargetUnitAdrs
        {
            get { return m_notTagetUnitAdrs; } 
        }

        /// <summary>通信失敗アドレスリスト</summary>
        public List<int> ErrorUnitAdrs
        {
            get { return m_errorUnitAdrs; } 
        }

        /// <summary>
        /// MNC接続かどうか
        /// </summary>
        public bool IsConnectMNC
        {
            get { return m_mtLib.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.MnConverter; }
        }
        #endregion プロパティ

        #region パブリックメソッド
        /// <summary>機能識別モニタ処理</summary>
        public void GetRebootTargetUnit(IEnumerable<int> targetAdrs,System.Action<Int32> monitorCallback)
        {
            this.m_ClearLists();

            bool isTargetUnit;
            UInt32 counter = 0;
            // Each list keeps the input order, and an address with no usable reply goes to
            // ErrorUnitAdrs instead of either result list.
            foreach (int adr in targetAdrs)
            {
                if (this.m_FunctionIdentifyMon(adr, out isTargetUnit)) 
                {
                    if (isTargetUnit) 
                    {
                        this.m_tagetUnitAdrs.Add(adr);
                    }
                    else
                    {
                        this.m_notTagetUnitAdrs.Add(adr);
                    }
                }
                else
                {
                    this.m_errorUnitAdrs.Add(adr);
                }
                counter++;

                // The counter is divided as a double, so 1 of 3 gives 33 and 3 of 3 gives 100. An
                // empty sequence never reaches this line, so there is no division by zero.
                var percent = (Int32)((Double)(counter / (Double)targetAdrs.Count()) * 100);
                monitorCallback.Invoke(percent);
            }
        }

        /// <summary>機器再起動処理</summary>
        public void RebootUnit(IEnumerable<int> targetAdrs)
        {
            this.m_ClearLists();

            bool delayMinute;
            // Delays count down by DELAY_SPAN per address: with three addresses the first gets 9,
            // the second 6 and the last 3.
            int  delaySecond = (targetAdrs.Count() * UnitRebootLib.DELAY_SPAN);
            foreach (int adr in targetAdrs)
            {
                // A true flag puts the address in TargetUnitAdrs and a false one in
                // NotTargetUnitAdrs. The delay still shrinks after a failed exchange.
                if (this.m_UnitReboot(adr, delaySecond, out delayMinute)) 
                {
                    if (delayMinute) 
                    {
                        this.m_tagetUnitAdrs.Add(adr);
                    }
                    else
                    {
                        this.m_notTagetUnitAdrs.Add(adr);
                    }
                }
                else
                {
                    this.m_errorUnitAdrs.Add(adr);
                }
                delaySecond -= UnitRebootLib.DELAY_SPAN;
            }
        }

        /// <summary>機能識別結果を元に、電源を復旧できるかの確認を行います。</summary>
        /// <param name="adr">電源確認命令送信対象アドレス</param>
        /// <returns>true:Normal  false:Error</returns>
        public bool PowerRecovery(int adr)
        {
            // Returns only whether the attribute-monitor reply passes the response check. The
            // reply contents are not kept, and the buffer is cleared whatever the check returned.
            var sessionInfoUnitPowerStatus = MnetCommandsGenerator.UnitAtrMonReq(adr);
            
            bool result = MnetCommandsAnalyzer.UnitAtrMonRes_RspCheck(
                this.m_mtLib.MonManager.Polling(sessionInfoUnitPowerStatus.RequestCommand, adr, false));
            
            this.m_mtLib.MonManager.ClearRxBuffer(adr);

            return result;
        }
        #endregion パブリックメソッド

        #region プライベートメソッド
        /// <summary>再起動・再起動可能室外機の確認対象リストをクリア</summary>
        private void m_ClearLists()
        {
            m_tagetUnitAdrs.Clear();
            m_notTagetUnitAdrs.Clear();
            m_errorUnitAdrs.Clear();
        }

        /// <summary>機能識別モニタ</summary>
        /// <param name="adr">機能識別モニタ対象アドレス</param>
        /// <param name="isTargetUnit">再起動対象機器かどうかのフラグ</param>
        private bool m_FunctionIdentifyMon(int adr, out bool isTargetUnit)
        {
            isTargetUnit = false;
            //機能識別モニタ送信
            var sessionInfoReq = MnetCommandsGenerator.FunctionIdentificationMonReq(adr);
            // Any result other than ACK_RCV returns false before receiving, so the receive buffer
            // is not cleared on this path.
            if (this.m_mtLib.MonManager.Transmit(sessionInfoReq.RequestCommand,adr, false) != this.ACK_RCV)
            {
                return false;
            }

            //機能識別モニタ受信
            string receiveData;
            int receiveCode;
            // The loop repeats for as long as Receive reports ANS_WAITING.
            do
            {
                receiveCode = this.m_mtLib.MonManager.Receive(adr, out receiveData);
            } while (receiveCode == this.ANS_WAITING);

            // A negative code means failure, while zero and positive codes other than ANS_WAITING
            // go on to parsing.
            if (receiveCode < 0)
            {
                return false;
            }

            // isTargetUnit is set here by the analyzer. Every earlier return leaves it false.
            bool result = MnetCommandsAnalyzer.FunctionIdentificationMonRes(receiveData, out isTargetUnit);
            this.m_mtLib.MonManager.ClearRxBuffer(adr);

            return result;
        }

        /// <summary>機器再起動送信</summary>
        /// <param name="adr">機器再起動送信対象アドレス</param>
        /// <param name="delaySecond">再起動遅延時間</param>
        /// <param name="rebootTarget">再起動対象機器かどうかのフラグ</param>
        private bool m_UnitReboot(int adr, int delaySecond, out bool rebootTarget)
        {
            var sessionInfo = MnetCommandsGenerator.RebootCommandReq(adr, delaySecond);
            // One Polling call sends the request and returns the reply, and the analyzer both
            // judges it and sets rebootTarget.
            bool result = MnetCommandsAnalyzer.RebootCommandRes(
                this.m_mtLib.MonManager.Polling(sessionInfo.RequestCommand, adr, false), out rebootTarget);
            this.m_mtLib.MonManager.ClearRxBuffer(adr);

            return result;
        }
        #endregion プライベートメソッド

        /// <summary>
        /// 機器再起動までの遅延時間。リトライ考慮分も含む
        /// </summary>
        public static readonly int DELAY_SPAN = 3;
    }
}
