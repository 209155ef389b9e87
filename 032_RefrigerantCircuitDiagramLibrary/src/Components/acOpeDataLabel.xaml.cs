/*
 * Labels that show operation data by filling in a format: placeholders matched by a regex in
 * TextFormat become a list of items, each the name or the value of a conversion-table entry, plus
 * a format with numbered slots. ApplyOperationData resolves each item against an
 * OperationDataContainer, blanks SC when SH is also shown, and sets Text, which is empty when no
 * value was found. Design mode shows table labels and a fixed sample value. The first data found
 * fixes m_unitKey, which GetConvInfo hands to tooltips. acOpeDataLabel_Special works the same way
 * with its own pattern naming eLabelID items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using RefrigerantCircuitDiagramLibrary.Tips;

namespace RefrigerantCircuitDiagramLibrary.Components
{
    /// <summary>運転データを表示するラベル。</summary>
    public class acOpeDataLabel : acLabel, ITips_Conv
    {
        /// <summary>運転データの表示項目の種類を表す</summary>
        public enum eItemKind
        {
            /// <summary>項目の名称</summary>
            Name,
            /// <summary>項目の値</summary>
            Value
        }

        /// <summary>運転データの特殊な表示項目を表す</summary>
        public enum eItemNo
        {
            /// <summary>該当なし</summary>
            None = -1,
            /// <summary>アドレス</summary>
            Address = -2,
            /// <summary>型式</summary>
            Model = -3
        }

        /// <summary>運転データの表示項目のデータを扱うクラス。</summary>
        private class convItem
        {
            /// <summary>表示項目の種類</summary>
            private eItemKind mm_kind;

            /// <summary>表示項目の種類</summary>
            public eItemKind Kind
            {
                get { return this.mm_kind; }
                set { this.mm_kind = value; }
            }

            /// <summary>表示項目</summary>
            private ConvTableItemID mm_id;

            /// <summary>表示項目</summary>
            public ConvTableItemID ID
            {
                get { return this.mm_id; }
                set { this.mm_id = value; }
            }

            /// <summary>表示項目のインスタンスを初期化する</summary>
            public convItem(eItemKind k, ConvTableItemID i)
            {
                this.Kind = k;
                this.ID = i;
            }
        }
        /// <summary>
        /// Shared by every label and built once in the static constructor; initialize uses it to
        /// tell known IDs from unknown ones, and names are read from its Label.
        /// </summary>
        public static Dictionary<ConvTableItemID, ConvTableItem> ms_convItems;

        /// <summary>フォーマット文字列</summary>
        public static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register("TextFormat", typeof(string), typeof(acOpeDataLabel), new FrameworkPropertyMetadata(""));

        /// <summary>acOpeDataLabelクラスの初期化メソッド</summary>
        static acOpeDataLabel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acOpeDataLabel),
                new FrameworkPropertyMetadata(typeof(acOpeDataLabel)));

            // ToDictionary throws if two records share an ID, which would make this type's
            // initializer fail.
            ms_convItems = ConvTableManager.GetAllConvTable().Records.ToDictionary(item => item.ID);
        }

        /// <summary>acOpeDataLabelクラスの初期化メソッド</summary>
        public acOpeDataLabel()
        {
            this.Loaded += new RoutedEventHandler(this__loaded);
        }

        /// <summary>初期化処理</summary>
        private void this__loaded(object sende, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ツールチップ情報が有るかどうかを取得する
        /// </summary>
        /// <param name="clientPt"> ツールチップに表示するための座標データ</param>
        /// <param name="sender"> イベントの送信元</param>
        /// <param name="convInfo"> 変換テーブル情報</param>
        /// <returns> ツールチップ情報の有無 (true = 有, false = 無</returns>
        public virtual bool GetConvInfo(object sender, Point clientPt, out TipsConvInfo convInfo)
        {
            // Only the first distinct ID is offered to tooltips; false only when the format has no
            // placeholders, since unknown placeholders still carry a dummy ID.
            ConvTableItemID id = this.ItemIdList.FirstOrDefault();

            if (id != null)
            {
                convInfo = new TipsConvInfo(id.Attribute, id.TableNo, id.ItemNo, m_unitKey);
                return true;
            }

            convInfo = null;
            return false;
        }

        /// <summary>表示するテキストの文字列</summary>
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>フォーマット文字列</summary>
        public string TextFormat
        {
            get { return (string)GetValue(TextFormatProperty); }
            set
            {
                this.SetValue(TextFormatProperty, value);
                // initialize must run first so that the item list and m_format match the new
                // format before the design text is rebuilt.
                this.initialize();
                this.ShowLabelTextForDesignMode();
            }
        }

        /// <summary>運転データの表示項目の一覧</summary>
        public virtual IEnumerable<ConvTableItemID> ItemIdList
        {
            get
            {
                // The format is parsed lazily on first use. Distinct uses ConvTableItemID
                // equality, so a name and a value placeholder for the same item give a single ID.
                if (this.m_items == null)
                {
                    this.initialize();
                }
                // A new list is built on every read, so callers cannot change m_items through it.
                return this.m_items.Select(item => item.ID).Distinct().ToList();
            }
        }

        /// <summary>表示項目の一覧</summary>
        private List<convItem> m_items;

        // フォーマットで書かれている文字列を、表示用の文字列に置き換えたもの
        private string m_format;
        /// <summary>
        /// Set by the first value lookup that finds displayable data and not reset afterwards; it
        /// is passed on to tooltip info.
        /// </summary>
        protected string m_unitKey;

        public static string LabelStr_Address
        {
            // Chosen on each read by Settings.IsJp, so a change of language is reflected the next
            // time labels are built.
            get { return Settings.IsJp ? (string)ek.aja() : (string)ek.ajb(); }
        }
        public static string LabelStr_Model
        {
            get { return Settings.IsJp ? (string)ek.aiy() : (string)ek.aiz(); }
        }

        /// <summary>運転データの表示項目の設定を行う</summary>
        public static string MakeItemIDStr(eItemKind kind, ConvTableItemID id)
        {
            return MakeItemIDStr(kind, id.Attribute, id.TableNo, id.ItemNo);
        }
        public static string MakeItemIDStr(eItemKind kind, string attr, int convTblNo, int itemNo)
        {
            // The Name and Value kinds get different markers, and the item number is formatted
            // with its own format string before it is inserted.
            return string.Format((string)ek.ajd(), kind == eItemKind.Name ? ek.ait() : ek.aiv(), attr, convTblNo, itemNo.ToString((string)ek.aje()));
        }
        protected virtual void initialize()
        {
            int cnt = 0;
            // Gives each match the next number from cnt, 0, 1, 2 and so on, as its slot text; cnt
            // belongs to the enclosing method and is reset before Replace uses this.
            object replaceEvaluator(Match a)
            {
                return string.Format((string)ek.agh(), (cnt++).ToString());
            }
            this.m_items = new List<convItem>();
            string patString = (string)ek.ajc();

            // TextFormat defaults to empty, which yields no items, and the label stays unchanged.
            foreach (Match m in Regex.Matches(this.TextFormat, patString).OfType<Match>())
            {
                // Group 1 is compared upper-cased to the Name marker, so case does not matter; any
                // other text counts as Value.
                var kind = (m.Groups[1].Value.ToUpper() == (string)ek.ait() ? eItemKind.Name : eItemKind.Value);
                var attr = m.Groups[2].Value;
                var tblNo = int.Parse(m.Groups[3].Value, System.Globalization.NumberStyles.HexNumber);// '#'以降の16進数文字を数値に
                // The item number is hexadecimal too; e.g. "1A" gives 26.
                var itemNo = int.Parse(m.Groups[5].Value, System.Globalization.NumberStyles.HexNumber);

                // A non-empty group 4 makes the item number negative, which is how the codes -2
                // Address and -3 Model are reached; e.g. group 4 present with "2" gives -2.
                if (m.Groups[4].Value.Any())
                {
                    itemNo *= -1;
                }
                var id = new ConvTableItemID(attr, tblNo, itemNo);

                // IDs missing from the table are replaced: Address and Model keep their number
                // with an empty attribute and table 0, so the switch cases later catch them.
                // Anything else becomes the None dummy, whose name is never found in ms_convItems.
                if (!ms_convItems.ContainsKey(id))
                {
                    var itemNoType = (eItemNo)itemNo;

                    if (itemNoType == eItemNo.Address || itemNoType == eItemNo.Model)
                    {
                        id = new ConvTableItemID("", 0, itemNo); // ダミーのデータに置き換える
                    }
                    else
                    {
                        id = new ConvTableItemID("", 0, (int)eItemNo.None); // 文字列を指定する以外のいみのないデータ
                    }
                }
                // Items are added in match order, so m_items[k] supplies the value for the k-th
                // numbered slot.
                this.m_items.Add(new convItem(kind, id));
            }

            // Replace visits the same matches in the same order, so restarting cnt at 0 gives the
            // k-th match number k, in step with m_items.
            cnt = 0;
            this.m_format = Regex.Replace(this.TextFormat, patString, a => (string)replaceEvaluator(a));
        }

        /// <summary>設計モードで表示するラベル文字の設定を行う</summary>
        public void ShowLabelTextForDesignMode()
        {
            // An empty container stands in for data: in design mode names come from the table
            // (Address and Model from their localized strings), and every value is the fixed
            // sample string.
            this.ApplyOperationData(new OperationDataContainer(0, "", "", "", false, new OperationDataDictionary(), new List<OperationDataContainer>()), isDesignMode: true);
        }

        /// <summary><see cref="OperationData"/>に変更があった項目に対応する表示文字列を通知する</summary>
        /// <param name="myOpeData"></param>
        /// <param name="isDesignMode"></param>
        public virtual void ApplyOperationData(OperationDataContainer myOpeData, bool isDesignMode = false)
        {
            if (this.m_items == null)
            {
                this.initialize();
            }

            // With no placeholders Text is left exactly as it was.
            if (!this.m_items.Any()) return;

            var values = new List<string>();

            foreach (var item in this.m_items)
            {
                switch (item.Kind)
                {
                    case eItemKind.Name:
                        values.Add(getItemName(item.ID, myOpeData, isDesignMode));
                        break;

                    case eItemKind.Value:
                        values.Add(getItemValue(item.ID, myOpeData, isDesignMode));
                        break;
                }
            }

            // This runs before formatting, so a suppressed SC value also counts as empty in the
            // all-empty check below.
            this.adjustValues(this.m_items, values);

            // データが全く取れなかったときは何も表示させない
            if (values.Any(a => (!string.IsNullOrEmpty(a))))
            {
                // values has one entry per match, in step with the slot numbers, so each slot has
                // a value to fill it.
                this.Text = string.Format(this.m_format, values.ToArray());
            }
            else
            {
                this.Text = "";
            }
        }

        /// <summary>SHとSCの値が両方あるときはSCの値を表示しない</summary>
        private void adjustValues(List<convItem> items, List<string> vals)
        {
            // Only Value items count, and whitespace counts as absent; e.g. SH "5" and SC "3"
            // clear the SC slot, while SH "" leaves SC shown.
            if (isValid(vals, items, ConvTableItemID.MakeID_SH()) && isValid(vals, items, ConvTableItemID.MakeID_SC()))
            {
                // FindIndex finds only the first SC Value item, so only that one is blanked.
                vals[getIndexOfItem(items, ConvTableItemID.MakeID_SC())] = "";
            }
        }

        /// <summary>指定した項目の値が有効かどうか</summary>
        private bool isValid(List<string> vals, List<convItem> items, ConvTableItemID id)
        {
            var index = getIndexOfItem(items, id);
            // A missing item gives index -1, which fails the range check and counts as invalid.
            return 0 <= index && index < vals.Count && !string.IsNullOrEmpty(vals[index].Trim());
        }

        /// <summary>指定した項目の値の位置を取得する</summary>
        private int getIndexOfItem(List<convItem> items, ConvTableItemID id)
        {
            // Only Value items match, so a Name placeholder for SC keeps its label.
            return items.FindIndex(i => i.Kind.Equals(eItemKind.Value) && i.ID.Equals(id));
        }

        /// <summary>表示項目の名称を取得する</summary>
        private string getItemName(ConvTableItemID id, OperationDataContainer myOpeData, bool isDesignMode)
        {
            // Address and Model names come from the localized properties whether or not data is
            // present.
            switch (id.ItemNo)
            {
                case (int)eItemNo.Model:
                    return LabelStr_Model;
                case (int)eItemNo.Address:
                    return LabelStr_Address;
                default:
                    break;
            }

            // Outside design mode the name is hidden when no matching data exists or the data
            // cannot be displayed, so a name never shows without its data.
            if (!isDesignMode)
            {
                var data = id.FindMatchData(myOpeData);

                if (data == null) return "";

                if (!data.CanDisplay) return "";
            }

            // Unknown IDs, including the None dummy, have no entry and give an empty name.
            return ms_convItems.ContainsKey(id) ? ms_convItems[id].Label : "";
        }
        /// <summary>表示項目の値を取得する</summary>
        private string getItemValue(ConvTableItemID id, OperationDataContainer myOpeData, bool isDesignMode)
        {
            // In design mode every value, Address and Model included, is the same fixed sample
            // text.
            if (isDesignMode) return (string)ek.aix();

            switch (id.ItemNo)
            {
                case (int)eItemNo.Model:
                    return myOpeData.Model;
                case (int)eItemNo.Address:
                    return myOpeData.Address.ToString();
                default:
                    break;
            }

            var data = id.FindMatchData(myOpeData);

            if (data == null) return "";

            if (!data.CanDisplay) return "";

            // The first value found fixes the unit key; later items and later updates keep it.
            if (this.m_unitKey == null)
            {
                this.m_unitKey = getUnitKey(myOpeData, data);
            }
            // Value_Display supplies the text as the data presents it; no extra formatting is done
            // here.
            return data.Value_Display;
        }

        /// <summary>運転データが属するユニットのキーを取得する</summary>
        protected string getUnitKey(OperationDataContainer myOpeData, OperationData data)
        {
            // The label's own unit is checked first, then related units in order; data found in
            // none of them gives "".
            if (myOpeData.OperationDataDictionary.Values.Contains(data))
            {
                return myOpeData.UnitKey;
            }

            var cnt = myOpeData.RelationUnitDatas.FirstOrDefault(a => a.OperationDataDictionary.Values.Contains(data));

            if (cnt != null)
            {
                return cnt.UnitKey;
            }
            return "";
        }

        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            acOpeDataLabel obj = new acOpeDataLabel();
            Copy(obj);
            return obj;
        }

        /// <summary>コントロールの複製、プロパティのコピー</summary>
        /// <param name="target">複製先</param>
        public override void Copy(object target)
        {
            // Setting TextFormat on the clone parses it again and refreshes the clone's
            // design-mode text.
            base.Copy(target);
            (target as acOpeDataLabel).TextFormat = this.TextFormat;
        }
    }

    /// <summary>
    /// 使用できるすべての特殊文字列を表示できるコントロール。
    /// </summary>
    public class acOpeDataLabel_Special : acOpeDataLabel
    {
        /// <summary>テキストの初期値</summary>
        public static readonly DependencyProperty DefaultStrProperty =
            DependencyProperty.Register("DefaultStr", typeof(string), typeof(acOpeDataLabel_Special));

        /// <summary>テキストの初期値</summary>
        public string DefaultStr
        {
            get { return (string)GetValue(DefaultStrProperty); }
            set
            {
                // Setting DefaultStr parses TextFormat again and redraws the design text, which
                // for this class is DefaultStr itself.
                this.SetValue(DefaultStrProperty, value);
                this.initialize();
                this.ShowLabelTextForDesignMode();
            }
        }

        /// <summary>特殊表示項目の種類</summary>
        public enum eLabelID
        {
            VB3,
            VB3_1,
            TH31,
            TH31_1
        }

        /// <summary>特殊文字列置換の表示項目</summary>
        private class labelItem
        {
            /// <summary>表示項目の種類</summary>
            private eItemKind mp_kind;

            /// <summary>表示項目の種類</summary>
            public eItemKind Kind
            {
                get { return this.mp_kind; }
                set { this.mp_kind = value; }
            }

            /// <summary>表示項目</summary>
            private eLabelID mp_id;

            /// <summary>表示項目</summary>
            public eLabelID ID
            {
                get { return this.mp_id; }
                set { this.mp_id = value; }
            }

            /// <summary>表示項目のインスタンスを初期化する</summary>
            public labelItem(eItemKind k, eLabelID i)
            {
                this.Kind = k;
                this.ID = i;
            }
        }

        /// <summary>acOpeDataLabel_Specialクラスの初期化メソッド</summary>
        static acOpeDataLabel_Special()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(acOpeDataLabel_Special),
                new FrameworkPropertyMetadata(typeof(acOpeDataLabel_Special)));
        }

        public override IEnumerable<ConvTableItemID> ItemIdList
        {
            // No IDs are listed here; this class's GetConvInfo reads m_tipsItemId instead.
            get { return new ConvTableItemID[] { }; }
        }

        /// <summary>フォーマット文字列</summary>
        private string m_specialFormat;
        /// <summary>特殊文字列置換の一覧</summary>
        List<labelItem> m_labelItems;
        /// <summary>ツールチップに表示する項目</summary>
        private ConvTableItemID m_tipsItemId;

        /// <summary>ツールチップに表示する情報</summary>
        /// <param name="clientPt"> ツールチップに表示するための座標データ</param>
        /// <param name="sender"> イベントの送信元</param>
        /// <param name="convInfo"> 変換テーブル情報</param>
        /// <returns> ツールチップ情報の有無 (true = 有, false = 無</returns>
        public override bool GetConvInfo(object sender, Point clientPt, out TipsConvInfo convInfo)
        {
            // Set by the first special item that returned displayable data; until
            // ApplyOperationData finds some, no tooltip info is given.
            ConvTableItemID id = this.m_tipsItemId;

            if (id != null)
            {
                convInfo = new TipsConvInfo(id.Attribute, id.TableNo, id.ItemNo, m_unitKey);
                return true;
            }

            convInfo = null;
            return false;
        }

        /// <summary>運転データの表示項目の設定を行う</summary>
        public static string MakeItemIDStr(eItemKind kind, eLabelID id)
        {
            // The eLabelID name is written into the placeholder, which is the form Enum.Parse in
            // initialize reads back.
            return string.Format((string)ek.aiu(), kind == eItemKind.Name ? ek.ait() : ek.aiv(), id.ToString());
        }

        /// <summary>文字列置換で指定できる特殊項目のうち、
        /// 基本的にはここで定義しておいた特殊項目を表示させる。</summary>
        protected override void initialize()
        {
            int cnt = 0;
            object replaceEvaluator(Match a)
            {
                return string.Format((string)ek.agh(), (cnt++).ToString());
            }
            this.m_labelItems = new List<labelItem>();
            // A pattern separate from the base class's; group 2 holds the eLabelID name.
            string patString = (string)ek.ais();

            foreach (Match m in Regex.Matches(this.TextFormat, patString).OfType<Match>())
            {
                var kind = (m.Groups[1].Value.ToUpper() == (string)ek.ait() ? eItemKind.Name : eItemKind.Value);

                try
                {
                    // Enum.Parse is case-sensitive, and it also accepts numbers, so "2" gives
                    // TH31.
                    eLabelID id = (eLabelID)Enum.Parse(typeof(eLabelID), m.Groups[2].Value);
                    this.m_labelItems.Add(new labelItem(kind, id));
                }
                catch
                {
                    // A name that is not in eLabelID still takes its place, as an ID getLabelAndData
                    // leaves blank, because Regex.Replace numbers its placeholder too and the values
                    // must stay in step with the placeholder indexes.
                    this.m_labelItems.Add(new labelItem(kind, (eLabelID)(-1)));
                }
            }

            cnt = 0;
            // The same renumbering as in the base class keeps the slots in step with m_labelItems.
            this.m_specialFormat = Regex.Replace(this.TextFormat, patString, a => (string)replaceEvaluator(a));
        }

        public override void ApplyOperationData(OperationDataContainer myOpeData, bool isDesignMode = false)
        {
            // Design mode returns before any parsing, so m_labelItems can stay null until the
            // first real data arrives.
            if (isDesignMode)
            {
                this.Text = this.DefaultStr;
                return;
            }
            if (this.m_labelItems == null)
            {
                this.initialize();
            }

            // Caches each ID's name and value, so a Name and a Value placeholder for the same ID
            // cost only one lookup.
            var valPairs = new Dictionary<eLabelID, string[]>();
            var values = new List<string>();

            foreach (var item in this.m_labelItems)
            {
                if (!valPairs.ContainsKey(item.ID))
                {
                    string name, value;
                    this.getLabelAndData(myOpeData, item.ID, out name, out value);
                    valPairs[item.ID] = new string[] { name, value };
                }

                // Index 0 holds the name and index 1 the value.
                values.Add(item.Kind == eItemKind.Name ? valPairs[item.ID][0] : valPairs[item.ID][1]);
            }

            // データが全く取れなかったときは何も表示させない
            if (values.Any(a => (!string.IsNullOrEmpty(a.Trim()))))
            {
                // Unlike the base class, values that are only whitespace count as empty here, and
                // no SH/SC adjustment is made.
                this.Text = string.Format(this.m_specialFormat, values.ToArray());
            }
            else
            {
                this.Text = "";
            }
        }

        /// <summary>特殊項目の名称と値を取得する</summary>
        private void getLabelAndData(OperationDataContainer myData, eLabelID id, out string LabelStr, out string DataStr)
        {
            // Both outputs start empty, so an undefined ID such as -1 from initialize's catch
            // yields two blanks.
            LabelStr = DataStr = "";

            switch (id)
            {
                case eLabelID.VB3:
                    this.getLabelAndData(myData, eSpCondItems.HBHS_VB3, ref LabelStr, ref DataStr);
                    break;
                case eLabelID.VB3_1:
                    this.getLabelAndData(myData, eSpCondItems.HBHS_VB3_1, ref LabelStr, ref DataStr);
                    break;
                case eLabelID.TH31:
                    this.getLabelAndData(myData, eSpCondItems.HBHS_TH31, ref LabelStr, ref DataStr);
                    break;
                case eLabelID.TH31_1:
                    this.getLabelAndData(myData, eSpCondItems.HBHS_TH31_1, ref LabelStr, ref DataStr);
                    break;
                default:
                    break;
            }
        }

        /// <summary>特殊条件の項目の名称と値を取得する</summary>
        private void getLabelAndData(OperationDataContainer myData, eSpCondItems item,
            ref string LabelStr, ref string DataStr)
        {
            // Data is matched through a special-condition ID, but the label is read using the
            // matched data's own ID.
            var id = new ConvTableItemID_SpecialCondition(item);
            var data = id.FindMatchData(myData);
            if (data == null) return;
            if (!data.CanDisplay) return;

            LabelStr = ms_convItems.ContainsKey(data.ID) ? ms_convItems[data.ID].Label : "";
            DataStr = data.Value_Display;
            // The first hit wins and is kept for tooltips on later updates.
            if(this.m_tipsItemId == null)
            {
                this.m_tipsItemId = data.ID;
            }
            if (this.m_unitKey == null)
            {
                this.m_unitKey = getUnitKey(myData, data);
            }
        }

        /// <summary>自身の複製を可能な限り軽量に行ったインスタンスを返す。</summary>
        /// <returns>自身の複製</returns>
        public override object CloneLight()
        {
            acOpeDataLabel_Special obj = new acOpeDataLabel_Special();
            Copy(obj);
            return obj;
        }

        /// <summary>コントロールの複製、プロパティのコピー</summary>
        /// <param name="target">複製先</param>
        public override void Copy(object target)
        {
            // base.Copy already sets TextFormat on the clone, and setting DefaultStr then parses
            // it again and shows DefaultStr.
            base.Copy(target);
            (target as acOpeDataLabel_Special).DefaultStr = this.DefaultStr;
        }
    }
}
