/*
 * Plain data row for the developer monitor-setting form, filled by
 * MonitorSettingForDeveloper.GetViewModel from the unit attribute table and the result model.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    using static OperationMonitorLibrary;

    /// <summary>
    /// 機器監視情報フォームの構成クラスVmdel
    /// </summary>
    public class MonitorSettingForDeveloperFormViewModel
    {
        #region Methods

        private int _address;
        private string _attrbute;
        private string _unitTypeName;
        /// <summary>
        /// The master and symbol parts of this key decided which table was loaded to produce
        /// CommandCountFromTable.
        /// </summary>
        private OperationMonitorLibrary.FileName _monitorTableName;
        private bool _canLumpMonitor;
        /// <summary>
        /// Includes the extra command that GetViewModel adds for attribute code 128 with MSpec 3.
        /// </summary>
        private int _commandCountFromTable;

        /// <summary>
        /// 機器管理アドレス
        /// </summary>
        public int Address { get { return _address; } set { _address = value; } }

        /// <summary>
        /// 機器属性
        /// </summary>
        public string Attrbute { get { return _attrbute; } set { _attrbute = value; } }

        /// <summary>
        /// ユニット機種名
        /// </summary>
        public string UnitTypeName { get { return _unitTypeName; } set { _unitTypeName = value; } }

        /// <summary>
        /// 個別表示ファイルのキー
        /// </summary>
        public OperationMonitorLibrary.FileName MonitorTableName { get { return _monitorTableName; } set { _monitorTableName = value; } }

        /// <summary>
        /// 一括監視の可否
        /// </summary>
        public bool CanLumpMonitor { get { return _canLumpMonitor; } set { _canLumpMonitor = value; } }

        /// <summary>
        /// 機器監視コマンド本数計
        /// </summary>
        public int CommandCountFromTable { get { return _commandCountFromTable; } set { _commandCountFromTable = value; } }

        #endregion Methods
    }
}
