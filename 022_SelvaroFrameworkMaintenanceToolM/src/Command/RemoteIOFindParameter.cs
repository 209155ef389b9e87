namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// 遠隔信号の検索条件 (MnetCommandsAnalyzer.AHCRemoteIODetailSettingMon: the I/O number the reply must carry)
    /// </summary>
    internal class RemoteIOFindParameter
    {
        public int ioNo;
    }
}
