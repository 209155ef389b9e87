/*
 * Reads and sets the outdoor unit's six LEV openings and its compressor frequency by polling the
 * network through the supplied library's MonManager. Each operation builds a request with
 * MnetCommandsGenerator, sends it with Polling and decodes the reply with MnetCommandsAnalyzer.
 * MonitorLEV returns the indices of manually fixed LEVs, and these indices are the form
 * SetFixedReleaseLev expects. GetTargetOcUnit picks the outdoor unit to control from a list of
 * addresses.
 */
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// LEV操作、圧縮機周波数操作クラス
    /// </summary>
    public class CompFrequencyOperation
    {
        /// <summary>LEV数</summary>
        public readonly int LEV_COUNT;

        /// <summary>LEVコード</summary>
        public readonly string[] LEV_CODE;

        /// <summary>MtNetPack</summary>
        private MainteToolNetLibrary MtNetPack { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MtNetPack</param>
        public CompFrequencyOperation(MainteToolNetLibrary mtNetPack)
        {
            // LEV_COUNT must equal the length of LEV_CODE, because MonitorLEV indexes LEV_CODE
            // from 0 to LEV_COUNT - 1.
            this.LEV_COUNT = 6;
            this.LEV_CODE = new string[6]
            {
                DA.ADR_10867,
                DA.ADR_10868,
                DA.ADR_10869,
                DA.ADR_10870,
                DA.ADR_10871,
                DA.ADR_10872,
            };
            this.MtNetPack = mtNetPack;
        }

        /// <summary>
        /// PI制御圧縮機選択判定
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <returns>判定</returns>
        public bool CheckIsTargetOcUnit(int address)
        {
            bool nRet = false;
            // Only addresses 51 to 100 are tested. Any other address returns false without reading
            // UnitAttributeInfo, and an address inside the range must also have an OC attribute.
            if ((address >= 51) && (address <= 100))
            {
                if (this.MtNetPack._unitInfoManager.UnitAttributeInfo[address].AttributeCode == (int)AttributeCodes.OC)
                {
                    nRet = true;
                }
            }

            return nRet;
        }

        /// <summary>
        /// 対象室外ユニット取得
        /// </summary>
        /// <param name="addressList">アドレスリスト</param>
        /// <returns>室外ユニットアドレス</returns>
        public int GetTargetOcUnit(int[] addressList)
        {
            // Returns 999 when no address qualifies, including for an empty array. The first match
            // in array order wins: for [12, 55, 60] with 55 and 60 both OC units, the result is
            // 55.
            int retAdr = 999;
            for (int i = 0; i < addressList.Length; i++)
            {
                if (this.CheckIsTargetOcUnit(addressList[i]))
                {
                    retAdr = addressList[i];
                    break;
                }
            }
            return retAdr;
        }

        /// <summary>
        /// LEV開度設定状態監視
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="levStatus">LEV開度設定状態</param>
        /// <param name="fixedLevNumList">自動設定を除いたLEVのインデックス配列</param>
        /// <returns>監視成否</returns>
        public bool MonitorLEV(int address, out LevStatusModel[] levStatus, out int[] fixedLevNumList)
        {
            List<int> tFixedLevNum = new List<int>();
            levStatus = new LevStatusModel[this.LEV_COUNT];
            bool isSuccess = true;

            for (int i = 0; i < this.LEV_COUNT; i++)
            {
                // One poll is sent per LEV, in LEV_CODE order. Each reply is decoded with the same
                // code so the status lands in the matching slot.
                string Res = this.MtNetPack.MonManager.Polling(
                    MnetCommandsGenerator.OcLevMonReq(address, this.LEV_CODE[i]).RequestCommand, address);

                string unitType = "";
                // The &= keeps isSuccess false after the first failed reply, but polling still
                // continues for the remaining LEVs, so levStatus can hold a mix of decoded and
                // undecoded entries.
                isSuccess &= MnetCommandsAnalyzer.OcLevMonReqRes(Res, this.LEV_CODE[i],
                    out levStatus[i], out unitType);
            }

            // Fixed LEVs are collected only when every reply decoded. After any failure,
            // fixedLevNumList is empty.
            if (isSuccess)
            {
                for (int i = 0; i < this.LEV_COUNT; i++)
                {
                    // 手動
                    if (levStatus[i].IsFixed)
                    {
                        tFixedLevNum.Add(i);
                    }
                }
            }

            // The array holds LEV indices 0 to 5, not codes. For example, if LEVs 1 and 4 are
            // manual, the result is [1, 4].
            fixedLevNumList = tFixedLevNum.ToArray().Clone() as int[];

            return isSuccess;
        }

        /// <summary>
        /// 室外LEV開度開放設定要求
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="targetLevNoList">対象LEV番号リスト</param>
        /// <returns>設定結果</returns>
        public MnetCommandAnalyzerResult SetFixedReleaseLev(int address, int[] targetLevNoList)
        {
            MnetCommandAnalyzerResult isSuccess = MnetCommandAnalyzerResult.OK;

            // Each entry is an index into LEV_CODE and must be 0 to 5. An empty array sends
            // nothing and returns OK.
            for (int i = 0; i < targetLevNoList.Length; i++)
            {
                // Each LEV gets a release-open setting: value 0 with DA.LEV_RELEASE_OPEN.
                string Res = this.MtNetPack.MonManager.Polling(
                    MnetCommandsGenerator.SetOcLev(address, this.LEV_CODE[targetLevNoList[i]], 0, DA.LEV_RELEASE_OPEN).RequestCommand,
                    address, false);

                // The returned value is the bitwise OR of OK and every reply's result.
                isSuccess |= MnetCommandsAnalyzer.OcLevSetRes(Res);
            }

            return isSuccess;
        }

        /// <summary>
        /// 圧縮機周波数状態監視
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="compFrequencyStatus">圧縮機周波数制御状態</param>
        /// <returns>監視成否</returns>
        public bool MonitorCompFrequency(int address, out CompFrequencyOperationModel compFrequencyStatus)
        {
            // The out value stays null unless the reply decodes successfully, so callers must
            // check the return value before using it.
            compFrequencyStatus = null;
            CompFrequencyOperationModel model = new CompFrequencyOperationModel();
            
            bool isSuccess = MnetCommandsAnalyzer.CompFrequencyStatusMonReqRes(
                this.MtNetPack.MonManager.Polling(
                MnetCommandsGenerator.CompFrequencyStatusMonReq(address, DA.ADR_9299).RequestCommand, address), DA.ADR_9299, ref model);

            if (isSuccess)
            {
                compFrequencyStatus = model;
            }

            return isSuccess;
        }

        /// <summary>
        /// 周波数送信
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="compFrequencyStatus">周波数情報</param>
        /// <returns>送信成否</returns>
        public MnetCommandAnalyzerResult SendCompFrequency(int address, CompFrequencyOperationModel compFrequencyStatus)
        {
            // compFrequencyStatus must not be null; its Frequency and IsFixed values go straight
            // into the set command.
            return MnetCommandsAnalyzer.CompFrequencyStatusSetRes(
                this.MtNetPack.MonManager.Polling(
                    MnetCommandsGenerator.SetCompFrequency(address, compFrequencyStatus.Frequency, compFrequencyStatus.IsFixed).RequestCommand, address));
        }
    }
}
