namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Resource names of the component adorner (missing from the checkout). Callers use the member
    /// names themselves (ToString) as resource keys; nothing else is held here.
    /// </summary>
    internal enum ResourceId
    {
        STR_ADORNER_TOOLTIP,
        STR_ADORNER_MENUITEM_EDIT,
        STR_ADORNER_MENUITEM_COPY,
        STR_ADORNER_MENUITEM_PASTE,
        STR_ADORNER_MENUITEM_REMOVE,
        STR_ADORNER_MENUITEM_BRINGTOFRONT,
        STR_ADORNER_MENUITEM_BRINGTOBACK,
        CUR_MOVE_ROTATEPOINT,
    }
}
