namespace DataAnalysisSupport.Controls.FlexGrids
{
    /// <summary>
    /// The part of AlarmFlexGrid that the checkout lacks: the formats of the condition formulas
    /// (DataTable expressions over the item columns, also shown in the grid) and their separators.
    /// Item columns are named "[attribute][address][item]", so they are quoted with backticks.
    /// </summary>
    public partial class AlarmFlexGrid
    {
        /// <summary>Joins the conditions of one alarm zone in the grid text.</summary>
        public const string FormulaSeparator = " / ";

        /// <summary>Stands for FormulaSeparator in the tooltip, one condition a line.</summary>
        public static readonly string ToolTipSeparator = System.Environment.NewLine;

        /// <summary>{0} column, {1} comparison, {2} value.</summary>
        public const string ComparisonFormat = "`{0}` {1} {2}";

        /// <summary>{0} column, {1} comparison or operator, {2} column.</summary>
        public const string MatrixComparisonFormat = "`{0}` {1} `{2}`";

        /// <summary>({0} column {1} operator {2} column) {3} comparison {4} value.</summary>
        public const string ArithmeticFormat = "(`{0}` {1} `{2}`) {3} {4}";

        /// <summary>{0} value now minus {1} value one cycle before.</summary>
        public const string AmountOfChangeFormat = "`{0}` - `{1}`";

        /// <summary>Change over the last cycle divided by the change over the cycle before: {0} now, {1} one and {2} two cycles before.</summary>
        public const string RateOfChangeFormat = "(`{0}` - `{1}`) / (`{1}` - `{2}`)";

        /// <summary>Name of the cell style of the condition column.</summary>
        public static class ColumnType
        {
            public const string Name = "ColumnType";
        }
    }
}
