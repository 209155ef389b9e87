namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Diagnostics.Common
{
    /// <summary>
    /// Progress of a diagnosis process (AbsProcessBase.OnProgress).
    /// </summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
