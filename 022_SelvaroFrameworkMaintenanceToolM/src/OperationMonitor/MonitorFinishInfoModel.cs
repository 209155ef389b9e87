using System.Management;
using System.Windows;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 監視終了画面の入力値保持クラス
    /// </summary>
    public class MonitorFinishInfoModel
    {
        /// <summary>
        /// 事前にエラー収集を行ったか
        /// </summary>
        public bool GetPreErrorData;

        /// <summary>
        /// エラー履歴を得されたか
        /// </summary>
        public bool GetErrorHistory;

        /// <summary>
        /// リスト保存するか
        /// </summary>
        public bool SaveMonitor;

        /// <summary>
        /// グループ名
        /// </summary>
        public string MonitorName = "";

        /// <summary>
        /// フリーコメント
        /// </summary>
        public string Comment = "";

        /// <summary>
        /// 建屋（フロア）
        /// </summary>
        public string AreaName = "";

        /// <summary>
        /// 客先施設
        /// </summary>
        public string CustomerName = "";

        /// <summary>
        /// システム
        /// </summary>
        public string SystemName = "";
    }
}
