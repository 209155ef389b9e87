namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// Item kinds of the group list. It holds separate names for web and LCD display.
    /// </summary>
    public enum MnetListAttr
    {
        Group = 0x0,
        GroupNameWeb = 0x1,
        GroupNameLcd = 0x2
    }
}
