using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// What the LEV diagnosis shows: a header and one row per indoor unit for each of the groups A
    /// and B, and the message line. The checkout lacks this class; the members are those LevDiagnosis
    /// fills (fields, as it hands them on by ref). GetCopy copies the rows too, so the copy a cycle
    /// changes leaves the model it was taken from as it was.
    /// </summary>
    public class LevDiagDispModel
    {
        public class TblHeadModel
        {
            public string Caption;
            public string TeOc;
            public string Th2Min;

            public TblHeadModel GetCopy()
            {
                return (TblHeadModel)MemberwiseClone();
            }
        }

        public class TblRowDataModel
        {
            public string IcAddr;
            public string Th2;
            public string Sh;
            public string Mode;
            public string OnOff;
            public string LevDiagResult;
            public string[] CondClose = new string[3];
            public string[] CondOpen = new string[3];

            public TblRowDataModel GetCopy()
            {
                var copy = (TblRowDataModel)MemberwiseClone();
                copy.CondClose = (string[])CondClose.Clone();
                copy.CondOpen = (string[])CondOpen.Clone();
                return copy;
            }
        }

        public TblHeadModel GrpAHead = new TblHeadModel();
        public TblHeadModel GrpBHead = new TblHeadModel();
        public Dictionary<int, TblRowDataModel> GrpATblRowData = new Dictionary<int, TblRowDataModel>();
        public Dictionary<int, TblRowDataModel> GrpBTblRowData = new Dictionary<int, TblRowDataModel>();
        public string Message;
        public bool IsErrorMsg;

        public LevDiagDispModel GetCopy()
        {
            var copy = new LevDiagDispModel
            {
                GrpAHead = GrpAHead.GetCopy(),
                GrpBHead = GrpBHead.GetCopy(),
                Message = Message,
                IsErrorMsg = IsErrorMsg,
            };
            foreach (var pair in GrpATblRowData)
            {
                copy.GrpATblRowData[pair.Key] = pair.Value.GetCopy();
            }
            foreach (var pair in GrpBTblRowData)
            {
                copy.GrpBTblRowData[pair.Key] = pair.Value.GetCopy();
            }
            return copy;
        }
    }
}
