// Texts OfflineMain (and its OperateMode) builds the monitor list, its sort and the connection log
// line from. The class is not in the checkout.
// Given by the callers: the separators named by their members, the sort kinds MonitorInfo.GetAll
// accepts (ASC/DESC), the regex group name VarNum and a replace format that turns a width into a
// zero-padded number format ("{0:D2}" for width 2).
// Not in the checkout: the view column names and monitor type names are the hidden SQL names of
// MonitorInfo (ba), the log labels and the wildcard mark of the error-code table are nowhere; each
// of those holds its own name, and the wildcard is taken as a run of 'X' (chosen).
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal static class G50Const
    {
        internal const string AsmLoadMethod = nameof(AsmLoadMethod) + ":{0}";

        internal static class CmUnitNameString
        {
            internal const string Comma = ",";
            internal const string Semicolon = ";";
            internal const string HalfSpWaveDash = " ~ ";
            internal const string VarNum = nameof(VarNum);
            internal const string XmlOn = nameof(XmlOn);
            internal const string XmlOff = nameof(XmlOff);
            internal const string XmlKinshi0 = nameof(XmlKinshi0) + ":{0}";
            internal const string XmlKinshi1 = nameof(XmlKinshi1) + ":{0}";
            internal const string XmlKinshi2 = nameof(XmlKinshi2) + ":{0}";
            internal const string XmlKinshi3 = nameof(XmlKinshi3) + ":{0}";
            internal const string XmlKinshi4 = nameof(XmlKinshi4) + ":{0}";
            internal const string XmlKinshi5 = nameof(XmlKinshi5) + ":{0}";
            internal const string XmlKinshi6 = nameof(XmlKinshi6) + ":{0}";
            internal const string XmlKinshi7 = nameof(XmlKinshi7) + ":{0}";
            internal const string XmlKinshi8 = nameof(XmlKinshi8) + ":{0}";
            internal const string XmlKinshi9 = nameof(XmlKinshi9);
            internal const string XmlRSCommBPort = nameof(XmlRSCommBPort) + ":{0}";
        }

        internal static class RegexFormat
        {
            internal const string CodeMacroRegex = "(?<" + CmUnitNameString.VarNum + ">X+)";
            internal const string CodeMacroReplaceFormat = "{{0:D{0}}}";
        }

        internal static class MoniTypeString
        {
            internal const string StatusMoni = nameof(StatusMoni);
            internal const string System = nameof(System);
            internal const string PreError = nameof(PreError);
            internal const string Multi = nameof(Multi);
            internal const string Incident = nameof(Incident);
        }

        internal static class ViewColumnsString
        {
            internal const string MonitorID = nameof(MonitorID);
            internal const string MonitorName = nameof(MonitorName);
            internal const string MonitorTime = nameof(MonitorTime);
            internal const string UpdateTime = nameof(UpdateTime);
            internal const string RecordNo = nameof(RecordNo);
            internal const string Comment = nameof(Comment);
            internal const string Password = nameof(Password);
            internal const string AreaName = nameof(AreaName);
            internal const string CustomerName = nameof(CustomerName);
            internal const string MonitorMode = nameof(MonitorMode);
            internal const string AccessNo = nameof(AccessNo);
            internal const string SeriesNo = nameof(SeriesNo);
            internal const string SeriesName = nameof(SeriesName);
            internal const string MoniType = nameof(MoniType);
            internal const string SystemName = nameof(SystemName);
        }

        internal static class SortKindString
        {
            internal const string Asc = "ASC";
            internal const string Desc = "DESC";
        }
    }
}
