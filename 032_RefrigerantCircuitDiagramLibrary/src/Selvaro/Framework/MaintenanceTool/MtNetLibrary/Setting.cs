namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Hidden-string accessor of the animation master's folder, attribute folder and file extension
    /// (missing from the checkout). The text is left out, so each returns null and a job that needs
    /// one of these strings stops there.
    /// </summary>
    internal sealed class Setting
    {
        internal static string AnimationAttributeName() { return null; }
        internal static string AnimationFileExt() { return null; }
        internal static string AnimationPath() { return null; }
    }
}
