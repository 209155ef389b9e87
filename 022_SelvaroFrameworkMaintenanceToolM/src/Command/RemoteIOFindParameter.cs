using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC.AHCRemoteIOSettingTable;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    /// <summary>
    /// 遠隔信号の検索条件 (MnetCommandsAnalyzer.AHCRemoteIODetailSettingMon): the I/O number the reply
    /// must carry, and the command number read from it, which the remote I/O tables are searched by.
    /// The command number is the logical operator in its high nibble and the touch number in its
    /// low nibble, as the caller builds it.
    /// </summary>
    internal class RemoteIOFindParameter
    {
        public int ioNo;

        public int commandNo;

        /// <summary>a flexible setting: the table row of exactly this command number</summary>
        public bool FindExactlyCommandNo(RemoteIOTableModel row)
        {
            return row.CommandNo == commandNo;
        }

        /// <summary>a fixed setting: the table row of the same logical operator, whatever its touch number</summary>
        public bool FindExactlyLogicalOpNoOnly(RemoteIOTableModel row)
        {
            return (row.CommandNo & 0xF0) == (commandNo & 0xF0);
        }
    }
}
