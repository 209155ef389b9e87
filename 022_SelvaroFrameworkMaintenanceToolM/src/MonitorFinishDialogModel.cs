namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// モニタ終了ダイアログモデル(MonitorFinishDialogModel.cs)クラス
    /// WF_10_1_1767_01
    /// チェネジ・リクエスト_サポートツールバグ改修
    /// </summary>
    public class MonitorFinishDialogModel
    {
        /// 依頼番号
        public string RequestID;
        /// 拠点名
        public string Areaname;
        /// お客様名称
        public string CustomerName;
        /// システム名称
        public string SystemName;
    }
}
