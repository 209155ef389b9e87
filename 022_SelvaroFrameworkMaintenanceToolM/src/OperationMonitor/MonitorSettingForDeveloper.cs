/*
 * Builds one view-model row per target unit address in a result model. For each address it pulls
 * the attribute name and unit type name from the shared unit attribute table, the monitor file
 * key, the lump-monitor flag and a count of monitor commands. The count comes from one of two
 * table loads, chosen by which parts of the file key are non-empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    using static OperationMonitorLibrary;

    /// <summary>
    /// 機器管理で利用する監視データ設定ロジック
    /// </summary>
    public class MonitorSettingForDeveloper
    {
        #region Methods

        /// <summary>
        /// Shared library object; its UnitAttributeInfo is indexed by unit address and its
        /// MonDataFile resolves and loads monitor tables.
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;
        private MonitorCycleType _cycleMode;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="mtNetPac"></param>
        public MonitorSettingForDeveloper(MainteToolNetLibrary mtNetPac)
        {
            _mtNetPack = mtNetPac;
        }

        /// <summary>
        /// ステップ２で変更した機器監視情報の情報をViewモデルに組換え
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public MonitorSettingForDeveloperFormViewModel[] GetViewModel(MonitorSettingForDeveloperFormResultModel result)
        {
            // One row per listed address; a null TargetUnitAddressList throws here on Length.
            MonitorSettingForDeveloperFormViewModel[] vm = new MonitorSettingForDeveloperFormViewModel[result.TargetUnitAddressList.Length];
            int address;

            for (int i = 0; i < result.TargetUnitAddressList.Length; i++)
            {
                vm[i] = new MonitorSettingForDeveloperFormViewModel();
                address = result.TargetUnitAddressList[i];

                vm[i].Address = address;
                // UnitAttributeInfo is indexed by the unit address, not by the loop position i.
                vm[i].Attrbute = _mtNetPack.UnitAttributeInfo[address].AttributeName;
                vm[i].UnitTypeName = _mtNetPack.UnitAttributeInfo[address].UnitTypeName;

                vm[i].MonitorTableName = MonitorTableKey(address);
                // CanLumpMonitorList is also indexed by address, so it must be at least as long as
                // the highest listed address; a null list yields false for every row.
                vm[i].CanLumpMonitor = result.CanLumpMonitorList != null && result.CanLumpMonitorList[address];
                vm[i].CommandCountFromTable = CommandCount(_mtNetPack.UnitAttributeInfo[address], vm[i].MonitorTableName);
            }

            // Array.Clone is shallow, so the caller gets a new array holding the same row objects.
            return (MonitorSettingForDeveloperFormViewModel[])vm.Clone();
        }

        #endregion Methods

        #region Privates

        private OperationMonitorLibrary.FileName MonitorTableKey(int address)
        {
            return _mtNetPack.MonDataFile.GetMonFileName(_mtNetPack.UnitAttributeInfo[address]);
        }

        private int CommandCount(UnitAttribute attr, OperationMonitorLibrary.FileName fileName)
        {
            int count = 0;
            string[] commands;
            // master set and symbol empty counts the selection-table entries; both set counts the
            // commands built from the symbol table; an empty master leaves the count at 0.
            if ((fileName.master != "") && (fileName.symbol == ""))
            {
                commands = _mtNetPack.MonDataFile.LoadRxModelSelTable(fileName.master);
                count = commands.Length;
            }
            else if ((fileName.master != "") && (fileName.symbol != ""))
            {
                string[] dataArray;
                string[] mainArray = null;
                int[] symbolKeyArray = null;
                _mtNetPack.MonDataFile.LoadSymbolTable(attr, out mainArray, out symbolKeyArray);
                MonitorCommandGenerator.yt(mainArray, symbolKeyArray, out commands, out dataArray);
                count = commands.Length;
            }

            // Units with attribute code 128 and MSpec 3 get one extra command, so a table of 10
            // entries reports 11.
            if ((attr.AttributeCode == 128) && (attr.MSpec == 3))
            {
                count++;
            }

            return count;
        }

        #endregion Privates
    }
}
