using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using F = TendencyAnalysis.Constants.Function;
using G = TendencyAnalysis.Constants.GroupingType;

namespace TendencyAnalysis.Tests
{
    /// <summary>The engine's rules, called as Controller.GetGraphData and AuthorizeFormula call them.</summary>
    public class EngineTests
    {
        /// <summary>
        /// The items of the unit type. CheckFormula rejects any other operand name.
        /// </summary>
        private static readonly List<string> Items = new List<string> { "Temp", "Comp" };

        // A step: a null operand is the immediate value, "" is no second operand.
        private static Controller.Formula S(F f, string d1, string d2 = "", decimal v1 = 0, decimal v2 = 0) =>
            new Controller.Formula { function = f, data1 = d1, data2 = d2, immediate_value1 = v1, immediate_value2 = v2 };

        private static Controller.FormulaList L(params Controller.Formula[] steps) =>
            new Controller.FormulaList { list = steps.ToList() };

        /// <summary>
        /// Record numbers start at 1: Rec(10, 20, 30, 40) gives {1:10, 2:20, 3:30, 4:40}.
        /// </summary>
        private static Dictionary<long, decimal> Rec(params decimal[] values) =>
            values.Select((v, i) => new { v, i }).ToDictionary(x => (long)x.i + 1, x => x.v);

        private static object Eval(params Controller.Formula[] steps)
        {
            // "None" has no records, so an aggregate over it gives DB_NO_DATA.
            var data = new Dictionary<string, Dictionary<long, decimal>> { ["Temp"] = Rec(10, 20, 30, 40), ["Comp"] = Rec(0, 1, 1, 0), ["None"] = Rec() };
            // One member with a 60 s cycle, which SUMTIME uses.
            var members = new List<Controller.GroupMember> { new Controller.GroupMember { cycle = 60 } };
            object result;
            var ret = Controller.EvaluateSteps(L(steps), item => data[item], members, out result);
            // Gives the value when evaluation succeeds, and the result code otherwise, so either
            // can be compared.
            return ret == Constants.Result.OK ? result : ret;
        }

        [Fact]
        public void FormulasNeedKnownOperandsEarlierStepsTheRightKindsAndASingleValueAtTheEnd()
        {
            // "Y1" is the result of step 1.
            Assert.Equal(Constants.Result.OK, Controller.CheckFormula(L(S(F.GT, "Temp", null, 0, 30), S(F.COUNT, "Y1")), Items));
            Assert.Equal(Constants.Result.OK, Controller.CheckFormula(L(S(F.SUM, "Temp"), S(F.DIV, "Y1", null, 0, 2)), Items));

            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.GT, "Temp", null, 0, 30)), Items));          // ends in a condition
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.SUM, "Pressure")), Items));                 // not an item of the unit type
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.SUM, "Y2"), S(F.SUM, "Temp")), Items));     // a later step
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.AND, "Temp", "Comp")), Items));             // AND of values
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.COUNT, "Temp")), Items));                   // COUNT of values
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(S(F.OVER, "Temp", "Comp")), Items));            // threshold not a value
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(), Items));
            // One step more than MaxFunctionCount is rejected.
            Assert.Equal(Constants.Result.NG, Controller.CheckFormula(L(Enumerable.Repeat(S(F.SUM, "Temp"), Constants.MaxFunctionCount + 1).ToArray()), Items));
        }

        [Fact]
        public void AggregatesWorkOnTheRecordsAndConditionsCountThem()
        {
            Assert.Equal(100m, Eval(S(F.SUM, "Temp")));
            Assert.Equal(25m, Eval(S(F.AVE, "Temp")));
            Assert.Equal(40m, Eval(S(F.MAX, "Temp")));
            Assert.Equal(10m, Eval(S(F.MIN, "Temp")));
            // Of 10, 20, 30 and 40, three are at least 20.
            Assert.Equal(3m, Eval(S(F.GE, "Temp", null, 0, 20), S(F.COUNT, "Y1")));
            Assert.Equal(1m, Eval(S(F.LT, "Temp", null, 0, 20), S(F.COUNT, "Y1")));
            // Comp is 0, 1, 1, 0, so two records differ from 0.
            Assert.Equal(2m, Eval(S(F.NEQ, "Comp", null, 0, 0), S(F.COUNT, "Y1")));
            // SUMTIME: records that hold × the 60 s cycle / 3600 = hours
            Assert.Equal(0.05m, Eval(S(F.GT, "Temp", null, 0, 15), S(F.SUMTIME, "Y1")));
            Assert.Equal(Constants.Result.DB_NO_DATA, Eval(S(F.AVE, "None")));
        }

        [Fact]
        public void LogicThresholdsAndArithmeticCombineRecordByRecord()
        {
            // Temp > 15 holds for records 2 to 4, and Comp == 1 for records 2 and 3. AND gives 2
            // records and OR gives 3.
            Assert.Equal(2m, Eval(S(F.GT, "Temp", null, 0, 15), S(F.EQ, "Comp", null, 0, 1), S(F.AND, "Y1", "Y2"), S(F.COUNT, "Y3")));
            Assert.Equal(3m, Eval(S(F.GT, "Temp", null, 0, 15), S(F.EQ, "Comp", null, 0, 1), S(F.OR, "Y1", "Y2"), S(F.COUNT, "Y3")));
            // NOT of Comp == 1 leaves records 1 and 4.
            Assert.Equal(2m, Eval(S(F.EQ, "Comp", null, 0, 1), S(F.NOT, "Y1"), S(F.COUNT, "Y2")));
            // OVER 25 keeps 30 and 40; UNDER 25 keeps 10 and 20.
            Assert.Equal(2m, Eval(S(F.OVER, "Temp", null, 0, 25), S(F.COUNT, "Y1")));
            Assert.Equal(2m, Eval(S(F.UNDER, "Temp", null, 0, 25), S(F.COUNT, "Y1")));
            Assert.Equal(1m, Eval(S(F.INTO, "Temp", null, 0, 30), S(F.COUNT, "Y1")));
            // 15 + 25 + 35 + 45 = 120.
            Assert.Equal(120m, Eval(S(F.ADD, "Temp", null, 0, 5), S(F.SUM, "Y1")));
            // Records 1 and 4 have Comp 0, which leaves 20/1 + 30/1 = 50.
            Assert.Equal(50m, Eval(S(F.DIV, "Temp", "Comp"), S(F.SUM, "Y1")));            // records dividing by 0 drop out
            // 100 × 0.75 = 75.
            Assert.Equal(75m, Eval(S(F.SUM, "Temp"), S(F.MUL, "Y1", null, 0, 0.75m)));
            // A single value divided by 0: FourArithmeticOperation logs the error with a hidden string.
            Assert.Equal("bj.yo", Driver.HiddenStop(Assert.ThrowsAny<Exception>(() => Eval(S(F.SUM, "Temp"), S(F.DIV, "Y1", null, 0, 0)))));
        }

        [Fact]
        public void ThePeriodFilterKeepsTheDaysMonthsAndWeekdaysSet()
        {
            // December 1 to 20, December only, Mondays only.
            var extract = new ControllerSettings.ExtractCondition { termSetting = true, startDate = "2026/12/01", endDate = "2026/12/20", month = (int)Constants.Month.Dec, dayOfWeek = (int)Constants.DayOfWeek.Mon };
            Assert.True(Controller.InTerm(new DateTime(2026, 12, 14, 23, 0, 0), extract));    // a Monday
            Assert.False(Controller.InTerm(new DateTime(2026, 12, 13, 12, 0, 0), extract));   // a Sunday
            Assert.False(Controller.InTerm(new DateTime(2026, 12, 21, 0, 0, 0), extract));    // after the end
            // 127 sets all seven low bits. With it the Sunday of the end date passes, up to 23:59.
            extract.dayOfWeek = 127;
            Assert.True(Controller.InTerm(new DateTime(2026, 12, 20, 23, 59, 0), extract));
            extract.month = (int)Constants.Month.Nov;
            Assert.False(Controller.InTerm(new DateTime(2026, 12, 14), extract));
            // A default condition has no term setting, so any time passes.
            Assert.True(Controller.InTerm(new DateTime(2020, 1, 1), new ControllerSettings.ExtractCondition()));
        }

        /// <summary>
        /// SC A has units 51 and 52, and SC B has its own 51. The same address in two SCs forms two
        /// groups.
        /// </summary>
        private static Controller.DBBaseInfo Units() => new Controller.DBBaseInfo
        {
            dbExtractInfoList =
            {
                new Controller.DBExtractInfo { scIndex = 0, scName = "A", cycleInterval = 60, monUnitInfoList =
                {
                    new Controller.MonUnitInfo { address = 51, groupNo = 1, typeName = "TYPEA-P200", version = "1.0", subVersion = "a", capacity = 10, refrigerantSystem = "R1" },
                    new Controller.MonUnitInfo { address = 52, groupNo = 1, typeName = "TYPEA-P200", version = "1.1", subVersion = "a", capacity = 12, refrigerantSystem = "R2" },
                } },
                new Controller.DBExtractInfo { scIndex = 1, scName = "B", cycleInterval = 60, monUnitInfoList =
                {
                    new Controller.MonUnitInfo { address = 51, groupNo = 2, typeName = "TYPEB-P250", version = "1.0", subVersion = "b", capacity = 10 },
                } },
            },
        };

        private static List<string> Names(G type, bool termSetting = false, params ControllerSettings.GroupingConditionDetail[] detail)
        {
            // Record times by SC index: A has three records (Sun 12/13, Mon 12/14, Tue 1/5) and B
            // has one (Mon 11/30). Each unit takes all its SC's records.
            var times = new Dictionary<int, Dictionary<int, DateTime>>
            {
                [0] = new Dictionary<int, DateTime> { [1] = new DateTime(2026, 12, 13), [2] = new DateTime(2026, 12, 14), [3] = new DateTime(2027, 1, 5) },
                [1] = new Dictionary<int, DateTime> { [1] = new DateTime(2026, 11, 30) },
            };
            var grouping = new ControllerSettings.GroupingCondition { type = type, termSetting = termSetting, detail = detail.ToList() };
            return Controller.MakeGroups(grouping, Units(), times).Select(g => g.name + ":" + g.members.Sum(m => m.records.Count)).ToList();
        }

        [Fact]
        public void UnitsAndTheirAttributesGroupByTheChosenKey()
        {
            Assert.Equal(new[] { "A-51:3", "A-52:3", "B-51:1" }, Names(G.Unit));
            // B's unit has no refrigerant system and forms no group.
            Assert.Equal(new[] { "A-R1:3", "A-R2:3" }, Names(G.RefrigerantSystem));
            Assert.Equal(new[] { "A-1:6", "B-2:1" }, Names(G.Group));
            Assert.Equal(new[] { "TYPEA-P200:6", "TYPEB-P250:1" }, Names(G.TypeName));
            // Version 1.0 spans both SCs: A-51's 3 records plus B-51's 1 give 4.
            Assert.Equal(new[] { "1.0:4", "1.1:3" }, Names(G.SwVersion));
            Assert.Equal(new[] { "1.0a:3", "1.1a:3", "1.0b:1" }, Names(G.SwSubVersion));
            Assert.Equal(new[] { "10:4", "12:3" }, Names(G.Capacity));
            // A detail whose addresses match no unit ("none", address 9) gives no group.
            Assert.Equal(new[] { "blk:3" }, Names(G.Block, false, new ControllerSettings.GroupingConditionDetail { name = "blk", data = { 52 } }, new ControllerSettings.GroupingConditionDetail { name = "none", data = { 9 } }));
            // Location details hold SC indexes.
            Assert.Equal(new[] { "north:6", "south:1" }, Names(G.Location, false, new ControllerSettings.GroupingConditionDetail { name = "north", data = { 0 } }, new ControllerSettings.GroupingConditionDetail { name = "south", data = { 1 } }));
        }

        [Fact]
        public void TermsGroupRecordsByNumberOrByTheBreakdownSlots()
        {
            // 2026: A's 2 records × 2 units + B's 1 = 5. 2027: A's 1 × 2 = 2.
            Assert.Equal(new[] { "2026:5", "2027:2" }, Names(G.TermYear));
            Assert.Equal(new[] { "1:2", "11:1", "12:4" }, Names(G.TermMonth));
            Assert.Equal(new[] { "5:2", "13:2", "14:2", "30:1" }, Names(G.TermDate));
            // weekdays are named by System.DayOfWeek (Sunday = 0) for FormMain.updateTerm, Monday first
            Assert.Equal(new[] { "1:3", "2:2", "0:2" }, Names(G.TermWeekday));
            // breakdown slots: month 0-11, weekday Monday = 0
            Assert.Equal(new[] { "winter:7" }, Names(G.TermMonth, true, new ControllerSettings.GroupingConditionDetail { name = "winter", data = { 0, 10, 11 } }));
            // Groups follow the detail order. Slots 5 and 6 (Sat, Sun) hold 12/13 × 2.
            Assert.Equal(new[] { "weekend:2", "monday:3" }, Names(G.TermWeekday, true, new ControllerSettings.GroupingConditionDetail { name = "weekend", data = { 5, 6 } }, new ControllerSettings.GroupingConditionDetail { name = "monday", data = { 0 } }));
        }

        [Fact]
        public void SortingPutsTheLargestValueFirst()
        {
            var units = new List<Controller.UnitData> { new Controller.UnitData { name = "a", valueY = 1 }, new Controller.UnitData { name = "b", valueY = 3 }, new Controller.UnitData { name = "c", valueY = 2 } };
            // UnitData sorts by valueY, largest first.
            units.Sort();
            Assert.Equal(new[] { "b", "c", "a" }, units.Select(u => u.name));
        }
    }
}
