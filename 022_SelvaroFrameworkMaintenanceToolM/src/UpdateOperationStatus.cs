/*
 * Refreshes operation and power status for units that have already been searched.
 * GetTargetUnitAddresses builds a new list of the searched addresses each time it is called.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    ///  機器動作状態取得クラス
    /// </summary>
    public partial class UpdateOperationStatus
    {
        private MainteToolNetLibrary _mtNetPackage;

        public UpdateOperationStatus(MainteToolNetLibrary mtNetPackage)
        {
            this._mtNetPackage = mtNetPackage;
        }

        //処理対象アドレスを CalcTargetAddressListの結果からリストとして引き渡す。
        public void StartUpdate(List<int> addresses)
        {
            foreach (int address in addresses) {
                // Each address serves as an index into UnitAttributeInfo and must be valid there.
                // For each unit, operation status is updated before power status.
                var unit = this._mtNetPackage.UnitAttributeInfo[address];
                unit.UpdateUnitOperationStatus();
                unit.UpdateUnitPowerStatus();
            }
        }

        public List<int> GetTargetUnitAddresses()
        {
            return CalcTargetAddressList();
        }

        private List<int> CalcTargetAddressList()
        {
            List<int> results = new List<int>();

            // Addresses follow UnitAttributeInfo's enumeration order, and units whose IsSearched
            // is false are skipped.
            foreach (UnitAttribute attribute in this._mtNetPackage.UnitAttributeInfo) {
                if (attribute.IsSearched) {
                    results.Add(attribute.Address);
                }
            }

            return results;
        }
    }
}
