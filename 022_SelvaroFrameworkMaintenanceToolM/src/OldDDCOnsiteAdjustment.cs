/*
 * Sends monitor and control requests to a legacy DDC unit and turns the parsed replies into
 * display text. Each Send method follows the same path: a MnetCommandsGenerator call builds a
 * SessionInfo, its RequestCommand string and the address go to the Polling method of the
 * MonManager held by the library instance given to the constructor, and the polled reply goes to
 * the matching MnetCommandsAnalyzer method, which fills the out value and returns success. Several
 * Send methods then pass the parsed enum to a Get method that maps it to a Resources string, and
 * they return an empty string when parsing fails. The Get methods keep no state and can also be
 * called on their own. The library instance is the only state the class holds.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    using System;
    using System.Linq;
    using System.Text;
    using Selvaro.Framework.CommunicationEngine.Mnet;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
    using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

    /// <summary>
    /// 旧DDC現地調整クラス
    /// </summary>
    /// <remarks>
    /// DDC調整画面まわりのロジックを格納しているクラス
    /// </remarks>
    public class OldDDCOnsiteAdjustment
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolNetクラス</param>
        public OldDDCOnsiteAdjustment(MainteToolNetLibrary mtNetPack)
        {
            // No null check is made here, so passing null only surfaces later, when a Send method
            // reads MonManager and throws a NullReferenceException.
            this._mtNetPack = mtNetPack;
        }

        #endregion

        #region 定数

        #region 旧DDC現地調整関連

        /// <summary>
        /// 運転状態モニタ：停止
        /// </summary>
        public const int RUN_MODE_STOP = 0;

        /// <summary>
        /// 運転状態モニタ：運転
        /// </summary>
        public const int RUN_MODE_RUN = 1;

        #region 入力異常状態モニタ

        /// <summary>
        /// 入力異常状態モニタ_入力異常状態：異常コード1
        /// </summary>
        public const int INPUT_ABNORMALITY_CODE1 = 0x0110;

        /// <summary>
        /// 入力異常状態モニタ_入力異常状態：異常コード2
        /// </summary>
        public const int INPUT_ABNORMALITY_CODE2 = 0x0120;

        #endregion

        #endregion

        #endregion

        #region 変数

        #region ユーティリティ
        /// <summary>MainteToolNetLibraryインスタンス</summary>
        private MainteToolNetLibrary _mtNetPack;
        #endregion

        #endregion

        #region リソースボタン情報

        /// <summary>
        /// リソースボタン情報のための進捗モニタ
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="runOperation">運転状態</param>
        /// <param name="retStrCode">変換後の運転状態</param>
        /// <returns>判定OK/NG</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F317
        /// </remarks>
        public bool SendAirOperationStatusMonitor(int address, out OldDCOnsiteAdjusetmentModel.RunOperationKind runOperation, out string retStrCode)
        {
            // The request depends only on the target address; no other option is encoded.
            SessionInfo request = MnetCommandsGenerator.AirOperationStatusMonReq(
                 address);
            // Only the command string is used from the SessionInfo; the object itself is not kept
            // or passed on.
            string bytesString = request.RequestCommand;

            // The polled reply for this address goes straight to the analyzer, which sets
            // runOperation and reports whether the reply could be parsed.
            bool ret = MnetCommandsAnalyzer.AirOperationStatusMonRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out runOperation);

            if (ret)
            {
                // The text is the label of the button, which offers the opposite action, so it is
                // worked out by GetOperationButtonText rather than by a plain state name.
                retStrCode = this.GetOperationButtonText(runOperation);
                return ret;
            }
            
            // An out parameter must be assigned on every path, so failure yields an empty label
            // while runOperation keeps whatever the analyzer set.
            retStrCode = string.Empty;
            
            return ret;
        }

        /// <summary>
        /// モード状態情報モニタのREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="debugData">旧DDC16bitデバッグデータ</param>
        /// <returns>True：正常 False：異常</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F403
        /// </remarks>
        public bool SendDebugDataMonitor(int address, out DebugDataModel debugData)
        {
            // Unlike the other monitors, no text is built here; callers turn the returned model
            // into text with GetDebugDataMonitor.
            SessionInfo request = MnetCommandsGenerator.OldDebugDataMonReq(
                 address);
            string bytesString = request.RequestCommand;

            // The analyzer's result is returned unchanged and debugData is whatever it produced,
            // so callers should check the return value before using the model.
            return MnetCommandsAnalyzer.OldDebugDataMonRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out debugData);
        }

        /// <summary>
        /// 運転状態モニタのREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="runState">運転状態</param>
        /// <param name="retStrCode">変換後の運転状態</param>
        /// <returns>運転状態返却値</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F404
        /// </remarks>
        public bool SendAirOperationControlMonitor(int address, out OldDCOnsiteAdjusetmentModel.RunStateKind runState, out string retStrCode)
        {
            // As with the other monitors, the request carries only the address.
            SessionInfo request = MnetCommandsGenerator.AirOperationControlMonReq(
                 address);
            string bytesString = request.RequestCommand;

            bool ret = MnetCommandsAnalyzer.AirOperationControlMonRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out runState);

            if (ret)
            {
                // Stop and Run become their resource names, and any other value becomes the
                // not-valid text.
                retStrCode = this.GetRunStateText(runState);
                return ret;
            }

            retStrCode = string.Empty;

            return ret;
        }

        /// <summary>
        /// 入力異常状態モニタのREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="abnormality">異常コード（x10,0x20のどちらか）</param>
        /// <param name="retStrCode">変換後の稼働状態</param>
        /// <param name="retResResult">取得したデータが異常または正常ならその旨、無応答ならNoResponseを返す</param>
        /// <returns>正常応答：True 異常応答（無応答）状態：False</returns>
        public bool SendAbnormalityCodeMonitor(int address, OldDCOnsiteAdjusetmentModel.AbnormalityCodeKind abnormality, out string retStrCode, out OldDCOnsiteAdjusetmentModel.ResResultKind retResResult)
        {
            // The register number is fixed at 0, so the request is the same for abnormality 1 and
            // abnormality 2; the abnormality argument only changes how the reply is read.
            int registerNo = 0;
            AbnormalityCodeModel abnormalityCodeModel;

            SessionInfo req = MnetCommandsGenerator.AbnormalityCodeMonReq(address, registerNo);
            string bytesString = req.RequestCommand;

            bool ret = MnetCommandsAnalyzer.AbnormalityCodeMonRes(
                  _mtNetPack.MonManager.Polling(
                  bytesString, address), out abnormalityCodeModel);

            if (ret)
            {
                // A single reply gives both the text and the result, filtered by the requested
                // abnormality kind in GetInputAbnormalityStateText.
                retStrCode = this.GetInputAbnormalityStateText(out retResResult, abnormality, abnormalityCodeModel);      
            }
            else
            {
                // A failed poll or parse is reported as NoResponse, which keeps it apart from
                // None, used when a reply was parsed but its state is unknown.
                retResResult = OldDCOnsiteAdjusetmentModel.ResResultKind.NoResponse;
                retStrCode = string.Empty;
            }

            return ret;
        }

        /// <summary>
        /// 異常リセットのREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="resetReturn">異常リセット返却値</param>
        /// <returns>異常リセットのREQを送信する。</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F412
        /// </remarks>
        public bool SendResetAbnormality(int address, out OldDCOnsiteAdjusetmentModel.ReturnKind resetReturn)
        {
            // A fixed command number passed to the generator together with the address.
            const int CMD_NO = 0x8A;

            SessionInfo request = MnetCommandsGenerator.ResetAbnormalityReq(
                 address, CMD_NO);
            string bytesString = request.RequestCommand;

            // resetReturn holds only what the analyzer parsed, so it is meaningful only when this
            // returns true.
            return MnetCommandsAnalyzer.ResetAbnormalityRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out resetReturn);
        }

        /// <summary>
        /// 汎用入力モニタのREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="retStrCode">変換後の汎用入力</param>
        /// <param name="optionValue">汎用入力</param>
        /// <returns>True:正常 False:異常</returns>
        public bool SendGeneralPurposeInputMonitor(int address, out string retStrCode, out OldDCOnsiteAdjusetmentModel.OptionKind optionValue)
        {
            SessionInfo request = MnetCommandsGenerator.GeneralPurposeInputMonReq(
                 address);
            string bytesString = request.RequestCommand;

            bool ret = MnetCommandsAnalyzer.GeneralPurposeInputMonRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out optionValue);

            if (ret)
            {
                // OFF and ON map to their resource texts, and None or any other value maps to the
                // not-valid text.
                retStrCode = this.GetOptionText(optionValue);
                return ret;
            }

            retStrCode = string.Empty;

            return ret;
        }

        /// <summary>
        /// ＯＣ関連運転制御のREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="runMode">運転停止</param>
        /// <param name="controlReturn">返却値</param>
        /// <returns>Trueで成功、Falseで失敗</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F401
        /// </remarks>
        public bool SendOcOperationControl(int address, int runMode, out OldDCOnsiteAdjusetmentModel.ReturnKind controlReturn)
        {
            // runMode is passed through without checks; RUN_MODE_STOP (0) and RUN_MODE_RUN (1) are
            // the values defined for it in this class.
            SessionInfo request = MnetCommandsGenerator.OcOperationControlReq(
                 address, runMode);
            string bytesString = request.RequestCommand;

            return MnetCommandsAnalyzer.OcOperationControlRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out controlReturn);
        }

        /// <summary>
        /// 旧DDC空調インターロック運転制御のREQを送信する。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="runMode">運転/停止（停止＝0、運転＝1）</param>
        /// <param name="controlReturn">リターンコード</param>
        /// <returns>応答を受信した場合はTrue／受信しなかった場合はFalse</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F406
        /// </remarks>
        public bool SendAirInterlockingDeviceControl(int address, int runMode, out OldDCOnsiteAdjusetmentModel.ReturnKind controlReturn)
        {
            // Reqでターゲットアドレスを生成
            SessionInfo request = MnetCommandsGenerator.AirInterlockingDeviceControlReq(
                 address, runMode);
            // The same command string is used for polling; the address is passed again so the
            // reply is collected from the same unit.
            string bytesString = request.RequestCommand;

            // ポーリングを実行しRes情報を解析
            return MnetCommandsAnalyzer.AirInterlockingDeviceControlRes(
                _mtNetPack.MonManager.Polling(
                bytesString, address), out controlReturn);
        }
        #endregion

        #region 画面反映用メソッド

        /// <summary>
        /// モード状態情報モニタのデータを画面反映用の値に変換する。
        /// </summary>
        /// <param name="DebugData">16bitデバッグデータ</param>
        /// <param name="debugDataText">16bitデバッグデータテキスト</param>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F403
        /// </remarks>
        public void GetDebugDataMonitor(DebugDataModel DebugData, out DebugDataTextModel debugDataText)
        {
            // A fresh text model is created on each call and every one of its fields is assigned
            // below, so no value carries over from an earlier conversion.
            debugDataText = new DebugDataTextModel();

            // 停止→運転復帰方式
            switch (DebugData.PoweRecovery)
            {
                // In each of the following switches, None, or any integer cast to the enum outside
                // its named members, falls through to the shared not-valid text.
                case DebugDataModel.PoweRecoveryKind.ResumeAfterStop:
                    debugDataText.PoweRecoveryText = Resources.OldDDCOAdjustResumeAfterStop;  // 停止復帰
                    break;
                case DebugDataModel.PoweRecoveryKind.ResumeAfterState:
                    debugDataText.PoweRecoveryText = Resources.OldDDCOAdjustResumeAfterState;  // 状態監視
                    break;
                default:
                    debugDataText.PoweRecoveryText = Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外
                    break;
            }

            // COS監視時間
            switch (DebugData.COSMonitoringTime)
            {
                // The four named members map one to one to the four resource texts; the numeric
                // enum values 1 to 4 are codes, not times.
                case DebugDataModel.COSMonitoringTimeKind.TenSecond:
                    debugDataText.COSMonitoringTimeText = Resources.OldDDCOAdjustTenSecond;  // 10秒
                    break;
                case DebugDataModel.COSMonitoringTimeKind.OneMinute:
                    debugDataText.COSMonitoringTimeText = Resources.OldDDCOAdjustOneMinute;  // 1分
                    break;
                case DebugDataModel.COSMonitoringTimeKind.ThreeMinute:
                    debugDataText.COSMonitoringTimeText = Resources.OldDDCOAdjustThreeMinute;  // 3分
                    break;
                case DebugDataModel.COSMonitoringTimeKind.TenMinute:
                    debugDataText.COSMonitoringTimeText = Resources.OldDDCOAdjustTenMinute;  // 10分
                    break;
                default:
                    debugDataText.COSMonitoringTimeText = Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外
                    break;
            }

            // 入力異常状態監視／異常リセット
            switch (DebugData.ResetAbnormality)
            {
                // Stop and LevelInput are the only recognised reset methods.
                case DebugDataModel.ResetAbnormalityKind.Stop:
                    debugDataText.ResetAbnormalityText = Resources.OldDDCOAdjustStop;  // 停止
                    break;
                case DebugDataModel.ResetAbnormalityKind.LevelInput:
                    debugDataText.ResetAbnormalityText = Resources.OldDDCOAdjustLevelInput;  // レベル入力
                    break;
                default:
                    debugDataText.ResetAbnormalityText = Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外
                    break;
            }

            // SW27モード状態情報／コード設定モード情報モニ
            switch (DebugData.DispMode)
            {
                // DispMode distinguishes normal operation from the shipping check mode.
                case DebugDataModel.DispModeKind.Usual:
                    debugDataText.DispModeText = Resources.OldDDCOAdjustUsual;  // 通常
                    break;
                case DebugDataModel.DispModeKind.DeliverCheckMode:
                    debugDataText.DispModeText = Resources.OldDDCOAdjustDeliverCheckMode;  // 出荷チェック
                    break;
                default:
                    debugDataText.DispModeText = Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外
                    break;
            }

            // テストモード／COS時間設定
            switch (DebugData.SW35V)
            {
                // The SW35V value checked here is checked again further down, where CoseTimeSet
                // adds an extra line to the message.
                case DebugDataModel.SW35Kind.TestMode:
                    debugDataText.SW35VText = Resources.OldDDCOAdjustTestMode;  // テストモード
                    break;
                case DebugDataModel.SW35Kind.CoseTimeSet:
                    debugDataText.SW35VText = Resources.OldDDCOAdjustCoseTimeSet;  // COS時間設定
                    break;
                default:
                    debugDataText.SW35VText = Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外
                    break;
            }

            // 異常２入力／汎用入力のビット判定
            if ((DebugData.SW33OperationValue & 0x80) == 0x80)
            {
                // Bit 0x80 of the operation value selects common input; for example 0xC0 sets this
                // bit, so the common input text is shown.
                debugDataText.Abnormality2OrGeneralText = Resources.OldDDCOAdjustCommonInput;  // 共通入力
            }
            else
            {
                // With bit 0x80 clear, for example a value of 0x40, the input is shown as
                // abnormality 2 input.
                debugDataText.Abnormality2OrGeneralText = Resources.OldDDCOAdjustAbnormality2Input;  // 異常２入力
            }

            // 運転停止
            if ((DebugData.SW33OperationValue & 0x40) == 0x40)
            {
                // Bit 0x40 is independent of bit 0x80, and true in this flag means stopped, so
                // callers must read true as stopped; 0x40 or 0xC0 gives true, and 0x80 gives
                // false.
                debugDataText.RunOrStop = true;  // 停止
            }
            else
            {
                debugDataText.RunOrStop = false;  // 運転
            }

            // 設定ロジック
            StringBuilder sw30Message = new StringBuilder();
            // The base instruction always comes first, and each optional line is added after a
            // newline, so the message never begins or ends with a line break.
            sw30Message.Append(Resources.OldDDCOAdjustSW30VerifyAndSW30Set);
            // A line telling the user to turn SW35 off is added only when SW35 is in COS time
            // setting mode.
            if (DebugData.SW35V == DebugDataModel.SW35Kind.CoseTimeSet)
            {
                sw30Message.Append(Environment.NewLine);
                sw30Message.Append(Resources.OldDDCOAdjustSW35OffSW30Set);
            }
            // A difference between the operation value and the physical value adds a line asking
            // the user to verify the actual action; for example 0xC0 against 0x80 adds it, and
            // equal values do not.
            if (DebugData.SW33OperationValue != DebugData.SW33PhysicalValue)
            {
                sw30Message.Append(Environment.NewLine);
                sw30Message.Append(Resources.OldDDCOAdjustActionRealityVerify);
            }

            // The message can thus hold one, two or three lines, depending on the two checks
            // above.
            debugDataText.SWMessage = sw30Message.ToString();
        }

        /// <summary>
        /// 運転状態モニタのデータを画面反映用の値に変換する。
        /// </summary>
        /// <param name="runState">運転状態</param>
        /// <returns>運転状態テキスト</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F404
        /// </remarks>
        public string GetRunStateText(OldDCOnsiteAdjusetmentModel.RunStateKind runState)
        {
            // Only Stop and Run have texts; None and any out-of-range value give the not-valid
            // text.
            switch (runState)
            {
                case OldDCOnsiteAdjusetmentModel.RunStateKind.Stop:
                    return Resources.OldDDCOAdjustStop;  // 停止
                case OldDCOnsiteAdjusetmentModel.RunStateKind.Run:
                    return Resources.OldDDCOAdjustRun;  // 運転
                default:
                    return Resources.OldDDCOAdjustNotValid;   // ここに到達した場合のみ有効値外のため該当値なし
            }
        }

        /// <summary>
        /// リソースボタン文言を運転状態から作成する。
        /// </summary>
        /// <param name="runOperation">停止/試運転/設定復帰運転状態(1バイト)</param>
        /// <returns>リソースボタン文言</returns>
        public string GetOperationButtonText(OldDCOnsiteAdjusetmentModel.RunOperationKind runOperation)
        {
            // 停止状態、リソースは"運転"になる
            if (runOperation == OldDCOnsiteAdjusetmentModel.RunOperationKind.Stop)
            {
                // Only Stop gives the run label; every other state, including None, TrialRun and
                // SetBackRun, gives the stop label below.
                return Resources.OldDDCOAdjustRun;  // 運転
            }

            return Resources.OldDDCOAdjustStop;  // 停止
        }

        /// <summary>
        /// 入力異常状態モニタのデータを画面反映用の値に変換する。
        /// </summary>
        /// <param name="result">取得したデータが異常または正常ならその旨を返す</param>
        /// <param name="abnormality">異常コードの種類をAbnormality1,2から指定する</param>
        /// <param name="abnormalityCodeModel">異常情報</param>
        /// <returns>画面反映用値</returns>
        /// <remarks>
        /// 空調形式：旧DDC
        /// 仕様：F411
        /// </remarks>
        public string GetInputAbnormalityStateText(out OldDCOnsiteAdjusetmentModel.ResResultKind result, OldDCOnsiteAdjusetmentModel.AbnormalityCodeKind abnormality, AbnormalityCodeModel abnormalityCodeModel)
        {
            // The reply state decides the branch; the reply code is only looked at for the
            // Abnormality state.
            switch (abnormalityCodeModel.AbnormalityState)
            {
                // 正常状態
                case AbnormalityCodeModel.AbnormalityStateKind.Resume:
                    // A Resume state counts as normal whatever code the reply carries.
                    result = OldDCOnsiteAdjusetmentModel.ResResultKind.Normal;
                    return Resources.OldDDCOAdjustNormal;             // 正常

                // 異常状態
                case AbnormalityCodeModel.AbnormalityStateKind.Abnormality:
                    // The expected code follows the requested kind, and any kind other than
                    // AbnormalityCode1, None included, is checked against code 2 (0x0120).
                    int tempAbnormalityCode = 0;
                    if (abnormality == OldDCOnsiteAdjusetmentModel.AbnormalityCodeKind.AbnormalityCode1)
                    {
                        tempAbnormalityCode = INPUT_ABNORMALITY_CODE1;  // 異常コード1
                    }
                    else
                    {
                        tempAbnormalityCode = INPUT_ABNORMALITY_CODE2;  // 異常コード2
                    }

                    // A reply code of 256 counts as an error for either kind; otherwise the code
                    // must match the requested one, so with kind 1 a code of 0x0110 gives an error
                    // while 0x0120 gives normal.
                    if (abnormalityCodeModel.AbnormalityCode == tempAbnormalityCode || abnormalityCodeModel.AbnormalityCode == 256)
                    {
                        result = OldDCOnsiteAdjusetmentModel.ResResultKind.Abnormality;
                        return Resources.OldDDCOAdjustError;             // エラー
                    }
                    else
                    {
                        // 別の"異常"に関しては値の更新は行わない
                        result = OldDCOnsiteAdjusetmentModel.ResResultKind.Normal;
                        // An abnormal reply that belongs to the other input is shown as normal for
                        // this one.
                        return Resources.OldDDCOAdjustNormal;             // 正常
                    }

                // 該当値なし
                default:
                    // An unknown state returns None with an empty string rather than the not-valid
                    // text, so the display stays blank in this case.
                    result = OldDCOnsiteAdjusetmentModel.ResResultKind.None;
                    return "";
            }
        }
        /// <summary>
        /// オプション制御3画面・データ更新用関数
        /// </summary>
        /// <param name="optionValue">オプション情報</param>
        /// <returns>オプション状態テキスト</returns>
        public string GetOptionText(OldDCOnsiteAdjusetmentModel.OptionKind optionValue)
        {
            // Shares the fallback rule of the other text mappings: anything other than OFF or ON
            // becomes the not-valid text.
            switch (optionValue)
            {
                case OldDCOnsiteAdjusetmentModel.OptionKind.OFF:
                    return Resources.OldDDCOAdjustOFF;
                case OldDCOnsiteAdjusetmentModel.OptionKind.ON:
                    return Resources.OldDDCOAdjustON;
                // ここに到達した場合のみ有効値外のため該当値なし
                default:
                    return Resources.OldDDCOAdjustNotValid;
            }
        }

        #endregion
    }
}
