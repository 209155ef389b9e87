/*
 * Sends a capacity save value to one M-NET unit and reports whether the unit's reply counts as
 * success. SendSetting builds the request with MnetCommandsGenerator, polls the unit through the
 * shared MainteToolNetLibrary's MonManager, and judges the reply with MnetCommandsAnalyzer.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// M-NETの容量セーブを操作するクラスです。
    /// </summary>
    public class CapacitySave
    {
        /// <summary>
        /// 容量セーブ入力の最大値
        /// </summary>
        public const int SAVE_MAX_VALUE = 100;
        /// <summary>
        /// 容量セーブ入力の最小値
        /// </summary>
        public const int SAVE_MIN_VALUE = 0;

        private MainteToolNetLibrary _mtNetPack;

        public CapacitySave(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }
        /// <summary>
        /// 容量セーブの値をセットします。
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="capacitySaveValue">設定値</param>
        /// <param name="trxModel">履歴情報を参照するための情報。外部に渡した参照は必ず無効となるように処理を続けること</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool SendSetting(int address, int capacitySaveValue, out ManualCommandModel trxModel)
        {
            // Request
            string request = MnetCommandsGenerator.SetCapacitySave(address, capacitySaveValue).RequestCommand;
            //応答
            string response = _mtNetPack.MonManager.Polling(request, address);
            // The exchange is recorded from this tool's own M-NET address to the target address.
            // It is filled in before the reply is judged, so a false result still hands the caller
            // the request and the response.
            trxModel = new ManualCommandModel(address, _mtNetPack.MonManager.SelfMnetAddress, request);
            trxModel.RxCommands = new[] { response };
            //判定
            var lResult = MnetCommandsAnalyzer.CapacitySaveSetRes(response);
            return lResult;
        }

    }
}
