/*
 * Holds one row of the startup count table, with one property per column. Get fills it from query
 * results, and Create reads it to bind insert parameters. The five counters are nullable ints, so
 * a missing count stays null rather than becoming 0. Unit address and attribute are plain ints
 * that default to 0. MonitorDate defaults to DateTime.MinValue until it is set.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// 起動回数情報リスト格納クラス
    /// </summary>
    public class StartupCountInfoModel
    {
        /// <summary>要求ID</summary>
        private string _requestID;

        /// <summary>
        /// 要求ID
        /// </summary>
        public string RequestID
        {
            // Get and Delete select rows by this value, so models inserted together under one
            // request ID are read back and removed as a group.
            get { return _requestID; }
            set { _requestID = value; }
        }

        /// <summary>ユニットアドレス</summary>
        private int _unitAdr;

        /// <summary>
        /// ユニットアドレス
        /// </summary>
        public int UnitAdr
        {
            // Get sorts rows using a unit ordering clause. Unlike the counters, this value is
            // never null, even for an unset model.
            get { return _unitAdr; }
            set { _unitAdr = value; }
        }

        /// <summary>ユニット属性</summary>
        private int _unitAtr;

        /// <summary>
        /// ユニット属性
        /// </summary>
        public int UnitAtr
        {
            get { return _unitAtr; }
            set { _unitAtr = value; }
        }

        /// <summary>ブロック1起動カウンタ値</summary>
        private int? _count1;

        /// <summary>
        /// ブロック1起動カウンタ値
        /// </summary>
        public int? Count1
        {
            // A null here is passed to CreateParameter as is by Create. Get sets it back to null
            // through GetNullableInt.
            get { return _count1; }
            set { _count1 = value; }
        }

        /// <summary>ブロック2起動カウンタ値</summary>
        private int? _count2;

        /// <summary>
        /// ブロック2起動カウンタ値
        /// </summary>
        public int? Count2
        {
            get { return _count2; }
            set { _count2 = value; }
        }

        /// <summary>ブロック3起動カウンタ値</summary>
        private int? _count3;

        /// <summary>
        /// ブロック3起動カウンタ値
        /// </summary>
        public int? Count3
        {
            get { return _count3; }
            set { _count3 = value; }
        }

        /// <summary>ブロック4起動カウンタ値</summary>
        private int? _count4;

        /// <summary>
        /// ブロック4起動カウンタ値
        /// </summary>
        public int? Count4
        {
            get { return _count4; }
            set { _count4 = value; }
        }

        /// <summary>ブロック5起動カウンタ値</summary>
        private int? _count5;

        /// <summary>
        /// ブロック5起動カウンタ値
        /// </summary>
        public int? Count5
        {
            get { return _count5; }
            set { _count5 = value; }
        }

        /// <summary>予備1</summary>
        private string _reserved1;

        /// <summary>
        /// 予備1
        /// </summary>
        public string Reserved1
        {
            get { return _reserved1; }
            set { _reserved1 = value; }
        }

        /// <summary>予備2</summary>
        private string _reserved2;

        /// <summary>
        /// 予備2
        /// </summary>
        public string Reserved2
        {
            get { return _reserved2; }
            set { _reserved2 = value; }
        }

        /// <summary>予備3</summary>
        private string _reserved3;

        /// <summary>
        /// 予備3
        /// </summary>
        public string Reserved3
        {
            get { return _reserved3; }
            set { _reserved3 = value; }
        }

        /// <summary>監視日時</summary>
        private DateTime _monitorDate;

        /// <summary>
        /// 監視日時
        /// </summary>
        public DateTime MonitorDate
        {
            // A model that never had this property set is inserted with DateTime.MinValue as its
            // monitor date.
            get { return _monitorDate; }
            set { _monitorDate = value; }
        }

        /// <summary>補足</summary>
        private string _comment;

        /// <summary>
        /// 補足
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
    }
}
