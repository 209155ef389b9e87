/*
 * Drives outdoor-unit LEV opening and compressor frequency operations. Each public method builds a
 * request string with MnetCommandsGenerator, sends it to the target address through the monitor
 * manager's Polling call, and parses the response string with MnetCommandsAnalyzer. LEV numbers
 * are turned into item codes by a fixed switch. The fixed or auto change condition is also turned
 * into an item code before the set request is built.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// OcLev画面用機能のクラス
    /// </summary>
    public class OcLevOperation
    {
        /// <summary>
        /// ON側のLEVレベルの最大値
        /// </summary>
        public const int MAX_LEV_LEVEL = 3000;

        /// <summary>
        /// OFF側のLEVレベルの最小値
        /// </summary>
        public const int MIN_LEV_LEVEL = 0;

        /// <summary>
        /// LEVの個数
        /// </summary>
        public const int LEV_COUNT = 11;

        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack"></param>
        public OcLevOperation(MainteToolNetLibrary mtNetPack)
        {
            // All requests go through this instance's MonManager, so calls share its polling
            // channel.
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// OC-Lev開度の取得を行う<br/>
        /// 取得したLev情報はアウトプットパラメータに格納される
        /// </summary>
        /// <param name="address">対象のOCのアドレス</param>
        /// <param name="levNo">Level No.</param>
        /// <param name="status">取得したLev情報格納</param>
        public MnetCommandAnalyzerResult MonitorOcLevData(int address, int levNo, out LevStatusModel status)
        {
            // A levNo outside 0 to 10 falls through to the compressor frequency code, so the
            // request then targets that item instead of a LEV.
            string MonitorKey = GetLevItemCode(levNo);
            string RequestCommand = MnetCommandsGenerator.OcLevMonReq(address, MonitorKey).RequestCommand;
            string ResponseCommand = _mtNetPack.MonManager.Polling(RequestCommand, address);
            // The same key is passed to the analyzer so it can pick that item out of the response;
            // status is filled by the analyzer.
            return MnetCommandsAnalyzer.OcLevMonReqRes(ResponseCommand, MonitorKey, out status);
        }

        /// <summary>
        /// LEV開度の出力を行う
        /// </summary>
        /// <param name="address">対象のOCのアドレス</param>
        /// <param name="levNo">Level No.</param>
        /// <param name="levLevel">Lev No.の値</param>
        /// <param name="isFixed">Lev No.を固定にする場合、<c>true</c></param>
        public bool SendOcLevData(int address, int levNo, int levLevel, bool isFixed)
        {
            string TargetKey = GetLevItemCode(levNo);
            // true selects the manual change-condition code, false the automatic one.
            string TargetCondition = GetLevFixedFlagItemCode(isFixed);
            string RequestCommand = MnetCommandsGenerator.SetOcLev(address, TargetKey, levLevel, TargetCondition).RequestCommand;
            string ResponseCommand = _mtNetPack.MonManager.Polling(RequestCommand, address);
            // Any analyzer result other than OK, including a failed or unexpected response,
            // becomes false.
            return MnetCommandsAnalyzer.OcLevSetRes(ResponseCommand) == MnetCommandAnalyzerResult.OK;
        }

        /// <summary>
        /// 負荷周波数監視を行う
        /// </summary>
        /// <param name="ocAddress">対象のOCアドレス</param>
        /// <param name="compFrequencyOperationModel"><see cref="CompFrequencyOperationModel"/> クラスオブジェクトの格納</param>
        /// <returns>負荷周波数監視の成功/失敗</returns>
        public bool CompFrequencyMonitor(int ocAddress, out CompFrequencyOperationModel compFrequencyOperationModel)
        {
            // Created first because the analyzer fills it by ref; the out parameter receives this
            // object even when the result is false.
            CompFrequencyOperationModel outPut = new CompFrequencyOperationModel();

            string MonitorKey = ResString.MonitorCommand_CompFrequency;
            string RequestCommand = MnetCommandsGenerator.CompFrequencyStatusMonReq(ocAddress, MonitorKey).RequestCommand;
            string ResponseCommand = _mtNetPack.MonManager.Polling(RequestCommand, ocAddress);
            var result = MnetCommandsAnalyzer.CompFrequencyStatusMonReqRes(ResponseCommand, MonitorKey, ref outPut);

            compFrequencyOperationModel = outPut;

            // True or false as returned by the response analyzer.
            return result;
        }

        /// <summary>
        /// 負荷周波数固定解除を行う
        /// </summary>
        /// <param name="ocAddress">対象のOCのアドレス</param>
        /// <param name="compFrequencyOperationModel"><see cref="CompFrequencyOperationModel"/> クラスのモデル格納</param>
        /// <returns></returns>
        public MnetCommandAnalyzerResult CompFrequencyFixReleased(int ocAddress, CompFrequencyOperationModel compFrequencyOperationModel)
        {
            // Only Frequency is read from the model; it is sent back with false as the last
            // argument.
            string RequestCommand = MnetCommandsGenerator.SetCompFrequency(ocAddress, compFrequencyOperationModel.Frequency, false).RequestCommand;
            string ResponseCommand = _mtNetPack.MonManager.Polling(RequestCommand, ocAddress);
            return MnetCommandsAnalyzer.CompFrequencyStatusSetRes(ResponseCommand);
        }

        /// <summary>
        /// LevNoとLev内部処理のitemCDを紐付け
        /// </summary>
        /// <param name="levNo"></param>
        /// <returns></returns>
        private string GetLevItemCode(int levNo)
        {
            // levNo n maps to OutdoorLev n+1, for example 0 to Lev01 and 10 to Lev11.
            switch (levNo)
            {
                case 0:
                    return ResString.MonitorCommand_OutdoorLev01;
                case 1:
                    return ResString.MonitorCommand_OutdoorLev02;
                case 2:
                    return ResString.MonitorCommand_OutdoorLev03;
                case 3:
                    return ResString.MonitorCommand_OutdoorLev04;
                case 4:
                    return ResString.MonitorCommand_OutdoorLev05;
                case 5:
                    return ResString.MonitorCommand_OutdoorLev06;
                case 6:
                    return ResString.MonitorCommand_OutdoorLev07;
                case 7:
                    return ResString.MonitorCommand_OutdoorLev08;
                case 8:
                    return ResString.MonitorCommand_OutdoorLev09;
                case 9:
                    return ResString.MonitorCommand_OutdoorLev10;
                case 10:
                    return ResString.MonitorCommand_OutdoorLev11;
                default:
                    return ResString.MonitorCommand_CompFrequency;
            }
        }

        /// <summary>
        /// LEVの変更方法を決める
        /// </summary>
        private string GetLevFixedFlagItemCode(bool isFixed)
        {
            // isFixed picks the manual code; otherwise the automatic code is returned.
            string value = "";
            if (isFixed)
            {
                value = ResString.MonitorCommand_OutdoorLevChangeCondManual;
            }
            else
            {
                value = ResString.MonitorCommand_OutdoorLevChangeCondAuto;
            }
            return value;
        }
    }

    /// <summary>
    /// Level 情報を格納するためのクラス
    /// </summary>
    public class LevStatusModel
    {
        /// <summary>
        /// 現在のLev値
        /// </summary>
        public int LevLevel;

        /// <summary>
        /// Lev値固定の可否
        /// </summary>
        public bool IsFixed;
    }
}
