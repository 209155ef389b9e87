/*
 * Groups the UI control data for seven DIP switches: SW1 to SW5, SWA and SWC. Each is a separate
 * MonitorDOASDipSwitchInfoModel with its own value list, name and label dictionary. The model
 * itself does no mapping; other code fills or replaces these properties.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    /// <summary>
    /// MonitorDOASDipSwitchModel
    /// MonitorDOAS特有で基板実装状態で取得したDipSwitchデータをUI用にマッピングする模型クラスです。
    /// </summary>
    public class MonitorDOASDipSwitchModel
    {
        /// <summary>
        /// SW1のUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SW1 { get; set; }

        /// <summary>
        /// SW2のUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SW2 { get; set; }

        /// <summary>
        /// SW3のUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SW3 { get; set; }

        /// <summary>
        /// SW4のUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SW4 { get; set; }

        /// <summary>
        /// SW5のUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SW5 { get; set; }

        /// <summary>
        /// SWAのUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SWA { get; set; }

        /// <summary>
        /// SWCのUIコントロール用データ
        /// </summary>
        public MonitorDOASDipSwitchInfoModel SWC { get; set; }

        /// <summary>
        /// MonitorDOASDipSwitchModelのデフォルトコンストラクター
        /// </summary>
        public MonitorDOASDipSwitchModel()
        {
            // Each switch gets its own instance, so filling one switch's values or labels leaves
            // the others untouched. All seven start with empty lists, an empty name and no labels,
            // so none is null after construction.
            SW1 = new MonitorDOASDipSwitchInfoModel();
            SW2 = new MonitorDOASDipSwitchInfoModel();
            SW3 = new MonitorDOASDipSwitchInfoModel();
            SW4 = new MonitorDOASDipSwitchInfoModel();
            SW5 = new MonitorDOASDipSwitchInfoModel();
            SWA = new MonitorDOASDipSwitchInfoModel();
            // The setters are public, so a caller may later replace any of these instances, and a
            // caller that assigns null makes that switch null again.
            SWC = new MonitorDOASDipSwitchInfoModel();
        }
    }
}
