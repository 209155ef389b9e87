namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// Item kinds of the group list. It holds separate names for web and LCD display.
    /// </summary>
    public enum MnetListAttr
    {
        Group = 0x0,
        GroupNameWeb = 0x1,
        GroupNameLcd = 0x2,
        // Names 034 uses (it was written for another version of these messages); nothing here reads them.
        Addr00,
        Addr01,
        Addr02,
        Addr03,
        Addr04,
        Addr05,
        Addr06,
        Addr07,
        Addr08,
        Addr09,
        Addr10,
        Addr11,
        Addr12,
        Addr13,
        Addr14,
        Addr15,
        Addr16,
        Addr17,
        Addr18,
        Addr19,
        Addr20,
        Addr21,
        Addr22,
        Addr23,
        Addr24,
        Addr25,
        Addr26,
        Addr27,
        Addr28,
        Addr29,
        Addr30,
        Addr31,
        GetLevelList
    }
}
