/*
 * Reads and writes the contact-charge settings of one unit at a given address over the MonManager
 * polling channel. Each step sends one request command and checks and parses its answer before the
 * next request is sent. Reading first asks change ports 0 to 2 which IO numbers are in use, then
 * fetches the detail of each number: numbers below 101 become display-format models and the rest
 * become IO-data models. Writing runs the other way, sending the port membership of all three
 * ports first and then only the models flagged IsChanged. A shared cancel flag set through
 * SetCancel stops the reading paths between requests, but the write paths never look at it.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX {
    /// <summary>
    /// G50空調機接点料金機能対応の「通信処理クラス」
    /// </summary>
    public class FXMonitor {

        /// <summary>
        /// Source of MonManager, whose Polling sends a request command to the given address and
        /// returns the answer text; every caller except CheckUnitAttribute treats a null or empty
        /// answer as a failed exchange.
        /// </summary>
        private MainteToolNetLibrary MTNetPack { get; set; }
        /// <summary> 中止フラグ </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// インスタンスの生成
        /// </summary>
        /// <param name="mtNetPack"></param>
        public FXMonitor(MainteToolNetLibrary mtNetPack) {
            this.MTNetPack = mtNetPack;
        }

        /// <summary>
        /// MainMCのFX接点料金機能の情報を読込む
        /// </summary>
        /// <param name="address">読み込むアドレス</param>
        /// <param name="displayFormatList">表示形式</param>
        /// <param name="ioDataList">I/O情報</param>
        /// <returns></returns>
        public bool Monitor(int address,
                out List<FXDisplayFormatTable.Model> displayFormatList,
                out List<FXIODataTable.Model> ioDataList) {
            // Both lists are created up front so the out parameters are never null, even when the
            // port query fails and the method returns early.
            displayFormatList = new List<FXDisplayFormatTable.Model>();
            ioDataList = new List<FXIODataTable.Model>();

            bool isSuccess = false;
            List<int> ioNoList;
            // 変更ポートを問い合わせる
            isSuccess = MonitorChangePort(address, out ioNoList);
            if (!isSuccess)
                return isSuccess;

            // IO番号一覧から、詳細設定取得情報を設定する
            isSuccess = MonitorDetails(address, ioNoList, out displayFormatList, out ioDataList);
            // Sorting runs even when MonitorDetails failed, so the caller still gets the partly
            // read models in IO-number order while the return value reports the failure.
            displayFormatList.Sort(FXDisplayFormatTable.Model.SortIoNo);
            ioDataList.Sort(FXIODataTable.Model.SortIoNo);

            return isSuccess;
        }

        /// <summary>
        /// MainMCのFX接点料金機能の情報(IO情報のみ)を読込む
        /// </summary>
        /// <param name="address">読み込むアドレス</param>
        /// <param name="ioNoList">IO番号一覧</param>
        /// <param name="ioDataList">I/O情報</param>
        /// <returns></returns>
        /// <remarks>G-PCCC2差込み画面の表示形式の更新を実行するとき使用する</remarks>
        public bool Monitor(int address,
                out List<int> ioNoList,
                out List<FXIODataTable.Model> ioDataList) {
            ioNoList = new List<int>();
            ioDataList = new List<FXIODataTable.Model>();

            bool isSuccess = false;
            // 変更ポートを問い合わせる
            isSuccess = MonitorChangePort(address, out ioNoList);
            if (!isSuccess)
                return isSuccess;

            // When the ports report no IO numbers, the loop does nothing and the true from
            // MonitorChangePort is returned with an empty ioDataList.
            foreach (var ioNo in ioNoList) {
                if (this.IsCancel)
                    return false;

                // Only IO numbers 101 to 250 are read here; other numbers stay in ioNoList but get
                // no IO-data model. For example, ports reporting 5, 120 and 260 yield one model,
                // for 120.
                if (101 <= ioNo && ioNo <= 250) {
                    FXIODataTable.Model ioData;
                    isSuccess = MonitorDetails(address, ioNo, out ioData);
                    if (!isSuccess)
                        return isSuccess;
                    // Address is set from the argument after parsing so every kept model names the
                    // unit it was read from.
                    ioData.Address = address;
                    ioDataList.Add(ioData);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// アドレスの室内機に対して、中断状態に設定をする
        /// </summary>
        /// <param name="address"></param>
        /// <param name="isStart"></param>
        /// <param name="isBusy"></param>
        /// <returns></returns>
        public bool SetAHCSettingMode(
            int address,
            bool isStart,
            out bool isBusy) {

            bool isSuccess = false;
            // isBusy starts false so a missing answer (false, isBusy false) can be told apart from
            // an answer the unit rejected (false, isBusy true).
            isBusy = false;
            var req = MnetCommandsGenerator.AHCSetupFunctionModeSettingReq(address, isStart);
            string ans = MTNetPack.MonManager.Polling(req.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;

            isSuccess = MnetCommandsAnalyzer.AHCSetupFunctionModeSettingRes(ans);
            if (!isSuccess) {
                isBusy = true;
                return isSuccess;
            }

            return isSuccess;
        }

        /// <summary>
        /// MainMCのFX接点料金機能の情報を書込む
        /// </summary>
        /// <param name="address">書き込むアドレス</param>
        /// <param name="displayFormatList">表示形式</param>
        /// <param name="ioDataList">I/O情報</param>
        /// <returns></returns>
        public bool Set(int address,
            List<FXDisplayFormatTable.Model> displayFormatList,
            List<FXIODataTable.Model> ioDataList) {

            bool isSuccess = false;

            // すべての入力/出力のオン/オフの状態を書込む
            isSuccess = WriteIOData(address, displayFormatList, ioDataList);
            // Port membership is written before any detail, and a failure here stops the whole
            // write so no detail is sent for ports that were not updated.
            if (!isSuccess)
                return isSuccess;

            // 変更値のみ書込む
            if (0 < displayFormatList.Count) {
                // Sorting changes the caller's list in place, and the detail requests then go out
                // in ascending IO-number order.
                displayFormatList.Sort(FXDisplayFormatTable.Model.SortIoNo);
                isSuccess = WriteDisplayFormatChenged(address, displayFormatList);
            }
            // With an empty displayFormatList, isSuccess still holds the true from WriteIOData, so
            // this check only stops the run after a failed display-format write.
            if (!isSuccess)
                return isSuccess;

            // 変更値のみ書込む
            if (0 < ioDataList.Count) {
                ioDataList.Sort(FXIODataTable.Model.SortIoNo);
                isSuccess = WriteIODataChanged(address, ioDataList);
            }

            return isSuccess;
        }

        /// <summary>
        /// 中止
        /// </summary>
        /// <param name="isCancel"></param>
        public void SetCancel(bool isCancel) {
            // The flag stays set until this is called again with false; while it is true, each
            // read call returns false at its next check instead of sending its next request, and
            // Set is unaffected.
            this.IsCancel = isCancel;
        }

        /// <summary>
        /// 室内機の属性をチェックする
        /// </summary>
        /// <param name="address">チェックするアドレス</param>
        /// <returns>チェック結果</returns>
        public UnitAttributeResult CheckUnitAttribute(int address) {
            SessionInfo sInfo = MnetCommandsGenerator.UnitAtrMonReq(address);
            UnitAtrInfo info;
            // The raw answer goes straight to the analyzer, and its NG_NoAnswer result stands for
            // the no-answer case here instead of an empty-string check.
            var result = MnetCommandsAnalyzer.UnitAtrMonRes(MTNetPack.MonManager.Polling(sInfo.RequestCommand, address), out info);
            // A unit that does not answer is reported as not covered, not as an error, while any
            // other analyzer failure counts as a bad answer.
            if (result == MnetCommandAnalyzerResult.NG_NoAnswer) {
                return UnitAttributeResult.OK_NotCovered;
            } else if (result != MnetCommandAnalyzerResult.OK) {
                return UnitAttributeResult.NG_BadAnswer;
            }
            // A unit whose attribute code or model code differs from these values is also not
            // covered; only a matching unit has its spec version checked, and only version 1 gives
            // OK.
            if (info.AttributeCode != 0xB3 || info.KisyuCode != 0x02) {
                return UnitAttributeResult.OK_NotCovered;
            } else if(info.SpecVer != 1)
                return UnitAttributeResult.NG_VersionError;

            return UnitAttributeResult.OK;
        }

#region "private 以下PublicFunctionへ集約"

        /// <summary>
        /// 変更ポートを問い合わせる
        /// </summary>
        /// <param name="address">問い合わせる室内機のアドレス</param>
        /// <param name="ioNoList">IO番号リスト</param>
        /// <returns></returns>
        private bool MonitorChangePort(int address, out List<int> ioNoList) {
            bool isSuccess = false;
            ioNoList = new List<int>();

            // Ports 0, 1 and 2 are asked in turn and their IO numbers appended, so the list is
            // grouped by port; a cancel, empty answer or parse failure returns false with the
            // earlier ports' numbers already in ioNoList.
            for (int portNo = 0; portNo < 3; portNo++) {
                if (this.IsCancel)
                    return false;
                // FX 接点料金情報設定値‐変更ポート参照
                SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXPortChangeMonReq(address, portNo);
                string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                if (string.IsNullOrEmpty(ans))
                    return false;

                List<int> ioNoOnlyList;
                isSuccess = MnetCommandsAnalyzer.AHCFXPortChangeMonRes(ans, out ioNoOnlyList);
                if (!isSuccess)
                    return false;

                ioNoList.AddRange(ioNoOnlyList);
            }
            // Reached only after all three ports succeeded, so this is true.
            return isSuccess;
        }

        /// <summary>
        /// IO番号リストを元に入出力情報、表示形式情報に分類して取得する
        /// </summary>
        /// <param name="address"></param>
        /// <param name="ioNoList"></param>
        /// <param name="displayFormatList"></param>
        /// <param name="ioDataList"></param>
        /// <returns></returns>
        private bool MonitorDetails(int address, List<int> ioNoList,
                out List<FXDisplayFormatTable.Model> displayFormatList,
                out List<FXIODataTable.Model> ioDataList) {
            displayFormatList = new List<FXDisplayFormatTable.Model>();
            ioDataList = new List<FXIODataTable.Model>();

            // Starting at true makes an empty IO list a success with two empty lists.
            bool isSuccess = true;
            foreach (var ioNo in ioNoList) {
                // IO numbers below 101 are display-format items; every other number, including any
                // above 250, is read as IO data, unlike the IO-only Monitor overload.
                if (ioNo < 101) {
                    // 入力 または 出力一般項目
                    FXDisplayFormatTable.Model displayFormat = new FXDisplayFormatTable.Model();
                    // The overload is chosen by the out parameter's type; the first failure ends
                    // the loop and the lists keep only the items read so far.
                    isSuccess = MonitorDetails(address, ioNo, out displayFormat);
                    if (!isSuccess)
                        return isSuccess;
                    displayFormat.Address = address;
                    displayFormatList.Add(displayFormat);
                } else {
                    // 出力の項目 
                    FXIODataTable.Model ioData = new FXIODataTable.Model();
                    isSuccess = MonitorDetails(address, ioNo, out ioData);
                    if (!isSuccess)
                        return isSuccess;
                    ioData.Address = address;
                    ioDataList.Add(ioData);
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// FX 接点料金情報設定値詳細設定問い合わせ電文
        /// FX入出力レンジ設定値問い合わせ
        /// </summary>
        /// <param name="address">室内機アドレス</param>
        /// <param name="ioNo">設定値のIO番号</param>
        /// <param name="displayFormatData">表示形式(入/出力)一般項目情報</param>
        /// <returns>通信結果</returns>
        private bool MonitorDetails(int address, int ioNo,
            out FXDisplayFormatTable.Model displayFormatData) {
            // A fresh model is assigned first so the out parameter is set even on cancel or no
            // answer.
            displayFormatData = new FXDisplayFormatTable.Model();
            if (this.IsCancel)
                return false;

            SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXDetailSettingMonReq(address, ioNo);
            string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;
            bool isSuccess = MnetCommandsAnalyzer.AHCFXDetailSettingMonRes(
                    ans, out displayFormatData);
            if (!isSuccess) {
                return isSuccess;
            }


            // 監視種別：操作 かつ アナログ/デジタル設定：アナログの場合でのみ
            // 出力アナログ一般項目専用の機器指令番号を取得する
            if (displayFormatData.MonitorOperation != FXDisplayFormatTable.Model.MoniOpeEnum.Operation
                    || displayFormatData.AnalogDigital != FXDisplayFormatTable.Model.AnaDigiEnum.Analog) {
                // 出力デジタル一般項目 or 入力/出力異常項目
                return true;
            } else if (displayFormatData.CommandNo == 0) {
                // An analog operation item with CommandNo 0 needs no range data, so the detail
                // answer alone is the result. For example, Operation, Analog and CommandNo 5 goes
                // on to the range query, while Operation and Digital stops at the previous check.
                return true;
            }

            // FX 入出力レンジ設定値問い合わせ
            // 監視種別が種別[操作] ・アナログ/デジタルが[アナログ]・機器識別信号
            // 番号が0以外の場合
            if (this.IsCancel)
                return false;

            // The range answer is parsed by ref, so the analyzer works on the same model already
            // filled from the detail answer.
            sessionInfo = MnetCommandsGenerator.AHCFXRangeSettingMonReq(address, ioNo);
            ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;

            isSuccess = MnetCommandsAnalyzer.AHCFXRangeSettingMonRes(
                ans, ref displayFormatData);
            return isSuccess;
        }

        /// <summary>
        /// FX 接点料金情報設定値詳細設定問い合わせ電文
        /// </summary>
        /// <param name="address">室内機アドレス</param>
        /// <param name="ioNo">設定値のIO番号</param>
        /// <param name="ioData">I/O情報</param>
        /// <returns>通信結果</returns>
        private bool MonitorDetails(int address, int ioNo,
            out FXIODataTable.Model ioData) {
            // Sends the same detail request as the display-format overload, but the answer is
            // parsed into an IO-data model and no range query follows.
            ioData = new FXIODataTable.Model();
            if (this.IsCancel)
                return false;

            SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXDetailSettingMonReq(address, ioNo);
            string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;

            return MnetCommandsAnalyzer.AHCFXDetailSettingMonRes(
                    ans, out ioData);
        }

        /// <summary>
        /// FXポート変更設定変更要求電文
        /// FX各ポートIO番号表示形式設定専用要求電文
        /// </summary>
        /// <param name="address"></param>
        /// <param name="displayFormatList"></param>
        /// <param name="ioDataList"></param>
        /// <returns></returns>
        private bool WriteIOData(int address,
                List<FXDisplayFormatTable.Model> displayFormatList,
                List<FXIODataTable.Model> ioDataList) {
            bool isSuccess = false;

            // ポートの設定情報を送る
            List<bool> ioNoList = new List<bool>();
            // Port 0 is sent as 100 flags, one for each IO number from 1 to 100, each true when
            // displayFormatList holds a model with that IONo. For example, models with IONo 3 and
            // 7 give true at indexes 2 and 6 and false elsewhere.
            for (int ioNo = 1; ioNo <= 100; ioNo++) {
                FXDisplayFormatTable.Model displayFormat = displayFormatList.Find(a => a.IONo == ioNo);
                ioNoList.Add(displayFormat != null ? true : false);
            }
            SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXPortChangeReq(address, 0, ioNoList);
            string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;
            isSuccess = MnetCommandsAnalyzer.AHCFXPortChangeRes(ans);
            // Each port request must succeed before the next is sent, so a failure on port 1
            // leaves port 2 unwritten.
            if (!isSuccess) {
                return isSuccess;
            }

            ioNoList = new List<bool>();
            // Port 1 covers IO numbers 101 to 200 from ioDataList, with index 0 standing for 101.
            for (int ioNo = 101; ioNo <= 200; ioNo++) {
                FXIODataTable.Model ioData = ioDataList.Find(a => a.IONo == ioNo);
                ioNoList.Add(ioData != null ? true : false);
            }
            sessionInfo = MnetCommandsGenerator.AHCFXPortChangeReq(address, 1, ioNoList);
            ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;
            isSuccess = MnetCommandsAnalyzer.AHCFXPortChangeRes(ans);
            if (!isSuccess) {
                return isSuccess;
            }

            ioNoList = new List<bool>();
            // Port 2 covers 201 to 300, also from ioDataList; an IO-data model numbered 250 sets
            // index 49.
            for (int ioNo = 201; ioNo <= 300; ioNo++) {
                FXIODataTable.Model ioData = ioDataList.Find(a => a.IONo == ioNo);
                ioNoList.Add(ioData != null ? true : false);
            }
            sessionInfo = MnetCommandsGenerator.AHCFXPortChangeReq(address, 2, ioNoList);
            ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
            if (string.IsNullOrEmpty(ans))
                return false;
            return MnetCommandsAnalyzer.AHCFXPortChangeRes(ans);
        }

        /// <summary>
        /// 表示形式(入/出力)一般項目設定専用要求電文
        /// </summary>
        /// <param name="address"></param>
        /// <param name="displayFormatList"></param>
        /// <returns></returns>
        private bool WriteDisplayFormatChenged(int address,
                List<FXDisplayFormatTable.Model> displayFormatList) {
            foreach (var d in displayFormatList) {
                // Only models flagged IsChanged are sent, so unchanged ones cost no request.
                if (d.IsChanged) {

                    // 表示形式（入/出力）一般項目設定
                    SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXDetailSettingReq(address, d);
                    string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                    if (string.IsNullOrEmpty(ans))
                        return false;
                    bool isSuccess = MnetCommandsAnalyzer.AHCFXDetailSettingRes(ans);
                    if (!isSuccess) {
                        return isSuccess;
                    }

                    // 監視種別：操作 かつ アナログ/デジタル設定：アナログの場合でのみ
                    // レンジ設定値を書込む
                    if (d.MonitorOperation != FXDisplayFormatTable.Model.MoniOpeEnum.Operation
                            || d.AnalogDigital != FXDisplayFormatTable.Model.AnaDigiEnum.Analog) {
                        // An item that is not an analog operation needs only the detail request,
                        // so its flag is cleared here and no range data is written; unlike the
                        // read path, CommandNo is not checked before the range is written.
                        d.IsChanged = false;
                        continue;
                    }
                    sessionInfo = MnetCommandsGenerator.AHCFXRangeSettingReq(address, d);
                    ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                    if (string.IsNullOrEmpty(ans))
                        return false;
                    isSuccess = MnetCommandsAnalyzer.AHCFXRangeSettingRes(ans);
                    if (!isSuccess) {
                        return isSuccess;
                    }
                    // The flag is cleared only after both requests succeed, so after a failure the
                    // failing item and every later changed item still carry IsChanged, and a
                    // repeated Set resends only those details.
                    d.IsChanged = false;
                }
            }
            // Also returns true when no item is flagged as changed.
            return true;
        }

        /// <summary>
        /// ポート制御信号専用書込
        /// </summary>
        /// <param name="address"></param>
        /// <param name="ioDataList"></param>
        /// <returns></returns>
        private bool WriteIODataChanged(int address,
                List<FXIODataTable.Model> ioDataList) {
            // 表示形式（入/出力）一般項目設定
            foreach (var d in ioDataList) {
                // Each IO-data item takes a single detail request; as with display formats,
                // IsChanged is cleared only on success, so the failed item and later items stay
                // pending.
                if (d.IsChanged) {
                    // ポート制御信号専用要求電文
                    SessionInfo sessionInfo = MnetCommandsGenerator.AHCFXDetailSettingReq(address, d);
                    string ans = MTNetPack.MonManager.Polling(sessionInfo.RequestCommand, address);
                    if (string.IsNullOrEmpty(ans))
                        return false;
                    bool isSuccess = MnetCommandsAnalyzer.AHCFXDetailSettingRes(ans);
                    if (!isSuccess) {
                        return isSuccess;
                    }
                    d.IsChanged = false;
                }
            }
            return true;
        }
#endregion

        /// <summary>
        /// Outcomes of CheckUnitAttribute: OK for a matching unit at spec version 1, OK_NotCovered
        /// for no answer or a non-matching unit, NG_VersionError for a matching unit at another
        /// version, and NG_BadAnswer for any other analyzer failure.
        /// </summary>
        public enum UnitAttributeResult {
            OK,
            OK_NotCovered,
            NG_VersionError,
            NG_BadAnswer,
        }
    }
}
