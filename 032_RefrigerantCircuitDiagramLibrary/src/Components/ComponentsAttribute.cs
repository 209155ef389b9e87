/*
 * Describes how editable component properties are offered and converted. Each attribute records a
 * value type, whether free input is allowed, the values offered for selection, and how text turns
 * into a value and back. A caller can offer EnumItems as choices, turn typed text into a value
 * with Parse, and turn a value back into text with ToString. The base Parse finds a public static
 * Parse(string) on AttributeType by reflection. Subclasses narrow it with an enum check, a
 * filtered name list, numeric clamping, a length limit or a brush-name lookup.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Media;

    /// <summary>ユーザーが編集可能なプロパティに付けるAttribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class EditablePropertyBaseAttribute : Attribute
    {
        /// <summary>属性タイプ(型)</summary>
        public Type AttributeType { get; protected set; }

        /// <summary>入力ありで設定可能な場合 true</summary>
        public bool CanInput { get; protected set; }

        /// <summary>コンストラクタ。入力可能な場合 true でインスタンスを生成してください。</summary>
        /// <param name="canInput"></param>
        public EditablePropertyBaseAttribute(bool canInput)
        {
            // Only CanInput is set here; each subclass constructor sets AttributeType, which the
            // base Parse needs before it can run.
            CanInput = canInput;
        }

        /// <summary>文字列を属性の型にパース</summary>
        public virtual object Parse(string input)
        {
            // The input itself is the result when AttributeType has no static Parse(string), as
            // with string.
            object value = input;
            // Finds methods such as double.Parse or bool.Parse; an exception thrown inside it
            // reaches the caller wrapped in a TargetInvocationException by Invoke.
            MethodInfo mi = AttributeType.GetMethod("Parse", new Type[] { typeof(string) });
            if (mi != null)
                value = mi.Invoke(null, new object[] { input });
            return value;
        }

        /// <summary>選択可能な値一覧</summary>
        public virtual Array EnumItems
        {
            // No choices by default: an empty array, not null.
            get { return new object[0]; }
        }

        /// <summary>値を文字列に変換</summary>
        public virtual string ToString(object input)
        {
            // Plain ToString of the value; only the brush attribute maps it back to a colour name.
            return input.ToString();
        }
    }


    /// <summary>Enum用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyEnumAttribute : EditablePropertyBaseAttribute
    {
        /// <summary>コンストラクタ</summary>
        /// <exception cref="InvalidOperationException">t が列挙型以外の場合</exception>
        /// <param name="t">列挙型</param>
        public EditablePropertyEnumAttribute(Type t, bool canInput = false) : base(canInput)
        {
            AttributeType = t;
            // A non-enum type fails construction here, so Parse and EnumItems can hand the type to
            // Enum methods.
            if (!AttributeType.IsEnum)
                throw new InvalidOperationException();
        }

        /// <summary>文字列を属性の型にパース</summary>
        public override object Parse(string input) { return Enum.Parse(AttributeType, input); }

        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems { get { return Enum.GetValues(AttributeType); } }
    }


    /// <summary>ID for Pipe State Enum用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PipeStatePropertyEnumAttribute : EditablePropertyEnumAttribute
    {
        /// <summary>
        /// Default subset offered when no items are given. The params constructor replaces it,
        /// keeping the given order and any duplicates, and an empty array leaves an empty list that
        /// makes every Parse throw.
        /// </summary>
        private readonly System.Collections.Generic.List<ePipeState> m_enumItemFiltered = new System.Collections.Generic.List<ePipeState> { ePipeState.HPD, ePipeState.LPD, ePipeState.LPS, ePipeState.P0, ePipeState.P3};

        /// <summary>コンストラクタ</summary>
        public PipeStatePropertyEnumAttribute() : base(typeof(ePipeState))
        {
        }

        /// <summary>コンストラクタ。選択可能な値を指定する。</summary>
        public PipeStatePropertyEnumAttribute(params ePipeState[] items) : base(typeof(ePipeState))
        {
            m_enumItemFiltered = items.ToList();
        }

        /// <summary>文字列を属性の型にパース</summary>
        public override object Parse(string input)
        {
            // Rejects names outside the filtered list before Enum.Parse, which would accept every
            // ePipeState name and numeric text. The comparison is case-sensitive against each
            // member's ToString, so "LPS" passes while "lps" or "2" throws ArgumentException.
            if (m_enumItemFiltered.All(a => a.ToString() != input))
                throw new ArgumentException();

            return Enum.Parse(AttributeType, input);
        }

        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems => m_enumItemFiltered.ToArray();
    }


    /// <summary>boolean用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyBooleanAttribute : EditablePropertyBaseAttribute
    {
        /// <summary>コンストラクタ</summary>
        public EditablePropertyBooleanAttribute() : base(false)
        { AttributeType = typeof(bool); }

        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems { get { return new bool[] { true, false }; } }
    }


    /// <summary>数値用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyNumberAttribute : EditablePropertyBaseAttribute
    {
        /// <summary>入力可能な値</summary>
        protected System.Collections.Generic.IEnumerable<double> m_values;

        /// <summary>最小値。Parseで設定可能です。入力可能な場合に使用されます。</summary>
        protected double Min = double.MinValue;
        /// <summary>最大値。Parseで設定可能です。入力可能な場合に使用されます。</summary>
        protected double Max = double.MaxValue;

        /// <summary>コンストラクタ。入力可能な場合 canInput true でインスタンスを生成してください。</summary>
        /// <param name="canInput"></param>
        /// <param name="values">入力可能な値一覧</param>
        public EditablePropertyNumberAttribute(bool canInput, params double[] values) : base(canInput)
        {
            // With double as the type, the base Parse reaches double.Parse through reflection.
            AttributeType = typeof(double);
            // These values only feed EnumItems; Parse never checks membership and only clamps.
            m_values = values;
        }

        /// <summary>コンストラクタ。入力可能な場合 canInput true でインスタンスを生成してください。最小最大値の指定ができます。</summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="canInput"></param>
        /// <param name="values">入力可能な値一覧</param>
        public EditablePropertyNumberAttribute(double min, double max, bool canInput, params double[] values) : this(canInput, values)
        {
            // Without this overload, Min and Max stay at the double extremes and Parse clamps
            // nothing.
            Min = min;
            Max = max;
        }

        /// <summary>コンストラクタ。最小最大値の範囲で入力可能。</summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public EditablePropertyNumberAttribute(double min, double max) : this(min, max, true)
        {
        }

        /// <summary>文字列を属性の型にパース</summary>
        public override object Parse(string input)
        {
            // Parses with double.Parse, then clamps into Min..Max; e.g. with Min 1 and Max 500,
            // "600" gives 500 and "0.5" gives 1.
            return Math.Max(Math.Min((double)base.Parse(input), Max), Min);
        }

        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems
        {
            // Copies the stored values into a new array on every read.
            get { return m_values.ToArray(); }
        }
    }


    /// <summary>数値範囲用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyNumberRangeAttribute : EditablePropertyNumberAttribute
    {
        /// <summary>コンストラクタ。</summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="step">ステップ幅</param>
        public EditablePropertyNumberRangeAttribute(double min, double max, double step) : base(false)
        {
            AttributeType = typeof(double);
            // Min Max も範囲としては入力可能
            System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
            // Both ends are included when they fall on a step, e.g. 0, 10, 2 gives 0, 2, 4, 6, 8,
            // 10. Steps are added in decimal so fractional steps do not drift, and a step of zero or
            // less never ends the loop.
            for (decimal v = (decimal)min; v <= (decimal)max; v += (decimal)step)
                values.Add((double)v);

            // Replaces the empty list from the base constructor. Min and Max are not set here, so
            // Parse still clamps only to the double range, not to min and max.
            m_values = values;
        }
    }


    /// <summary>文字列用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyStringAttribute : EditablePropertyBaseAttribute
    {
        /// <summary>入力可能な文字列</summary>
        private System.Collections.Generic.IEnumerable<string> m_texts;

        /// <summary>入力可能な文字列の最大長</summary>
        public int MaxLenth { get; private set; }

        /// <summary>コンストラクタ。入力可能な場合 canInput true でインスタンスを生成してください。</summary>
        /// <param name="canInput"></param>
        /// <param name="values">入力可能な値一覧</param>
        public EditablePropertyStringAttribute(bool canInput, params string[] values) : base(canInput)
        {
            // string has no static Parse(string), so the base Parse hands the text back unchanged.
            AttributeType = typeof(string);
            // These values only feed EnumItems; Parse does not check text against them.
            m_texts = values;
            // No length limit unless the maxLen overload sets one.
            MaxLenth = int.MaxValue;
        }

        /// <summary>コンストラクタ。入力可能な場合 canInput true でインスタンスを生成してください。</summary>
        /// <param name="canInput"></param>
        /// <param name="maxLen">入力可能な最大長さ</param>
        /// <param name="values">入力可能な値一覧</param>
        public EditablePropertyStringAttribute(bool canInput, int maxLen, params string[] values) : this(canInput, values)
        {
            // A maxLen of 0 lets only the empty string through Parse.
            MaxLenth = maxLen;
        }

        /// <summary>文字列を属性の型にパース</summary>
        public override object Parse(string input)
        {
            string st = (string)base.Parse(input);
            // Null input becomes an empty string, so the length check and the result never see
            // null.
            if (st == null)
                st = "";
            // Text longer than MaxLenth throws a plain Exception, e.g. "abcde" with MaxLenth 4;
            // text exactly at the limit passes.
            if (st.Length > MaxLenth)
                throw new Exception();
            return st;
        }

        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems
        {
            // A new array on every read.
            get { return m_texts.ToArray(); }
        }
    }


    /// <summary>Brush用Attribute</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditablePropertyBrushesAttribute : EditablePropertyBaseAttribute
    {
        #region private field

        /// <summary>選択可能な値一覧</summary>
        private static string[] mEnumItem;

        /// <summary>Brush⇔文字列 変換用情報 </summary>
        private static System.Collections.Generic.Dictionary<string, string> mDic_BrushToText = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>文字列⇔Brush 変換用</summary>
        private static BrushConverter mConverter = new BrushConverter();

        #endregion


        /// <summary>static コンストラクタ</summary>
        static EditablePropertyBrushesAttribute()
        {
            // Brush⇔文字列 変換用情報取得
            foreach (var p in typeof(Brushes).GetProperties(BindingFlags.Static | BindingFlags.Public))
                mDic_BrushToText[mConverter.ConvertFromString(p.Name).ToString()] = p.Name;

            // The loop above keys each named Brushes property by the text of the brush converted
            // from its name, so colour text maps back to a name. Names that share a colour
            // overwrite one another, and only the one written last remains. The choice list
            // therefore holds one name per distinct colour.
            mEnumItem = mDic_BrushToText.Values.ToArray();
        }


        /// <summary>コンストラクタ</summary>
        public EditablePropertyBrushesAttribute() : base(false) 
        { AttributeType = typeof(Brushes); }


        /// <summary>文字列を属性の型にパース</summary>
        public override object Parse(string input)
        { return mConverter.ConvertFromString(input); }


        /// <summary>選択可能な値一覧</summary>
        public override Array EnumItems
        { get { return mEnumItem; } }


        /// <summary>値を文字列に変換</summary>
        public override string ToString(object input)
        {
            // A brush whose text matches a dictionary key, such as one built from a named colour,
            // is shown by that name again.
            string brushName = input.ToString();
            if (mDic_BrushToText.ContainsKey(brushName))
                return mDic_BrushToText[brushName];
            // Colours with no named entry, and any other object, come back as their plain text.
            return brushName;
        }
    }
}
