using System;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TendencyAnalysis.Properties;

namespace TendencyAnalysis
{
    /// <summary>
    /// 分析エンジン: holds the per-series extraction and grouping settings and the X/Y formulas,
    /// reads the SC files through DataManager, evaluates the formula chain for each group of
    /// units or terms and hands the result to the main screen as UnitData.
    /// </summary>
    public class Controller
    {
        //演算式リスト(軸1本分)
        public class FormulaList
        {
            public string label = string.Empty;
            public List<Formula> list = new List<Formula>();
        }

        //演算式(1ステップ)
        public class Formula
        {
            public Constants.Function function;
            public string data1;                    //null のときは immediate_value1 が即値
            public string data2;                    //null のときは immediate_value2 が即値、"" のときは第2引数なし
            public decimal immediate_value1;
            public decimal immediate_value2;
        }

        //表示パターン(状態値)名
        public class DispPatternName
        {
            public short value;
            public string name = string.Empty;
        }

        //グラフ1要素分のデータ
        public class UnitData : IComparable
        {
            public string name = string.Empty;
            public decimal valueX;
            public decimal valueY;

            //並べ替えは値の大きい順
            public int CompareTo(object obj)
            {
                // Anything that is not a UnitData sorts ahead of this item.
                UnitData other = obj as UnitData;
                if (other == null)
                {
                    return -1;
                }
                // Reversed arguments give a descending sort by Y. X and the name play no part.
                return other.valueY.CompareTo(this.valueY);
            }
        }

        //抽出対象の基本情報
        public class DBBaseInfo
        {
            public string attributeName = string.Empty;
            public short attributeCode;
            public List<DBExtractInfo> dbExtractInfoList = new List<DBExtractInfo>();
        }

        //SCファイル毎の抽出情報
        public class DBExtractInfo
        {
            public int scIndex;
            public string scName = string.Empty;
            public short cycleInterval;
            public List<MonUnitInfo> monUnitInfoList = new List<MonUnitInfo>();
        }

        //ユニット毎の情報
        public class MonUnitInfo
        {
            public int address;
            public short groupNo;
            public string version = string.Empty;
            public string subVersion = string.Empty;
            public string typeName = string.Empty;
            public string refrigerantSystem = string.Empty;
            public short capacity;
        }

        //演算ステップの結果の種類: レコード毎の数値、レコード毎の真偽、単一の値
        internal enum StepKind { Record, Logical, Value }

        //グループ化の単位: 名前と、対象のユニットとレコード
        internal class GraphGroup
        {
            public string name = string.Empty;
            public List<GroupMember> members = new List<GroupMember>();
        }

        internal class GroupMember
        {
            public int scIndex;
            public short cycle;
            public MonUnitInfo unit;
            public List<int> records = new List<int>();
        }

        private DataManager dataManager;
        private PresetXmlReader presetXmlReader;
        private Constants.MeasureOfPressure pressure;
        private Constants.MeasureOfTemperature temperature;
        /// <summary>
        /// These arrays are indexed by (int)Series and always hold one entry per series from the
        /// constructor on.
        /// </summary>
        private ControllerSettings.ExtractCondition[] extractCondition = new ControllerSettings.ExtractCondition[(int)Constants.Series.SeriesMax];
        private ControllerSettings.GroupingCondition[] groupingCondition = new ControllerSettings.GroupingCondition[(int)Constants.Series.SeriesMax];
        /// <summary>
        /// Indexed by (int)AxisType, X and Y.
        /// </summary>
        private FormulaList[] formula = new FormulaList[2];
        private List<UnitData>[] graphData = new List<UnitData>[(int)Constants.Series.SeriesMax];

        public Controller(List<string> dbFilePathList, Constants.MeasureOfPressure pressure, Constants.MeasureOfTemperature temperature)
        {
            this.pressure = pressure;
            this.temperature = temperature;
            for (int s = 0; s < (int)Constants.Series.SeriesMax; s++)
            {
                this.extractCondition[s] = new ControllerSettings.ExtractCondition();
                this.groupingCondition[s] = new ControllerSettings.GroupingCondition();
                this.graphData[s] = new List<UnitData>();
            }
            this.formula[(int)Constants.AxisType.AxisX] = new FormulaList();
            this.formula[(int)Constants.AxisType.AxisY] = new FormulaList();

            this.dataManager = new DataManager(dbFilePathList);
            this.presetXmlReader = new PresetXmlReader(pressure, temperature, this);
        }

        #region DataManager への委譲
        public void GetSCInfoList(ref List<DataManager.ScInfo> scInfoList)
        {
            this.dataManager.GetSCInfoList(ref scInfoList);
        }

        public void GetMaintenanceDataList(string unitType, ref List<string> maintenanceDataList)
        {
            this.dataManager.GetMaintenanceDataList(unitType, ref maintenanceDataList);
        }

        public Constants.Result GetExtractUnitAdditionalParamCandidate(Constants.Series series, string unitType, List<int> scIndexList, out DataManager.UnitAdditionalParamInfo unitAdditionalParamInfo)
        {
            return this.dataManager.GetExtractUnitAdditionalParamCandidate(series, unitType, scIndexList, out unitAdditionalParamInfo);
        }

        public Constants.Result GetDefaultTermDate(out DateTime startDateTime, out DateTime endDateTime)
        {
            return this.dataManager.GetDefaultTermDate(out startDateTime, out endDateTime);
        }

        public Constants.Result GetAddressList(int scIndex, string unitType, ref List<int> addressList)
        {
            return this.dataManager.GetAddressList(scIndex, unitType, ref addressList);
        }

        public Constants.Result GetDispPatternInfoList(string maintenanceDataName, out int dispPattern, ref List<DispPatternName> dispPatternNameList)
        {
            // Display patterns are looked up for the unit type of Series1.
            return this.dataManager.GetDispPatternInfoList(this.extractCondition[(int)Constants.Series.Series1].unitType, maintenanceDataName, out dispPattern, ref dispPatternNameList);
        }
        #endregion

        #region 系列毎の設定
        public void GetExtractCondition(Constants.Series series, out ControllerSettings.ExtractCondition condition)
        {
            condition = this.extractCondition[(int)series];
        }

        public void SetExtractCondition(Constants.Series series, ControllerSettings.ExtractCondition condition)
        {
            this.extractCondition[(int)series] = condition;
        }

        public void GetGroupingCondition(Constants.Series series, out ControllerSettings.GroupingCondition condition)
        {
            condition = this.groupingCondition[(int)series];
        }

        public void SetGroupingCondition(Constants.Series series, ControllerSettings.GroupingCondition condition)
        {
            this.groupingCondition[(int)series] = condition;
        }

        //ユニット種類の変更: 付加項目の絞り込みは種類毎なので解除する
        public void SetExtractAttributeCandidate(Constants.Series series, string unitType)
        {
            ControllerSettings.ExtractCondition condition = this.extractCondition[(int)series];
            condition.unitType = unitType;
            condition.unitAdditionalParam = Constants.UnitAdditionalParam.None;
            condition.unitAdditionalParamList.Clear();
        }
        #endregion

        #region 演算式
        public Constants.Result SetFormula(Constants.AxisType axis, FormulaList formulaList)
        {
            if (formulaList == null || formulaList.list == null)
            {
                return Constants.Result.NG;
            }
            // The list is kept as passed, not copied, so later edits by the caller change what
            // GetGraphData evaluates.
            this.formula[(int)axis] = formulaList;
            return Constants.Result.OK;
        }

        /// <summary>
        /// Checks a formula chain against the maintenance items of the current unit type.
        /// </summary>
        public Constants.Result AuthorizeFormula(FormulaList formulaList)
        {
            List<string> items = new List<string>();
            // Items are checked against the unit type of Series1, whatever series the formula is
            // used for.
            this.dataManager.GetMaintenanceDataList(this.extractCondition[(int)Constants.Series.Series1].unitType, ref items);
            return CheckFormula(formulaList, items);
        }

        /// <summary>
        /// Formula rules: 1 to MaxFunctionCount steps; each operand is an immediate value, a
        /// maintenance item or an earlier step; each function gets operands of the kind it works
        /// on; the last step gives a single value (FormulaResultKind.Value).
        /// </summary>
        internal static Constants.Result CheckFormula(FormulaList formulaList, List<string> items)
        {
            // The chain must have between 1 and MaxFunctionCount steps.
            if (formulaList == null || formulaList.list == null || formulaList.list.Count == 0 || formulaList.list.Count > Constants.MaxFunctionCount)
            {
                return Constants.Result.NG;
            }
            List<StepKind> kinds = new List<StepKind>();
            foreach (Formula step in formulaList.list)
            {
                StepKind kind;
                if (!StepResultKind(step, items, kinds, out kind))
                {
                    return Constants.Result.NG;
                }
                kinds.Add(kind);
            }
            // Only a chain whose last step gives a single value can be plotted.
            return ResultKindOf(kinds[kinds.Count - 1]) == Constants.FormulaResultKind.Value ? Constants.Result.OK : Constants.Result.NG;
        }

        internal static Constants.FormulaResultKind ResultKindOf(StepKind kind)
        {
            return kind == StepKind.Value ? Constants.FormulaResultKind.Value : Constants.FormulaResultKind.NotValue;
        }

        //先行ステップの参照なら番号(0始まり)を返す
        internal static int StepReference(string operand, int stepCount)
        {
            // A step reference is one of the two prefixes followed by a 1-based step number. Only
            // earlier steps count. A forward reference or a self-reference returns -1 and is then
            // treated as an item name. For example, prefix plus "2" with 3 earlier steps gives
            // index 1.
            foreach (string prefix in new[] { Resource_FormFormulaDetail.TXT_OPERATION_SETTING1, Resource_FormFormulaDetail.TXT_OPERATION_SETTING2 })
            {
                int no;
                // An empty prefix would match every operand, so it is skipped.
                if (!string.IsNullOrEmpty(prefix) && operand.StartsWith(prefix, StringComparison.Ordinal)
                    && int.TryParse(operand.Substring(prefix.Length), out no) && no >= 1 && no <= stepCount)
                {
                    return no - 1;
                }
            }
            return -1;
        }

        private static bool OperandKind(string data, List<string> items, List<StepKind> kinds, out StepKind kind)
        {
            kind = StepKind.Value;
            if (data == null)
            {
                return true;                                    //即値
            }
            int reference = StepReference(data, kinds.Count);
            if (reference >= 0)
            {
                kind = kinds[reference];
                return true;
            }
            // A name that is neither an immediate value nor an earlier step must be a maintenance
            // item of the current unit type.
            kind = StepKind.Record;
            return items.Contains(data);
        }

        private static bool StepResultKind(Formula step, List<string> items, List<StepKind> kinds, out StepKind kind)
        {
            kind = StepKind.Value;
            StepKind k1, k2 = StepKind.Value;
            if (!OperandKind(step.data1, items, kinds, out k1))
            {
                return false;
            }
            // Only "" marks a missing second operand. A null data2 is an immediate value and
            // counts as a Value operand.
            bool hasValue2 = step.data2 != "";
            if (hasValue2 && !OperandKind(step.data2, items, kinds, out k2))
            {
                return false;
            }
            switch (step.function)
            {
                case Constants.Function.LT:
                case Constants.Function.GT:
                case Constants.Function.LE:
                case Constants.Function.GE:
                case Constants.Function.EQ:
                case Constants.Function.NEQ:
                    // A comparison with a record operand gives a per-record condition. Two single
                    // values give a single 1 or 0, which AND, OR, NOT, COUNT and SUMTIME do not
                    // accept.
                    if (!hasValue2 || k1 == StepKind.Logical || k2 == StepKind.Logical) return false;
                    kind = (k1 == StepKind.Record || k2 == StepKind.Record) ? StepKind.Logical : StepKind.Value;
                    return true;
                case Constants.Function.ADD:
                case Constants.Function.SUB:
                case Constants.Function.MUL:
                case Constants.Function.DIV:
                    if (!hasValue2 || k1 == StepKind.Logical || k2 == StepKind.Logical) return false;
                    kind = (k1 == StepKind.Record || k2 == StepKind.Record) ? StepKind.Record : StepKind.Value;
                    return true;
                case Constants.Function.AND:
                case Constants.Function.OR:
                    kind = StepKind.Logical;
                    // Both operands must be per-record conditions. A comparison of two single
                    // values is a Value, so it cannot be joined here.
                    return hasValue2 && k1 == StepKind.Logical && k2 == StepKind.Logical;
                case Constants.Function.NOT:
                    kind = StepKind.Logical;
                    return k1 == StepKind.Logical;
                case Constants.Function.SUM:
                case Constants.Function.AVE:
                case Constants.Function.MAX:
                case Constants.Function.MIN:
                    // kind keeps its Value default, so an aggregate yields a single value that can
                    // end the chain.
                    return k1 == StepKind.Record;
                case Constants.Function.COUNT:
                case Constants.Function.SUMTIME:
                    return k1 == StepKind.Logical;
                case Constants.Function.OVER:
                case Constants.Function.UNDER:
                case Constants.Function.INTO:
                    kind = StepKind.Logical;
                    // The record operand must come first and the single value second.
                    return hasValue2 && k1 == StepKind.Record && k2 == StepKind.Value;
                default:
                    return false;
            }
        }
        #endregion

        #region プリセット
        public void GetPresetList(Constants.PresetType presetType, ref List<string> presetList)
        {
            this.presetXmlReader.GetPresetList(presetType, ref presetList);
        }

        public FormulaList GetFactoryPresetFormula(int index, string axisLabel)
        {
            return this.presetXmlReader.GetFactoryPresetFormula(index, axisLabel);
        }

        public FormulaList GetUserPresetFormula(int index, string axisLabel)
        {
            return this.presetXmlReader.GetUserPresetFormula(index, axisLabel);
        }

        public Constants.Result SetNewUserPreset(FormulaList formulaList)
        {
            return this.presetXmlReader.SetNewUserPreset(formulaList);
        }

        public Constants.Result DeleteUserPreset(int index)
        {
            return this.presetXmlReader.DeleteUserPreset(index);
        }

        //単位の変更: メーカープリセットは単位毎のファイルなので読み直す
        public void updateMeasureSetting(Constants.MeasureOfPressure pressure, Constants.MeasureOfTemperature temperature)
        {
            this.pressure = pressure;
            this.temperature = temperature;
            // Rebuilt so that the presets are read again for the new units.
            this.presetXmlReader = new PresetXmlReader(pressure, temperature, this);
        }
        #endregion

        #region グラフデータ
        /// <summary>
        /// Reads the units of the series' extraction, groups them (and their records) by the
        /// series' grouping, evaluates the Y formula (and the X formula for a scatter graph) for
        /// each group and keeps the result for RepositionGraphData.
        /// </summary>
        public Constants.Result GetGraphData(Constants.GraphType graphType, Constants.Series series, ref List<UnitData> units, BackgroundWorker worker)
        {
            ControllerSettings.ExtractCondition extract = this.extractCondition[(int)series];
            ControllerSettings.GroupingCondition grouping = this.groupingCondition[(int)series];
            // The list is replaced before any early return. After an NG or a cancel,
            // RepositionGraphData therefore gives an empty list, not the previous result.
            this.graphData[(int)series] = new List<UnitData>();

            DBBaseInfo baseInfo = new DBBaseInfo();
            if (this.dataManager.GetDBBaseInfo(series, extract, baseInfo) != Constants.Result.OK)
            {
                return Constants.Result.NG;
            }

            //対象レコード(期間指定で絞り込み)
            Dictionary<int, Dictionary<int, DateTime>> recordTimes = new Dictionary<int, Dictionary<int, DateTime>>();
            foreach (DBExtractInfo sc in baseInfo.dbExtractInfoList)
            {
                List<DataManager.MonDateTimeInfo> times = new List<DataManager.MonDateTimeInfo>();
                if (this.dataManager.GetMonitorDateTimeInfoList(sc.scIndex, ref times) != Constants.Result.OK)
                {
                    return Constants.Result.NG;
                }
                // Records outside the period are dropped here, and only the records kept here can
                // reach any group. ToDictionary throws if a file returns the same recordNo twice.
                recordTimes[sc.scIndex] = times.Where(t => InTerm(t.monDateTime, extract)).ToDictionary(t => t.recordNo, t => t.monDateTime);
            }

            List<GraphGroup> groups = MakeGroups(grouping, baseInfo, recordTimes);
            // The cache is shared by all groups, so a unit that appears in several groups (term,
            // block or location grouping) is read from the file only once per item.
            Dictionary<string, Dictionary<long, decimal>> cache = new Dictionary<string, Dictionary<long, decimal>>();
            for (int g = 0; g < groups.Count; g++)
            {
                if (worker != null)
                {
                    if (worker.CancellationPending)
                    {
                        return Constants.Result.NG;
                    }
                    // groups.Count is at least 1 inside the loop, so there is no division by zero.
                    // For example, group 3 of 8 reports 300 / 8 = 37.
                    worker.ReportProgress(g * 100 / groups.Count);
                }
                GraphGroup group = groups[g];
                Func<string, Dictionary<long, decimal>> load = item => this.LoadItem(baseInfo.attributeCode, item, group, cache);
                object valueY, valueX = 0m;
                // Both axes share the load function and cache, so an item used in both formulas is
                // read once.
                Constants.Result ret = EvaluateSteps(this.formula[(int)Constants.AxisType.AxisY], load, group.members, out valueY);
                if (ret == Constants.Result.OK && graphType == Constants.GraphType.Scatter)
                {
                    ret = EvaluateSteps(this.formula[(int)Constants.AxisType.AxisX], load, group.members, out valueX);
                }
                // Any result other than OK or NG, such as DB_NO_DATA from an aggregate with no
                // records, drops only this group. The series as a whole still succeeds.
                if (ret != Constants.Result.OK && ret != Constants.Result.NG)
                {
                    continue;                                   //データなし
                }
                // A result that is not a decimal means the chain ended on per-record values.
                // valueX starts as 0m, so graphs that are not scatter graphs pass this check with
                // X = 0.
                if (ret == Constants.Result.NG || !(valueY is decimal) || !(valueX is decimal))
                {
                    return Constants.Result.NG;                 //演算できない、または結果が単一の値でない
                }
                this.graphData[(int)series].Add(new UnitData { name = group.name, valueX = (decimal)valueX, valueY = (decimal)valueY });
            }
            if (worker != null)
            {
                worker.ReportProgress(100);
            }
            this.RepositionGraphData(series, out units);
            return Constants.Result.OK;
        }

        /// <summary>Returns fresh copies of the series' last result, in its original order.</summary>
        public Constants.Result RepositionGraphData(Constants.Series series, out List<UnitData> units)
        {
            // Fresh copies, so changes by the caller do not alter the stored result.
            units = new List<UnitData>();
            if (this.graphData[(int)series] == null)
            {
                return Constants.Result.NG;
            }
            foreach (UnitData unit in this.graphData[(int)series])
            {
                units.Add(new UnitData { name = unit.name, valueX = unit.valueX, valueY = unit.valueY });
            }
            return Constants.Result.OK;
        }

        /// <summary>
        /// Period filter: inside startDate..endDate (whole days), in a month whose Constants.Month
        /// bit is set and on a weekday whose Constants.DayOfWeek bit is set.
        /// </summary>
        internal static bool InTerm(DateTime time, ControllerSettings.ExtractCondition extract)
        {
            if (!extract.termSetting)
            {
                return true;
            }
            DateTime start, end;
            // A date that does not parse leaves that side open. Comparing only dates keeps every
            // record from the end date, whatever its time of day.
            if (DateTime.TryParse(extract.startDate, out start) && time.Date < start.Date)
            {
                return false;
            }
            if (DateTime.TryParse(extract.endDate, out end) && time.Date > end.Date)
            {
                return false;
            }
            // January is bit 0 and December is bit 11.
            if ((extract.month & (1 << (time.Month - 1))) == 0)
            {
                return false;
            }
            //Constants.DayOfWeek は月曜が最下位ビット、System.DayOfWeek は日曜が 0
            int weekdayBit = ((int)time.DayOfWeek + 6) % 7;
            return (extract.dayOfWeek & (1 << weekdayBit)) != 0;
        }

        //期間グループの番号: 年は StartYear から、月 0-11、日 0-30、曜日は月曜 0
        internal static int TermSlot(Constants.GroupingType type, DateTime time)
        {
            switch (type)
            {
                // A year before StartYear gives a negative slot.
                case Constants.GroupingType.TermYear: return time.Year - Constants.StartYear;
                case Constants.GroupingType.TermMonth: return time.Month - 1;
                case Constants.GroupingType.TermDate: return time.Day - 1;
                default: return ((int)time.DayOfWeek + 6) % 7;
            }
        }

        //内訳指定なしの期間グループ名: 年、月(1-12)、日、曜日(System.DayOfWeek)の数字
        internal static string TermName(Constants.GroupingType type, DateTime time)
        {
            switch (type)
            {
                case Constants.GroupingType.TermYear: return time.Year.ToString();
                case Constants.GroupingType.TermMonth: return time.Month.ToString();
                case Constants.GroupingType.TermDate: return time.Day.ToString();
                // Uses the System.DayOfWeek number, with Sunday as 0. TermOrder moves it back to
                // Monday first.
                default: return ((int)time.DayOfWeek).ToString();
            }
        }

        /// <summary>
        /// Splits the extracted units (and, for the term types, their records) into the named
        /// groups the grouping condition asks for.
        /// </summary>
        internal static List<GraphGroup> MakeGroups(ControllerSettings.GroupingCondition grouping, DBBaseInfo baseInfo, Dictionary<int, Dictionary<int, DateTime>> recordTimes)
        {
            List<GraphGroup> groups = new List<GraphGroup>();
            Func<string, GraphGroup> groupOf = name =>
            {
                GraphGroup found = groups.Find(g => g.name == name);
                if (found == null)
                {
                    found = new GraphGroup { name = name };
                    groups.Add(found);
                }
                return found;
            };
            bool manyFiles = baseInfo.dbExtractInfoList.Count > 1;
            bool termType = grouping.type >= Constants.GroupingType.TermYear && grouping.type <= Constants.GroupingType.TermWeekday;

            // Creating the detail groups first keeps their order as in the detail list, whatever
            // order the units fill them in. Groups that stay empty are removed at the end.
            if (grouping.type == Constants.GroupingType.Block || grouping.type == Constants.GroupingType.Location
                || (termType && grouping.termSetting))
            {
                foreach (ControllerSettings.GroupingConditionDetail detail in grouping.detail)
                {
                    groupOf(detail.name);
                }
            }

            foreach (DBExtractInfo sc in baseInfo.dbExtractInfoList)
            {
                Dictionary<int, DateTime> times;
                if (!recordTimes.TryGetValue(sc.scIndex, out times))
                {
                    times = new Dictionary<int, DateTime>();
                }
                foreach (MonUnitInfo unit in sc.monUnitInfoList)
                {
                    Func<List<int>, GroupMember> member = records => new GroupMember { scIndex = sc.scIndex, cycle = sc.cycleInterval, unit = unit, records = records };
                    List<int> all = times.Keys.OrderBy(r => r).ToList();
                    string name = null;
                    switch (grouping.type)
                    {
                        case Constants.GroupingType.Unit:
                            // With several files the file name is prefixed, so equal addresses
                            // from different files stay in separate groups.
                            name = manyFiles ? sc.scName + "-" + unit.address : unit.address.ToString();
                            break;
                        case Constants.GroupingType.RefrigerantSystem:
                            // Units with no refrigerant system get no name and join no group.
                            name = string.IsNullOrEmpty(unit.refrigerantSystem) ? null : (manyFiles ? sc.scName + "-" : "") + unit.refrigerantSystem;
                            break;
                        case Constants.GroupingType.Group:
                            name = (manyFiles ? sc.scName + "-" : "") + unit.groupNo;
                            break;
                        case Constants.GroupingType.TypeName:
                            name = unit.typeName;
                            break;
                        case Constants.GroupingType.SwVersion:
                            name = unit.version;
                            break;
                        case Constants.GroupingType.SwSubVersion:
                            name = unit.version + unit.subVersion;
                            break;
                        case Constants.GroupingType.Capacity:
                            name = unit.capacity.ToString();
                            break;
                        case Constants.GroupingType.Block:
                            foreach (ControllerSettings.GroupingConditionDetail detail in grouping.detail)
                            {
                                // A unit listed in several blocks joins each of those groups with
                                // all its records.
                                if (detail.data.Contains(unit.address)) groupOf(detail.name).members.Add(member(all));
                            }
                            break;
                        case Constants.GroupingType.Location:
                            foreach (ControllerSettings.GroupingConditionDetail detail in grouping.detail)
                            {
                                if (detail.data.Contains(sc.scIndex)) groupOf(detail.name).members.Add(member(all));
                            }
                            break;
                        default:
                            if (grouping.termSetting)
                            {
                                foreach (ControllerSettings.GroupingConditionDetail detail in grouping.detail)
                                {
                                    // Keeps the unit's records whose slot is listed in this
                                    // detail. The unit joins only when at least one record
                                    // matches.
                                    List<int> records = all.Where(r => detail.data.Contains(TermSlot(grouping.type, times[r]))).ToList();
                                    if (records.Count > 0) groupOf(detail.name).members.Add(member(records));
                                }
                            }
                            else
                            {
                                // Each distinct slot becomes a group named after its first record.
                                // groupOf merges groups with the same name across units and files.
                                foreach (IGrouping<int, int> term in all.GroupBy(r => TermSlot(grouping.type, times[r])).OrderBy(t => t.Key))
                                {
                                    groupOf(TermName(grouping.type, times[term.First()])).members.Add(member(term.ToList()));
                                }
                            }
                            break;
                    }
                    if (name != null)
                    {
                        groupOf(name).members.Add(member(all));
                    }
                }
            }
            if (termType && !grouping.termSetting)
            {
                groups.Sort((a, b) => TermOrder(grouping.type, a.name).CompareTo(TermOrder(grouping.type, b.name)));
            }
            // Cuts the list before the empty groups are removed, so the limit counts detail groups
            // that may end up empty.
            if (grouping.type == Constants.GroupingType.Location && groups.Count > Constants.GROUPING_LOCATION_MAX)
            {
                groups.RemoveRange(Constants.GROUPING_LOCATION_MAX, groups.Count - Constants.GROUPING_LOCATION_MAX);
            }
            // Groups with no units, and so with no records, are never returned.
            groups.RemoveAll(g => g.members.Count == 0);
            return groups;
        }

        //曜日は月曜始まりで並べる
        private static int TermOrder(Constants.GroupingType type, string name)
        {
            // Only called when the term grouping has no details. Group names are then the numbers
            // from TermName, so the parse holds.
            int value = int.Parse(name);
            // For example, Sunday "0" gives 6 and Monday "1" gives 0, so Sunday sorts last.
            return type == Constants.GroupingType.TermWeekday ? (value + 6) % 7 : value;
        }

        //保守項目1つ分の、グループ内の全メンバーのレコード値(キーはメンバー番号とレコード番号)
        private Dictionary<long, decimal> LoadItem(short attributeCode, string item, GraphGroup group, Dictionary<string, Dictionary<long, decimal>> cache)
        {
            Dictionary<long, decimal> values = new Dictionary<long, decimal>();
            for (int m = 0; m < group.members.Count; m++)
            {
                GroupMember member = group.members[m];
                // The key is per file, unit and item. Records are filtered per member below, so
                // term groups of one unit can share one read.
                string key = member.scIndex + "/" + member.unit.address + "/" + item;
                Dictionary<long, decimal> unitValues;
                if (!cache.TryGetValue(key, out unitValues))
                {
                    unitValues = new Dictionary<long, decimal>();
                    string columnNo, columnInfo;
                    // When the column cannot be found, an empty set is cached for the unit and
                    // item. The unit then adds no records, and the file is not asked again.
                    if (this.dataManager.GetColumnNo(member.scIndex, this.pressure, this.temperature, Resources.SQL_SELECT_CLMN_NO, out columnNo, out columnInfo,
                        new SqlCeParameter("@attr", attributeCode), new SqlCeParameter("@item", item)) == Constants.Result.OK)
                    {
                        List<DataManager.ExtractResultData> rows = new List<DataManager.ExtractResultData>();
                        string dataSql = Resources.SQL_SELECT_I60_DATA + columnInfo + Resources.SQL_SELECT_I60_DATA_FROM;
                        this.dataManager.GetDBDataTable(member.scIndex, dataSql, ref rows, new SqlCeParameter("@addr", member.unit.address));
                        foreach (DataManager.ExtractResultData row in rows)
                        {
                            // A later row with the same record number replaces the earlier one.
                            unitValues[row.recordNo] = row.data;
                        }
                    }
                    cache[key] = unitValues;
                }
                // Only the records chosen for this member by period and grouping are kept.
                foreach (int record in member.records)
                {
                    decimal value;
                    if (unitValues.TryGetValue(record, out value))
                    {
                        // Packs the member index into the upper 32 bits and the record number into
                        // the lower 32, so the same record number from two units in one group
                        // stays apart. The (uint) cast keeps a negative record number from filling
                        // the upper half with sign bits. For example, member 2 and record 5 give 2
                        // << 32 | 5 = 8589934597.
                        values[((long)m << 32) | (uint)record] = value;
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Runs the formula chain. A step's result is either a set of per-record values (items,
        /// arithmetic on items, and 1/0 for conditions) or a single decimal (aggregates and
        /// arithmetic on single values). Returns DB_NO_DATA when an aggregate has no record to
        /// work on, NG when the chain is empty or a step cannot be computed.
        /// </summary>
        internal static Constants.Result EvaluateSteps(FormulaList formulaList, Func<string, Dictionary<long, decimal>> load, List<GroupMember> members, out object result)
        {
            result = null;
            if (formulaList == null || formulaList.list == null || formulaList.list.Count == 0)
            {
                return Constants.Result.NG;
            }
            List<object> steps = new List<object>();
            foreach (Formula step in formulaList.list)
            {
                object v1 = Operand(step.data1, step.immediate_value1, steps, load);
                // "" means the step has no second operand, and Apply then gets null. null means
                // the immediate value, not "no operand".
                object v2 = step.data2 == "" ? null : Operand(step.data2, step.immediate_value2, steps, load);
                object answer;
                Constants.Result ret = Apply(step.function, v1, v2, members, out answer);
                if (ret != Constants.Result.OK)
                {
                    return ret;
                }
                steps.Add(answer);
            }
            result = steps[steps.Count - 1];
            return Constants.Result.OK;
        }

        private static object Operand(string data, decimal immediate, List<object> steps, Func<string, Dictionary<long, decimal>> load)
        {
            if (data == null)
            {
                return immediate;
            }
            int reference = StepReference(data, steps.Count);
            return reference >= 0 ? steps[reference] : load(data);
        }

        private static bool Compare(Constants.Function function, decimal a, decimal b)
        {
            switch (function)
            {
                case Constants.Function.LT: return a < b;
                case Constants.Function.GT: return a > b;
                case Constants.Function.LE: return a <= b;
                case Constants.Function.GE: return a >= b;
                case Constants.Function.EQ: return a == b;
                default: return a != b;
            }
        }

        //レコード毎の値どうし(または値と即値)を組み合わせる。片方にしかないレコードは除く
        private static object Combine(object v1, object v2, Func<decimal, decimal, decimal?> op)
        {
            Dictionary<long, decimal> d1 = v1 as Dictionary<long, decimal>;
            Dictionary<long, decimal> d2 = v2 as Dictionary<long, decimal>;
            if (d1 == null && d2 == null)
            {
                // Both operands are single values here, so the result is a single value too, for
                // example 1 or 0 from a comparison of two immediates.
                return op((decimal)v1, (decimal)v2);
            }
            Dictionary<long, decimal> result = new Dictionary<long, decimal>();
            // Walks the keys of the first per-record operand, and the TryGetValue checks below
            // skip keys the other one lacks. The result holds only the records in both. For
            // example, {1,2,3} with {2,3,4} gives {2,3}. A single value pairs with every record.
            IEnumerable<long> keys = d1 != null ? d1.Keys : d2.Keys;
            foreach (long key in keys)
            {
                decimal a, b;
                if (d1 != null) { if (!d1.TryGetValue(key, out a)) continue; } else a = (decimal)v1;
                if (d2 != null) { if (!d2.TryGetValue(key, out b)) continue; } else b = (decimal)v2;
                decimal? c = op(a, b);
                if (c.HasValue)
                {
                    result[key] = c.Value;
                }
            }
            return result;
        }

        private static Constants.Result Apply(Constants.Function function, object v1, object v2, List<GroupMember> members, out object answer)
        {
            answer = null;
            // Null when the first operand is a single value. The aggregates below then return NG.
            Dictionary<long, decimal> records = v1 as Dictionary<long, decimal>;
            switch (function)
            {
                case Constants.Function.LT:
                case Constants.Function.GT:
                case Constants.Function.LE:
                case Constants.Function.GE:
                case Constants.Function.EQ:
                case Constants.Function.NEQ:
                    answer = Combine(v1, v2, (a, b) => Compare(function, a, b) ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.ADD:
                case Constants.Function.SUB:
                case Constants.Function.MUL:
                case Constants.Function.DIV:
                    if (!(v1 is Dictionary<long, decimal>) && !(v2 is Dictionary<long, decimal>))
                    {
                        decimal ans;
                        Constants.Result ret = Constants.FourArithmeticOperation(function, (decimal)v1, (decimal)v2, out ans);
                        answer = ans;
                        return ret;
                    }
                    //レコード毎の計算で割り切れないレコード(0除算)は除く
                    answer = Combine(v1, v2, (a, b) =>
                    {
                        // A zero divisor drops just that record rather than the whole step. A
                        // division of two single values instead returns the
                        // FourArithmeticOperation result as it is.
                        if (function == Constants.Function.DIV && b == 0) return null;
                        decimal ans;
                        return Constants.FourArithmeticOperation(function, a, b, out ans) == Constants.Result.OK ? ans : (decimal?)null;
                    });
                    return Constants.Result.OK;
                case Constants.Function.AND:
                    answer = Combine(v1, v2, (a, b) => (a != 0 && b != 0) ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.OR:
                    answer = Combine(v1, v2, (a, b) => (a != 0 || b != 0) ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.NOT:
                    // The 0m second operand only gives Combine something to pair with. The result
                    // has the keys of v1, or is a single value when v1 is one.
                    answer = Combine(v1, 0m, (a, b) => a == 0 ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.OVER:
                    answer = Combine(v1, v2, (a, b) => a > b ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.UNDER:
                    answer = Combine(v1, v2, (a, b) => a < b ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.INTO:
                    answer = Combine(v1, v2, (a, b) => a == b ? 1m : 0m);
                    return Constants.Result.OK;
                case Constants.Function.SUM:
                case Constants.Function.AVE:
                case Constants.Function.MAX:
                case Constants.Function.MIN:
                case Constants.Function.COUNT:
                case Constants.Function.SUMTIME:
                    if (records == null)
                    {
                        return Constants.Result.NG;
                    }
                    // Average, Max and Min throw on an empty sequence, so an empty record set
                    // gives DB_NO_DATA instead. SUM, COUNT and SUMTIME give 0 for no records.
                    if (records.Count == 0 && function != Constants.Function.COUNT && function != Constants.Function.SUMTIME && function != Constants.Function.SUM)
                    {
                        return Constants.Result.DB_NO_DATA;
                    }
                    switch (function)
                    {
                        case Constants.Function.SUM: answer = records.Values.Sum(); break;
                        case Constants.Function.AVE: answer = records.Values.Average(); break;
                        case Constants.Function.MAX: answer = records.Values.Max(); break;
                        case Constants.Function.MIN: answer = records.Values.Min(); break;
                        // Counts the records whose condition holds, that is, the non-zero records.
                        case Constants.Function.COUNT: answer = (decimal)records.Values.Count(v => v != 0); break;
                        default:
                            //成立したレコード数 × 収集周期(秒) / 3600 = 時間
                            decimal seconds = 0;
                            foreach (KeyValuePair<long, decimal> record in records)
                            {
                                // Gets the member index back from the upper 32 bits of the key
                                // built in LoadItem. The members list must therefore be the same
                                // list, in the same order, that LoadItem walked for this group.
                                if (record.Value != 0) seconds += members[(int)(record.Key >> 32)].cycle;
                            }
                            // For example, 120 records that hold, with a 30 second cycle, give
                            // 3600 seconds, which is 1 hour with the divisor above.
                            answer = seconds / Constants.CYCLE_INTERVAL_SEC_PER_HOUR;
                            break;
                    }
                    return Constants.Result.OK;
                default:
                    return Constants.Result.NG;
            }
        }
        #endregion
    }
}
