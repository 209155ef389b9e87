/*
 * Collects the drawing lines for one diagram series: separate OC, BC, IC and RC line lists, the
 * addresses of indoor units rejected during branch numbering, and a draw status. SystemDiagram
 * creates a series, sets DrawStatus and fills it through the Add methods, and views read the
 * results back through the getter properties.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class SystemDiagramSeries
    {
        /// <summary>
        /// システム系統図描画時ステータス
        /// </summary>
        public SystemDiagramDrawStatus DrawStatus;

        private List<OcLine> _ocLineUnits;

        private List<BcLine> _bcLineUnits;

        private List<IcLine> _icLineUnits;

        private List<RcLine> _rcLineUnits;

        private List<int> _ngIcUnitAdrList;


        /// <summary>
        /// These getters hand back the internal lists themselves, so a caller that changes them
        /// changes this series.
        /// </summary>
        public List<OcLine> OcLineUnits
        {
            get { return _ocLineUnits; }
        }


        public List<BcLine> BcLineUnits
        {
            get { return _bcLineUnits; }
        }

        public List<IcLine> IcLineUnits
        {
            get { return _icLineUnits; }
        }

        public List<RcLine> RcLineUnits
        {
            get { return _rcLineUnits; }
        }

        public int[] NGICUnitAdrList
        {
            // Unlike the line lists, each read builds a fresh array, so callers cannot alter the
            // stored addresses; CreatePipingLines checks the Length of this copy.
            get { return (int[])_ngIcUnitAdrList.ToArray().Clone(); }
        }

        public SystemDiagramSeries()
        {
            _ocLineUnits = new List<OcLine>();
            _bcLineUnits = new List<BcLine>();
            _icLineUnits = new List<IcLine>();
            _rcLineUnits = new List<RcLine>();
            _ngIcUnitAdrList = new List<int>();

            //初期値で正常状態を入れておく
            DrawStatus = SystemDiagramDrawStatus.CanDrawing;
        }

        /// <summary>
        /// OCラインの追加
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="isCheckd"></param>
        public void AddOcLine(Units unit, bool isCheckd)
        {
            _ocLineUnits.Add(new OcLine(unit, isCheckd));
        }

        /// <summary>
        /// BCラインの追加
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="isCheckd"></param>
        public void AddBcLine(Units unit, bool isCheckd)
        {
            _bcLineUnits.Add(new BcLine(unit, isCheckd));
        }

        /// <summary>
        /// ICラインの追加
        /// </summary>
        /// <param name="unit">対象室内</param>
        /// <param name="parentUnit">対象室内の親</param>
        public void AddIcLine(Units unit, Units parentUnit, List<Units> interlocks, List<int> bunkiNo, bool isChecked)
        {
            // interlocks and bunkiNo are stored as the same list objects that are passed in, not
            // copied.
            _icLineUnits.Add(new IcLine(unit, parentUnit, interlocks, bunkiNo, isChecked));
        }

        /// <summary>
        /// RCラインの追加
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="isChecked"></param>
        public void AddRcLine(Units unit, List<Units> parentAdr, bool isChecked)
        {
            _rcLineUnits.Add(new RcLine(unit, parentAdr, isChecked));
        }

        /// <summary>
        /// Duplicates are kept; GetBranchNo adds an indoor address once each time that unit fails
        /// the capacity lookup.
        /// </summary>
        public void AddNGIcUnitAdr(int address)
        {
            _ngIcUnitAdrList.Add(address);
        }

        /// <summary>
        /// Pairs a unit with the IsSearched flag read when the line was built; the internal
        /// constructor limits creation to this assembly.
        /// </summary>
        public class OcLine
        {
            private Units _unit;
            private bool _isChecked;

            public Units Unit
            {
                get { return _unit; }
            }

            public bool IsChecked
            {
                get { return _isChecked; }
            }

            internal OcLine(Units unit, bool isChecked)
            {
                _unit = unit;
                _isChecked = isChecked;
            }
        }

        public class BcLine
        {
            private Units _unit;
            private bool _isChecked;

            public Units Unit
            {
                get { return _unit; }
            }

            public bool IsChecked
            {
                get { return _isChecked; }
            }

            internal BcLine(Units unit, bool isChecked)
            {
                _unit = unit;
                _isChecked = isChecked;
            }
        }

        /// <summary>
        /// BunkiNo holds the output of GetBranchNo: empty, the unit's BranchNo plus up to two
        /// following numbers, or the single value -1 for a code-169 parent.
        /// </summary>
        public class IcLine
        {
            private Units _unit;
            private Units _parent;
            private List<Units> _interlock;
            private List<int> _bunkiNo;
            private bool _isChecked;

            public Units Unit
            {
                get { return _unit; }
            }

            public Units Parent
            {
                get { return _parent; }
            }

            public List<Units> Interlock
            {
                get { return _interlock; }
            }

            public List<int> BunkiNo
            {
                get { return _bunkiNo; }
            }

            public bool IsChecked
            {
                get { return _isChecked; }
            }

            internal IcLine(Units unit, Units parent, List<Units> interlock, List<int> bunkiNo, bool isChecked)
            {
                _unit = unit;
                _parent = parent;
                _interlock = interlock;
                _bunkiNo = bunkiNo;
                _isChecked = isChecked;
            }
        }

        /// <summary>
        /// Parent may hold several units, since an RC unit can be listed by, or list, more than one
        /// connected unit.
        /// </summary>
        public class RcLine
        {
            private Units _unit;
            private List<Units> _parent;
            private bool _isChecked;

            public Units Unit
            {
                get { return _unit; }
            }

            public List<Units> Parent
            {
                get { return _parent; }
            }

            public bool IsChecked
            {
                get { return _isChecked; }
            }

            internal RcLine(Units unit, List<Units> parentAdr, bool isChecked)
            {
                _unit = unit;
                _parent = parentAdr;
                _isChecked = isChecked;
            }
        }
    }
}
