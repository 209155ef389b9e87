/*
 * Holds one row of a conversion table: an ID, Japanese and English labels, two mask flags and one
 * pattern number per language. Label and ConvPattern choose the language from Settings.IsJp each
 * time they are read. Items start usable as both label and condition with pattern 0, and ApplyMask
 * later overwrites all four mask values.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    /// <summary>
    /// 変換テーブルCSVレコード
    /// </summary>
    public class ConvTableItem
    {
        /// <summary>
        /// 変換テーブルアイテムID
        /// </summary>
        ConvTableItemID m_id;
        public ConvTableItemID ID { get { return m_id; } private set { m_id = value; } }

        public string Attribute { get { return ID.Attribute; } }

        public string Label_Jp;
        public string Label_En;
        public string Label
        {            
            get
            {
                // Read on every access, so the result follows Settings.IsJp at call time, not at
                // construction.
                return Settings.IsJp ? Label_Jp : Label_En;
            }
        }

        /// <summary>
        /// Joins Attribute and the current-language Label through
        /// ConvTableManager.MakeItemNameWithAttribute.
        /// </summary>
        public string Label_withAttr { get { return ConvTableManager.MakeItemNameWithAttribute(Attribute, Label); } }

        bool m_canUseAsLabel;
        public bool CanUseAsLabel
        {
            get
            {
                return m_canUseAsLabel;
            }

            private set
            {
                m_canUseAsLabel = value;
            }
        }
        bool m_canUseAsCond;
        public bool CanUseAsCondition
        {
            get
            {
                return m_canUseAsCond;
            }

            private set
            {
                m_canUseAsCond = value;
            }
        }
        /// <summary>
        /// 互換パターン(JP)
        /// </summary>
        public int ConvPattern_jp;
        /// <summary>
        /// 互換パターン(EN)
        /// </summary>
        public int ConvPattern_en;
        /// <summary>
        /// 互換パターン
        /// </summary>
        public int ConvPattern
        {
            get
            {
                return Settings.IsJp ? ConvPattern_jp : ConvPattern_en;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConvTableItem(ConvTableItemID id, string lblJp, string lblEn)
        {
            // Both flags default to true and both patterns stay 0 until ApplyMask runs for this
            // ID.
            ID = id;
            Label_Jp = lblJp;
            Label_En = lblEn;
            CanUseAsLabel = true;
            CanUseAsCondition = true;
        }

        /// <summary>
        /// マスクデータに基づいたデータを適用する
        /// </summary>
        public void ApplyMask(bool canUseAsLabel, bool canUseAsCond, int convPtnJp, int convPtnEn)
        {
            CanUseAsLabel = canUseAsLabel;
            CanUseAsCondition = canUseAsCond;
            ConvPattern_jp = convPtnJp;
            ConvPattern_en = convPtnEn;
        }

        /// <summary>
        /// テスト変換テーブル作成時に使用
        /// </summary>
        public static ConvTableItem CreateConvTableItemSpecial(eSpCondItems item)
        {
            // Builds the ID from the special-condition value and takes both labels from the
            // ConvTableItemIDEx lookup, which throws KeyNotFoundException for a value with no
            // entry.
            ConvTableItemID m_id = new ConvTableItemID_SpecialCondition(item);
            return new ConvTableItem(m_id, item.ToStringJa(), item.ToStringEn())
            {
                ID = m_id,
            };
        }
    }
}
