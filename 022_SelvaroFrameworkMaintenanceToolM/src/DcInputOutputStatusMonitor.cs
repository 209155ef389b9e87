/*
 * Polls a DC unit at a given address for its per-channel output state, input state and operation
 * times. Each request is built with MnetCommandsGenerator, sent through MonManager.Polling of the
 * library object given to the constructor, and parsed with MnetCommandsAnalyzer. Each method
 * returns the analyzer's success flag and leaves its out list null whenever it fails, so callers
 * must check the bool before touching the list.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class DcInputOutputStatusMonitor
    {
        /// <summary>
        /// Six channels, numbered 1 to 6 in requests; the same constant also sizes the output array
        /// passed to the analyzer.
        /// </summary>
        public const int MAX_CH_NUMBER = 6;
        private MainteToolNetLibrary _mtNetPack;

        public DcInputOutputStatusMonitor(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }


        /// <summary>
        /// DC Output操作情報要求,応答
        /// </summary>
        /// <param name="address"></param>
        /// <param name="outputStatusList"></param>
        /// <returns></returns>
        public bool SendDcOutputOperationMonitor(int address, out List<DcOperationOutputStatusModel> outputStatusList)
        {
            outputStatusList = null;

            // 送信コマンド
            string requestCmd = MnetCommandsGenerator.DcOutputOperationMonReq(address).RequestCommand;
            string respBuff = _mtNetPack.MonManager.Polling(requestCmd, address);

            // 該当CHの設定値を格納
            DcOperationOutputStatusModel[] outputStatus = new DcOperationOutputStatusModel[MAX_CH_NUMBER];
            for (int i = 0; i < outputStatus.Length; i++)
            {
                outputStatus[i] = new DcOperationOutputStatusModel();
            }
            bool result = MnetCommandsAnalyzer.DcOutputOperationMonReqRes(respBuff, ref outputStatus);

            if (result)
            {
                outputStatusList = new List<DcOperationOutputStatusModel>(outputStatus);
            }

            return result;
        }

        /// <summary>
        /// DC Input操作情報要求,応答
        /// </summary>
        /// <param name="address"></param>
        /// <param name="inputStatusList"></param>
        /// <returns></returns>
        public bool SendDcInputOperationMonitor(int address, out List<DcOperationInputStatusModel> inputStatusList)
        {
            inputStatusList = null;

            // 送信コマンド
            string requestCmd = MnetCommandsGenerator.DcInputOperationMonReq(address).RequestCommand;
            string respBuff = _mtNetPack.MonManager.Polling(requestCmd, address);

            // 該当CHの設定値を格納
            return MnetCommandsAnalyzer.DcInputOperationMonRes(respBuff, out inputStatusList);
        }

        /// <summary>
        /// DC 稼働時間変化
        /// </summary>
        /// <param name="address"></param>
        /// <param name="operationTimeList"></param>
        /// <returns></returns>
        public bool SendOperationTimeMonitor(int address, out List<DcOperationTimeModel>  operationTimeList)
        {
            operationTimeList = null;

            List<DcOperationTimeModel> operationTimeBuff = new List<DcOperationTimeModel>();

            // Two polls per channel, twelve in all. The first failed parse returns false at once,
            // so no partial list is handed out and later channels are not polled.
            for (int no = 1; no <= MAX_CH_NUMBER; no++)
            {
                string requestCmd;
                DcOperationTimeModel curModel = new DcOperationTimeModel();

                requestCmd = MnetCommandsGenerator.DcOperationTimeMonReq(address, DcOperationTimeModel.TimeCategory.OutputTime, no).RequestCommand;
                // OutputTime is a public field, which is what allows it to be passed by ref for
                // the analyzer to write; the same holds for InputTime below.
                if (! MnetCommandsAnalyzer.DcOperationTimeMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), ref curModel.OutputTime))
                {
                    return false;
                }

                requestCmd = MnetCommandsGenerator.DcOperationTimeMonReq(address,DcOperationTimeModel.TimeCategory.InputTime, no).RequestCommand;
                if (!MnetCommandsAnalyzer.DcOperationTimeMonRes(_mtNetPack.MonManager.Polling(requestCmd, address), ref curModel.InputTime))
                {
                    return false;
                }

                // Entries are added in channel order, so list index 0 holds channel 1 and index 5
                // holds channel 6.
                operationTimeBuff.Add(curModel);
            }

            operationTimeList = operationTimeBuff;

            return true;
        }
    }
}
