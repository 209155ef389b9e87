/*
 * Describes per-unit monitor values with an attribute that ties each data property to a
 * display-table slot (table number and item number) plus display and naming flags, and keeps one
 * data object per cycle number in a dictionary. Values are written through read-modify-store calls
 * such as SetTem, which fetch the cycle's object, change one property and store it back.
 * AddMonitorDispTblItems first builds display rows from the attributes alone. SetMonitorDispTbl
 * later reflects over the marked properties and writes the current cycle's value and the previous
 * cycle's value into the matching rows. TestRunUnitInfo is the concrete form, holding Tem, SHm and
 * the AL values with a derived range result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Dispose is an empty virtual here, so disposing a subclass that does not override it releases
    /// nothing.
    /// </summary>
    public abstract class UnitAttrExtendedBase : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// AllowMultiple is false, so a property carries at most one of these; the reflection code
    /// below takes it with FirstOrDefault.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class MonitorItemAttribute : Attribute
    {
        /// <summary>
        /// GetMonitorItemProperties keeps a property when any requested code appears in this array.
        /// </summary>
        public AttributeCodes[] Codes { get; private set; }
        /// <summary>
        /// TableNo and ItemNo together form the key that SetMonitorDispTblItems matches against a
        /// row's ConvTableFileNo and ItemNo.
        /// </summary>
        public int TableNo { get; private set; }
        public int ItemNo { get; private set; }
        public MonitorItemType Type { get; private set; }
        public int Digits { get; private set; }
        /// <summary>
        /// IsDisplay decides whether SetMonitorDispTbl writes the value and sets DispEnabled,
        /// SpreadDisp and GraphDisp of a built row; IsConvert becomes TextEnabled.
        /// </summary>
        public bool IsDisplay { get; private set; }
        public bool IsConvert { get; private set; }
        /// <summary>
        /// NameJa or NameEn becomes the row's ItemName and ClassicDspTitle, chosen by
        /// English.IsEnglish when the row is built.
        /// </summary>
        public string NameJa { get; private set; }
        public string NameEn { get; private set; }

        /// <summary>
        /// Single-name form: the same string serves both languages, so "Tem" shows as "Tem" in
        /// either.
        /// </summary>
        public MonitorItemAttribute(AttributeCodes[] codes, int tableNo, int itemNo, MonitorItemType type, int digits,
            bool isDisplay, bool isConvert, string name)
            :this(codes, tableNo, itemNo, type, digits, isDisplay, isConvert, name, name)
        {
        }

        public MonitorItemAttribute(AttributeCodes[] codes, int tableNo, int itemNo, MonitorItemType type, int digits,
            bool isDisplay, bool isConvert, string nameJa, string nameEn)
        {
            TableNo = tableNo;
            ItemNo = itemNo;
            Codes = codes;
            Type = type;
            Digits = digits;
            IsDisplay = isDisplay;
            IsConvert = isConvert;
            NameJa = nameJa;
            NameEn = nameEn;
        }
    }

    public abstract partial class OperationMonitorUnitAttrExtended<T> : UnitAttrExtendedBase where T : OperationMonitorExtendedData
    {
        /// <summary>
        /// Library handle passed to each data instance that CreateDataInstance builds.
        /// </summary>
        protected MainteToolNetLibrary m_lib;

        /// <summary>
        /// T must have a public constructor taking a MainteToolNetLibrary, or
        /// Activator.CreateInstance throws MissingMethodException.
        /// </summary>
        public T CreateDataInstance(MainteToolNetLibrary lib)
        {
            return (T) Activator.CreateInstance(typeof(T), new object[] { lib });
        }

        /// <summary>
        /// Per-cycle data keyed by cycle number; only objects passed to SetCycleData are kept.
        /// </summary>
        private Dictionary<int, T> _cycleDataDictionary = new Dictionary<int, T>();

        protected OperationMonitorUnitAttrExtended(MainteToolNetLibrary a)
        {
            m_lib = a;
        }

        /// <summary>
        /// A missing cycle yields a new instance that is not stored, so changes to it persist only
        /// if SetCycleData is called; for TestRunData all its values start as NaN.
        /// </summary>
        public T GetCycleData(int cycle)
        {
            if (!_cycleDataDictionary.ContainsKey(cycle))
            {
                return CreateDataInstance(m_lib);
            }
            return _cycleDataDictionary[cycle];
        }

        /// <summary>
        /// The data of the cycle before (old) and of this cycle (new), as the monitor table shows
        /// them side by side; a cycle not stored gives a fresh instance, as GetCycleData(int) does.
        /// </summary>
        public void GetCycleData(int cycle, out T oldData, out T newData)
        {
            // For cycle 1 the old side asks for cycle 0, which gives a fresh instance when nothing
            // is stored there.
            oldData = GetCycleData(cycle - 1);
            newData = GetCycleData(cycle);
        }

        /// <summary>
        /// Replaces any object already stored for the cycle; the reference itself is kept, since T
        /// is a class.
        /// </summary>
        protected void SetCycleData(int cycle, T data)
        {
            if (!_cycleDataDictionary.ContainsKey(cycle))
            {
                _cycleDataDictionary.Add(cycle, data);
            }
            else
            {
                _cycleDataDictionary[cycle] = data;
            }
        }

        /// <summary>
        /// Fills only rows already present in dspTbl; an item with no matching row is skipped.
        /// ItemValue receives this cycle's value and ItemValue2 the previous cycle's.
        /// </summary>
        public void SetMonitorDispTbl(int cycle, MonitorDispTbl[] dspTbl)
        {
            T oldData;
            T newData;
            GetCycleData(cycle, out oldData, out newData);

            // Both arrays come from the same query without codes, so every marked property is
            // included; element i of one pairs with element i of the other only while old and new
            // have the same runtime type.
            var oldProps = oldData.GetMonitorItemProperties(oldData).ToArray();
            var newProps = newData.GetMonitorItemProperties(newData).ToArray();

            for (int i = 0; i < oldProps.Length; i++)
            {
                var atr = (MonitorItemAttribute) oldProps[i].GetCustomAttributes(typeof (MonitorItemAttribute), true).FirstOrDefault();
                if (atr != null && atr.IsDisplay)
                {
                    // A string property is copied as text; any other type is unboxed as double, so
                    // a displayed item of another type such as int throws InvalidCastException.
                    if (oldProps[i].PropertyType == typeof(string))
                    {
                        SetMonitorDispTblItems(dspTbl, atr.TableNo, atr.ItemNo, (string) newProps[i].GetValue(newData, null),
                            (string) oldProps[i].GetValue(oldData, null));
                    }
                    else
                    {
                        SetMonitorDispTblItems(dspTbl, atr.TableNo, atr.ItemNo, (double)newProps[i].GetValue(newData, null),
                            (double)oldProps[i].GetValue(oldData, null));
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per marked property matching the unit's attribute code to the row array
        /// that adrMap gives for the unit's address. col advances once per row, so the caller's
        /// column position continues after this call. Throws KeyNotFoundException when the address
        /// is not in adrMap.
        /// </summary>
        public void AddMonitorDispTblItems(UnitAttribute unitAttr, IDictionary<int, int> adrMap, ref MonitorDispTbl[][] dspTbl, int row, ref int col)
        {
            int adr = unitAttr.Address;
            // Items come from the unit's own ExtendedData, which must be a TestRunUnitInfo or the
            // cast throws, and only the attributes of its cycle 1 data matter here, not the
            // values.
            TestRunUnitInfo.TestRunData data = ((TestRunUnitInfo)unitAttr.ExtendedData).GetCycleData(1);
            // A unit whose code casts to AttributeCodes.OC gets Tem, Al, AlMax, AlMin and
            // IsRefAmt; an IC unit gets only SHm.
            foreach (var prop in data.GetMonitorItemProperties(data, (AttributeCodes)unitAttr.AttributeCode))
            {
                var atr = (MonitorItemAttribute)prop.GetCustomAttributes(typeof(MonitorItemAttribute), true).FirstOrDefault();
                if (atr == null)
                {
                    continue;
                }
                AddMonitorDispTblItem(atr, row, col++, adrMap[adr], ref dspTbl);
            }
        }

        /// <summary>
        /// NaN, the unset value of TestRunData, shows as an empty string; other values use the
        /// invariant culture, so 12.5 becomes "12.5" under any system locale.
        /// </summary>
        private void SetMonitorDispTblItems(MonitorDispTbl[] a, int b, int c, double d, double e)
        {
            // The first row with this table and item number is the one updated; later rows with
            // the same key are left as they are.
            MonitorDispTbl findItem = a.FirstOrDefault(f => f.ConvTableFileNo == b && f.ItemNo == c);
            if (findItem == null)
            {
                return;
            }
            findItem.ItemValue = double.IsNaN(d) ? "" : d.ToString(System.Globalization.CultureInfo.InvariantCulture);
            findItem.ItemValue2 = double.IsNaN(e) ? "" : e.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// String form: null and empty both become "".
        /// </summary>
        private void SetMonitorDispTblItems(MonitorDispTbl[] a, int b, int c, string d, string e)
        {
            MonitorDispTbl findItem = a.FirstOrDefault(f => f.ConvTableFileNo == b && f.ItemNo == c);
            if (findItem == null)
            {
                return;
            }
            findItem.ItemValue = string.IsNullOrEmpty(d) ? "" : d;
            findItem.ItemValue2 = string.IsNullOrEmpty(e) ? "" : e;
        }

        /// <summary>
        /// a is the item attribute, b the grid number, c the column, and d the index of the row
        /// array in e that receives the new element.
        /// </summary>
        private void AddMonitorDispTblItem(MonitorItemAttribute a, int b, int c, int d, ref MonitorDispTbl[][] e)
        {
            // Grows the array by one per item, copying it each time; e[d] must already exist,
            // because its Length is read first.
            Array.Resize(ref e[d], e[d].Length + 1);
            string name = English.IsEnglish ? a.NameEn : a.NameJa;
            // The values stay empty until SetMonitorDispTbl fills them; Row is 1 and the classic
            // display position and table number are 0 for every row built here.
            e[d][e[d].Length - 1] = new MonitorDispTbl
            {
                ConvTableFileNo = a.TableNo,
                ItemNo = a.ItemNo,
                ItemName = name,
                Row = 1,
                Col = c,
                GridNo = b,
                ItemValue = "",
                ItemValue2 = "",
                DispType = MonitorDispTbl.DispTypes.Normal,
                ClassicDspTitle = name,
                ClassicDspX = 0,
                ClassicDspY = 0,
                DspTblNo = 0,
                DispEnabled = a.IsDisplay,
                TextEnabled = a.IsConvert,
                SpreadDisp = a.IsDisplay,
                GraphDisp = a.IsDisplay
            };
        }
    }


    /// <summary>
    /// Concrete data types need a public constructor taking MainteToolNetLibrary so
    /// CreateDataInstance can build them.
    /// </summary>
    public abstract class OperationMonitorExtendedData : ICloneable
    {
        protected MainteToolNetLibrary m_lib;

        protected OperationMonitorExtendedData(MainteToolNetLibrary a)
        {
            m_lib = a;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so m_lib and any reference-typed property are
        /// shared with the original.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// The obj argument, not this, decides which type is reflected. With no codes, every public
        /// instance property carrying MonitorItemAttribute is returned; with codes, only those
        /// whose attribute lists at least one of them.
        /// </summary>
        public IEnumerable<PropertyInfo> GetMonitorItemProperties<T>(T obj, params AttributeCodes[] codes)
        {
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(a => a.GetCustomAttributes(typeof(MonitorItemAttribute), true).Any(b => CanPropLink((MonitorItemAttribute)b, codes)));
        }

        private bool CanPropLink(MonitorItemAttribute atr, IEnumerable<AttributeCodes> codes)
        {
            // params supplies an array, so the cast normally succeeds and no copy is made.
            var arr = codes as AttributeCodes[] ?? codes.ToArray();
            // Example: codes {OC} against atr.Codes {OC} gives true; codes {IC} against the same
            // attribute gives false.
            return !arr.Any() || arr.Any(x => atr.Codes.Any(y => x == y));
        }
    }

    public class TestRunUnitInfo : OperationMonitorUnitAttrExtended<TestRunUnitInfo.TestRunData>
    {
        public int? Capacity { get; set; }

        public TestRunUnitInfo(MainteToolNetLibrary lib)
            : base(lib)
        {
        }

        /// <summary>
        /// Each setter fetches the cycle's data (a new NaN-filled instance if none is stored),
        /// changes its fields and stores it, so values set for one cycle accumulate on one object.
        /// </summary>
        public void SetTem(int cycle, double tem)
        {
            TestRunData data = GetCycleData(cycle);
            data.Tem = tem;
            SetCycleData(cycle, data);
        }

        public void SetSHm(int cycle, double shm)
        {
            TestRunData data = GetCycleData(cycle);
            data.SHm = shm;
            SetCycleData(cycle, data);
        }

        public void SetAL(int cycle, double val)
        {
            TestRunData data = GetCycleData(cycle);
            data.Al = val;
            SetCycleData(cycle, data);
        }

        /// <summary>
        /// Both bounds are written in a single store.
        /// </summary>
        public void SetALRange(int cycle, double min, double max)
        {
            TestRunData data = GetCycleData(cycle);
            data.AlMin = min;
            data.AlMax = max;
            SetCycleData(cycle, data);
        }

        public class TestRunData : OperationMonitorExtendedData
        {
            /// <summary>
            /// All test-run items share table 255, and the item numbers 0xfff0 to 0xfff5 are the
            /// keys that display rows are matched on.
            /// </summary>
            public const int TABLE_NO_TESTRUN = 255;
            public const int ITEM_NO_OC_AL = 0xfff0;
            public const int ITEM_NO_OC_AL_MAX = 0xfff1;
            public const int ITEM_NO_OC_AL_MIN = 0xfff2;
            public const int ITEM_NO_OC_AL_RANGE = 0xfff3;
            public const int ITEM_NO_OC_TEM = 0xfff4;
            public const int ITEM_NO_IC_SHM = 0xfff5;

            /// <summary>
            /// Tem and SHm have IsDisplay false, so SetMonitorDispTbl never writes them and their
            /// built rows have DispEnabled false.
            /// </summary>
            [MonitorItem(new[] { AttributeCodes.OC }, TABLE_NO_TESTRUN, ITEM_NO_OC_TEM, MonitorItemType.Temp, 1, false, true, "Tem")]
            public double Tem { get; set; }

            [MonitorItem(new[] { AttributeCodes.IC }, TABLE_NO_TESTRUN, ITEM_NO_IC_SHM, MonitorItemType.Temp, 1, false, true, "SHm")]
            public double SHm { get; set; }

            [MonitorItem(new[] { AttributeCodes.OC }, TABLE_NO_TESTRUN, ITEM_NO_OC_AL, MonitorItemType.None, 1, true, true, "AL")]
            public double Al { get; set; }

            [MonitorItem(new[] { AttributeCodes.OC }, TABLE_NO_TESTRUN, ITEM_NO_OC_AL_MAX, MonitorItemType.None, 1, true, true, "AL Max")]
            public double AlMax { get; set; }

            [MonitorItem(new[] { AttributeCodes.OC }, TABLE_NO_TESTRUN, ITEM_NO_OC_AL_MIN, MonitorItemType.None, 1, true, true, "AL Min")]
            public double AlMin { get; set; }

            /// <summary>
            /// Read-only result: NaN when any of Al, AlMin or AlMax is unset; otherwise 1 below the
            /// range, 2 above it, and 0 inside, with the bounds counting as inside. E.g. Al 5,
            /// AlMin 3, AlMax 4 gives 2, shown as "2".
            /// </summary>
            [MonitorItem(new[] { AttributeCodes.OC }, TABLE_NO_TESTRUN, ITEM_NO_OC_AL_RANGE, MonitorItemType.None, 0, true, true, "冷媒量", "Result")]
            public double IsRefAmt
            {
                get
                {
                    if (double.IsNaN(Al) || double.IsNaN(AlMin) || double.IsNaN(AlMax))
                    {
                        return double.NaN;
                    }
                    if (Al < AlMin)
                    {
                        return 1;
                    }
                    if (Al > AlMax)
                    {
                        return 2;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Every stored value starts as NaN, so unset items display as empty text rather than
            /// 0.
            /// </summary>
            public TestRunData(MainteToolNetLibrary lib) : base(lib)
            {
                Tem = double.NaN;
                SHm = double.NaN;
                Al = double.NaN;
                AlMax = double.NaN;
                AlMin = double.NaN;
            }
        }
    }
}
