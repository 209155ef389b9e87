using System;
using System.Data.Common;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Serializable includes every public field in the serialized form, so renaming, reordering or
    /// retyping a field changes what earlier serialized data reads back into.
    /// </summary>
    [Serializable]
    public class TxRxDataModel
    {
        public int No;
        public int MoniRecordNo;
        public DateTime TxDateTime;
        public DateTime RxDateTime;
        public byte SelfAdrs;
        public byte UnitAdrs;
        public string HDCMOP;
        public string XML;
        public byte TxOrRx;
        public DateTime Updated;
        public string Comment;
    }
}
