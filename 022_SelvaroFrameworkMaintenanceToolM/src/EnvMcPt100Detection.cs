/*
 * Sends a PT100 detection monitor request to one unit through the shared library's monitor manager
 * and parses the reply into measured-value strings.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// PT100検出の通信処理クラス
    /// </summary>
    public class EnvMcPt100Detection
    {
        /// <summary>
        /// Shared library object that supplies the monitor manager used to poll units.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolNetPackクラス</param>
        public EnvMcPt100Detection(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// PT100検出モニタ（繰り返し送信送信）
        /// </summary>
        /// <param name="addr">接続先アドレス</param>
        /// <param name="pt100MeasuredValue">pt100実測値</param>
        /// <returns></returns>
        public bool SendPt100DetectionMonitor(int addr, ref string[] pt100MeasuredValue)
        {
            string msg = MnetCommandsGenerator.Pt100DetectionMonReq(addr).RequestCommand;
            string rtnMsg = _mtNetPack.MonManager.Polling(msg, addr);
            // Returns the analyzer's result and leaves the filling of pt100MeasuredValue, passed
            // by ref, to the analyzer.
            return MnetCommandsAnalyzer.Pt100DetectionMonReqRes(rtnMsg, ref pt100MeasuredValue);
        }
    }
}
