/*
 * Holds one UnitAttribute per address from 0 to 255, plus three side indexes of the units that
 * implement IOperationStatus, IIndoorSeries or IBranchController. At construction every address
 * gets a placeholder UnitAttributeNONE. Each later creation through the factory replaces the entry
 * at that address, and AddUnitAttribute re-syncs the side indexes. Callers read by address through
 * the indexers or get address-sorted snapshots as arrays. Each list class keeps a sorted address
 * list in parallel with its items, so position in one always matches position in the other.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class UnitInfoManager
    {
        /// <summary>
        /// Builds unit attributes from an address or from known codes; a null result leaves the
        /// current entry in place.
        /// </summary>
        private UnitAttributeFactory _factory;
        private UnitInfoList _unitInfoList;
        private IOperationStatusList _iOpeStatusList;
        private IIndoorSeriesList _iIndoorSeriesList;
        private IBranchControllerList _iBranchControllerList;

        /// <summary>
        /// Returns a new array on each call, sorted by address; with all 256 addresses filled,
        /// index n holds address n, which GetOrCreateUnitAttribute relies on.
        /// </summary>
        public UnitAttribute[] UnitAttributeInfo
        {
            get
            {
                return _unitInfoList.GetAll();
            }
        }

        /// <summary>
        /// The final call fills every address, so lookups by address find an entry from the start.
        /// </summary>
        internal UnitInfoManager(MainteToolNetLibrary a)
        {
            _factory = new UnitAttributeFactory(a);
            _unitInfoList = new UnitInfoList();
            _iOpeStatusList = new IOperationStatusList();
            _iIndoorSeriesList = new IIndoorSeriesList();
            _iBranchControllerList = new IBranchControllerList();
            CreateAllUnitAttributeAsUnknown();
        }

        /// <summary>
        /// 指定アドレスのUnitAttributeを返す。
        /// 既に存在している場合は既存オブジェクトを返す。
        /// 無い場合は新規作成する。
        /// 作成後の機種判定状態は指定の<paramref name="monMode"/>で実行する。
        /// </summary>
        public UnitAttribute GetOrCreateUnitAttribute(
            int address, IndividualMonitorMode monMode = IndividualMonitorMode.Normal)
        {
            // Indexes the snapshot by position, so address must be 0 to 255; a larger value throws
            // IndexOutOfRangeException.
            UnitAttribute ret = UnitAttributeInfo[address];
            if (!ret.ExistsUnit)
            {
                CreateUnit(address); //オンラインで存在確認後UnitAttributeを新規作成して_unitInfoListに格納
                // Re-read after creation; if the factory returned null, the same entry comes back.
                ret = UnitAttributeInfo[address];
            }

            // Runs with the requested mode on both an existing entry and a new one.
            ret.IndividualMonitorIfRequired(monMode);
            return ret;
        }

        /// <summary>
        /// 指定アドレスのUnitAttributeを31Byte解析処理とともに作成して返す。
        /// </summary>
        /// <param name="adr">対象アドレス</param>
        public UnitAttribute CreateUnitAndIndivMonitor(int adr)
        {
            // Unlike GetOrCreateUnitAttribute, this always recreates the entry, even when a unit
            // already exists there.
            CreateUnit(adr); //オンラインで存在確認後UnitAttributeを新規作成して_unitInfoListに格納
            UnitAttribute unitAttribute = _unitInfoList[adr];
            // Individual monitoring is skipped when the new entry already reports its search as
            // completed.
            if (!unitAttribute.IsSearchCompeleted)
            {
                unitAttribute.IndividualMonitor(IndividualMonitorMode.Normal);
            }

            return unitAttribute;
        }

        /// <summary>
        /// 指定アドレスのUnitAttributeを新規に作成し、_unitInfoListに格納
        /// もともとあった同じアドレスの既存情報は削除（上書き)
        /// </summary>
        /// <param name="adr"></param>
        public void CreateUnit(int adr)
        {
            CreateUnit(adr, false);
        }

        /// <summary>
        /// 指定アドレスのUnitAttributeを新規に作成し、_unitInfoListに格納
        /// もともとあった同じアドレスの既存情報は削除（上書き)
        /// </summary>
        public void CreateUnit(int adr, bool isVirtual)
        {
            CreateUnitCore(adr, isVirtual);
        }

        /// <summary>
        /// a is the address and b the virtual flag passed to the factory.
        /// </summary>
        private void CreateUnitCore(int a, bool b)
        {
            UnitAttribute ret = _factory.CreateUnitAttribute(a, b);
            if (ret != null)
            {
                AddUnitAttribute(ret);
            }
        }

        /// <summary>
        /// DM/履歴/スキャン設定から情報を取得してUnitAttributeを新規に作成し、_unitInfoListに格納
        /// もともとあった同じアドレスの既存情報は削除（上書き)
        /// </summary>
        public void CreateUnit(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode)
        {
            // Same replace rule as the other overloads: a null result keeps the current entry.
            UnitAttribute ret = _factory.CreateUnitAttribute(adr, attributeCode, kisyuCode, factoryPlaceCode);
            if (ret != null)
            {
                AddUnitAttribute(ret);
            }
        }

        /// <summary>
        /// These getters return null when the address has no entry in that index, for instance when
        /// its current unit does not implement the interface.
        /// </summary>
        public IOperationStatus GetIOperationStatus(int adr)
        {
            return _iOpeStatusList[adr];
        }

        public IOperationStatus[] GetIOperationStatusArray()
        {
            return _iOpeStatusList.GetAll();
        }

        public IIndoorSeries GetIIndoorSeries(int adr)
        {
            return _iIndoorSeriesList[adr];
        }

        public IIndoorSeries[] GetIIndoorSeriesArray()
        {
            return _iIndoorSeriesList.GetAll();
        }

        public IBranchController GetIBranchController(int adr)
        {
            return _iBranchControllerList[adr];
        }

        public IBranchController[] GetIBranchControllerArray()
        {
            return _iBranchControllerList.GetAll();
        }

        /// <summary>
        /// A unit is also indexed in the interface lists it implements, including the
        /// branch-controller list. When a replacement does not
        /// implement an interface, the older entry at its address is removed from that list.
        /// </summary>
        private void AddUnitAttribute(UnitAttribute unitAttribute)
        {
            // Add replaces any entry at the same address, so the main list never holds two units
            // for one address.
            _unitInfoList.Add(unitAttribute);
            if (unitAttribute is IBranchController)
            {
                _iBranchControllerList.Add((IBranchController)unitAttribute);
            }
            else
            {
                _iBranchControllerList.Remove(unitAttribute.Address);
            }
            if (unitAttribute is IIndoorSeries)
            {
                _iIndoorSeriesList.Add((IIndoorSeries)unitAttribute);
            }
            else
            {
                _iIndoorSeriesList.Remove(unitAttribute.Address);
            }
            if (unitAttribute is IOperationStatus)
            {
                _iOpeStatusList.Add((IOperationStatus)unitAttribute);
            }
            else
            {
                _iOpeStatusList.Remove(unitAttribute.Address);
            }
        }

        /// <summary>
        /// True once the entry at adr is something other than the placeholder type.
        /// </summary>
        public bool IsUnitAttributeMonitorCompleted(int adr)
        {
            return !(_unitInfoList[adr] is UnitAttributeNONE);
        }

        /// <summary>
        /// Puts a fresh placeholder at adr with a NONE monitor and all features disabled; the
        /// interface indexes follow the same add-or-remove rule as for any replacement.
        /// </summary>
        public void InitializeUnit(int adr)
        {
            UnitAttributeNONE noneAtr = new UnitAttributeNONE(adr);
            noneAtr.SetIndividualMonitor(new IndividualMonitorNONE());
            noneAtr.SetUnitEnables(new IUnitEnablesAllDisabled(noneAtr));
            AddUnitAttribute(noneAtr);
        }

        /// <summary>
        /// 全てのアドレスに対してNONE判定する
        /// </summary>
        internal void CreateAllUnitAttributeAsUnknown()
        {
            // Covers 256 addresses, 0 to 255; each placeholder gets a NONE individual monitor and
            // an all-disabled enabler before it is added.
            for (int i = 0; i < 256; i++)
            {
                UnitAttribute noneAtr = new UnitAttributeNONE(i);
                noneAtr.SetIndividualMonitor(new IndividualMonitorNONE());
                noneAtr.SetUnitEnables(new IUnitEnablesAllDisabled(noneAtr));
                AddUnitAttribute(noneAtr);
            }
        }
    }

    /// <summary>
    /// Keeps items and their addresses in two lists sorted ascending by address, with one item per
    /// address.
    /// </summary>
    internal class UnitInfoList
    {
        private List<UnitAttribute> _unitAtrs;
        private List<int> _indexes;

        internal UnitInfoList()
        {
            this._unitAtrs = new List<UnitAttribute>();
            this._indexes = new List<int>();
        }

        internal void Add(UnitAttribute atr)
        {
            int adr = atr.Address;

            // A second unit at the same address replaces the first: the old pair is removed before
            // the insert.
            if (_indexes.Contains(adr))
            {
                _unitAtrs.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }

            // The insert position is one past the last smaller address. With [3, 7, 9], address 8
            // gives index 1 + 1 = 2, and the list becomes [3, 7, 8, 9]. Address 2 finds none, so
            // the position is -1 + 1 = 0.
            int pos = _indexes.FindLastIndex(x => x < adr) + 1;
            _indexes.Insert(pos, adr);
            _unitAtrs.Insert(pos, atr);
        }

        internal UnitAttribute[] GetAll()
        {
            return _unitAtrs.ToArray();
        }

        /// <summary>
        /// Linear search by address; an unknown address gives null rather than an exception.
        /// </summary>
        public UnitAttribute this[int adr]
        {
            get
            {
                if (_indexes.IndexOf(adr) != -1)
                {
                    return _unitAtrs[_indexes.IndexOf(adr)];
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Same sorted, replace-on-duplicate scheme as UnitInfoList, keyed by IOperationStatus.Address,
    /// with Remove to drop an address.
    /// </summary>
    internal class IOperationStatusList
    {
        private List<IOperationStatus> _iOpeStatus;
        private List<int> _indexes;

        internal IOperationStatusList()
        {
            this._iOpeStatus = new List<IOperationStatus>();
            this._indexes = new List<int>();
        }

        internal void Add(IOperationStatus iOpeStatus)
        {
            int adr = iOpeStatus.Address;

            if (_indexes.Contains(adr))
            {
                _iOpeStatus.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }

            int pos = _indexes.FindLastIndex(x => x < adr) + 1;
            _indexes.Insert(pos, adr);
            _iOpeStatus.Insert(pos, iOpeStatus);
        }

        /// <summary>
        /// Does nothing when the address is absent, so AddUnitAttribute can call it for any unit.
        /// </summary>
        internal void Remove(int adr)
        {
            if (_indexes.Contains(adr))
            {
                _iOpeStatus.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }
        }

        internal IOperationStatus[] GetAll()
        {
            return _iOpeStatus.ToArray();
        }

        public IOperationStatus this[int adr]
        {
            get
            {
                if (_indexes.IndexOf(adr) != -1)
                {
                    return _iOpeStatus[_indexes.IndexOf(adr)];
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme, keyed by each IIndoorSeries Address.
    /// </summary>
    internal class IIndoorSeriesList
    {
        private List<IIndoorSeries> _iIndoorSeries;
        private List<int> _indexes;

        internal IIndoorSeriesList()
        {
            this._iIndoorSeries = new List<IIndoorSeries>();
            this._indexes = new List<int>();
        }

        internal void Add(IIndoorSeries iIndoorSeries)
        {
            int adr = iIndoorSeries.Address;

            if (_indexes.Contains(adr))
            {
                _iIndoorSeries.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }

            int pos = _indexes.FindLastIndex(x => x < adr) + 1;
            _indexes.Insert(pos, adr);
            _iIndoorSeries.Insert(pos, iIndoorSeries);
        }

        internal void Remove(int adr)
        {
            if (_indexes.Contains(adr))
            {
                _iIndoorSeries.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }
        }

        internal IIndoorSeries[] GetAll()
        {
            return _iIndoorSeries.ToArray();
        }

        public IIndoorSeries this[int adr]
        {
            get
            {
                if (_indexes.IndexOf(adr) != -1)
                {
                    return _iIndoorSeries[_indexes.IndexOf(adr)];
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme, keyed by each IBranchController Address.
    /// </summary>
    internal class IBranchControllerList
    {
        private List<IBranchController> _iBranchController;
        private List<int> _indexes;

        internal IBranchControllerList()
        {
            this._iBranchController = new List<IBranchController>();
            this._indexes = new List<int>();
        }

        internal void Add(IBranchController iBranchController)
        {
            int adr = iBranchController.Address;

            if (_indexes.Contains(adr))
            {
                _iBranchController.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }

            int pos = _indexes.FindLastIndex(x => x < adr) + 1;
            _indexes.Insert(pos, adr);
            _iBranchController.Insert(pos, iBranchController);
        }

        internal void Remove(int adr)
        {
            if (_indexes.Contains(adr))
            {
                _iBranchController.RemoveAt(_indexes.IndexOf(adr));
                _indexes.Remove(adr);
            }
        }

        internal IBranchController[] GetAll()
        {
            return _iBranchController.ToArray();
        }

        public IBranchController this[int adr]
        {
            get
            {
                if (_indexes.IndexOf(adr) != -1)
                {
                    return _iBranchController[_indexes.IndexOf(adr)];
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
