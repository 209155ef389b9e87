/*
 * A plain record of public fields paired with internal constants holding each field's column name;
 * the constants come from nameof, so renaming a field also renames its column string.
 */
using System;
using System.Data.Common;
using System.Transactions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// Serializable lets runtime serializers write every field of an instance, including all the
    /// public fields listed here.
    /// </summary>
    [Serializable]
    public class TxRxDataModel
    {
        /// <summary>
        /// No is the only field without a matching name constant below.
        /// </summary>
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

        // Column names (TxRxData binds "@" + name; the statements name the columns as the fields are named).
        internal const string MoniRecordNoName = nameof(MoniRecordNo);
        internal const string TxDateTimeName = nameof(TxDateTime);
        internal const string RxDateTimeName = nameof(RxDateTime);
        internal const string SelfAdrsName = nameof(SelfAdrs);
        internal const string UnitAdrsName = nameof(UnitAdrs);
        internal const string HDCMOPName = nameof(HDCMOP);
        internal const string XMLName = nameof(XML);
        internal const string TxOrRxName = nameof(TxOrRx);
        internal const string UpdatedName = nameof(Updated);
        internal const string CommentName = nameof(Comment);
    }
}
