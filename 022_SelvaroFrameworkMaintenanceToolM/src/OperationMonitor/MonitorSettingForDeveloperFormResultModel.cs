/*
 * Carries the outcome of a unit-management step: which unit addresses to build monitor data for, a
 * per-address lump-monitor flag array, and the cycle mode and fixed cycle value. The
 * address-indexed indexer reads and writes the flag array while tolerating a missing array.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 機器管理から上げられる監視表示情報の結果クラス
    /// </summary>
    public class MonitorSettingForDeveloperFormResultModel
    {
        #region Methods

        private int[] _targetUnitAddressList;
        private bool[] _canLumpMonitorList;
        private MonitorCycleType _cycleSettingMode;
        private int _cycleFixedValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MonitorSettingForDeveloperFormResultModel()
        {
            // Both lists start null, so the indexer returns false and ignores writes until
            // CanLumpMonitorList is assigned.
            this._targetUnitAddressList = null;
            this._canLumpMonitorList = null;
            _cycleSettingMode = MonitorCycleType.Normal;
            // Default fixed cycle value is 60, paired with the Normal cycle mode.
            _cycleFixedValue = 60;
        }

        /// <summary>
        /// 監視情報管理周期モード取得/セット
        /// </summary>
        public MonitorCycleType CycleSettingMode
        {
            get
            {
                return _cycleSettingMode;
            }
            set
            {
                _cycleSettingMode = value;
            }
        }

        /// <summary>
        /// 監視情報管理周期 取得/セット
        /// </summary>
        public int CycleFixedValue
        {
            get
            {
                return _cycleFixedValue;
            }
            set
            {
                _cycleFixedValue = value;
            }
        }

        /// <summary>
        /// 監視データ作成ユニットのアドレスリスト
        /// </summary>
        public int[] TargetUnitAddressList
        {
            get
            {
                return _targetUnitAddressList;
            }
            set
            {
                // The array is stored by reference; later changes to the caller's array show
                // through here.
                _targetUnitAddressList = value;
            }
        }

        /// <summary>
        /// 分割監視の可否リスト（機器管理からの戻り値）
        /// </summary>
        public bool[] CanLumpMonitorList
        {
            get
            {
                return _canLumpMonitorList;
            }
            set
            {
                // Stored by reference, so writes through the indexer land in the array the caller
                // supplied.
                _canLumpMonitorList = value;
            }
        }

        /// <summary>
        /// 分割監視情報取得
        /// </summary>
        /// <param name="address">登録機器管理アドレス</param>
        public bool this[int address]
        {
            get
            {
                // Returns false when no flag array is set; an address outside the array bounds
                // still throws IndexOutOfRangeException.
                bool ret = false;
                if (_canLumpMonitorList != null)
                {
                    ret = _canLumpMonitorList[address];
                }
                return ret;
            }

            set
            {
                // The write is dropped silently when no flag array is set, so a later read still
                // returns false.
                if (_canLumpMonitorList != null)
                {
                    _canLumpMonitorList[address] = value;
                }
            }
        }
        #endregion Methods
    }
}
