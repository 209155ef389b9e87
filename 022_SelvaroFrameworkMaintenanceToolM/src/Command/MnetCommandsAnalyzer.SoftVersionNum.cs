// SoftVersionNum is read by the unit classes as the software version, sub-version and unit type
// a unit has before any reply; nothing in the checkout declares it. It is Consts.SoftwareVersionInit,
// the value Consts and Constants give the same unread fields.

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command
{
    static partial class MnetCommandsAnalyzer
    {
        /// <summary>未取得のソフトウェアバージョン</summary>
        public const string SoftVersionNum = Consts.SoftwareVersionInit;
    }
}
