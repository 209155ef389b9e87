using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// BC自動判定結果リストモデル
    /// </summary>
    public class BCAutoDiagResultListModel
    {
        /// <summary>
        /// 一連で取得した判定結果列
        /// </summary>
        public List<BCAutoDiagResultModel> ResultList;

        /// <summary>
        /// 中断したか
        /// </summary>
        public bool IsInterrupt;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BCAutoDiagResultListModel()
        {
            // ResultList starts empty, so a run that stops before any unit is judged still gives
            // an empty list rather than null; IsInterrupt defaults to false.
            this.ResultList = new List<BCAutoDiagResultModel>();
        }
    }
}
