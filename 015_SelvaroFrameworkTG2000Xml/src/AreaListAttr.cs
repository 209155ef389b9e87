/*
 * Enumerates two area-list attributes, with Area as 0 and AreaName as 1.
 */
namespace Selvaro.Framework.TG_2000.Xml
{
    public enum AreaListAttr
    {
        Area = 0x0,
        AreaName = 0x1
    }
}
