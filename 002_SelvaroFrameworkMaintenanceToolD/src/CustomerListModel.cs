/*
 * Holds one customer list row as public fields, filled by position from CustomerList's read
 * queries.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    /// <summary>
    /// CM客先リストテーブルのDataオブジェクト
    /// </summary>
    public class CustomerListModel
    {
        public int CustomerNo;
        public string CustomerName;
        public int AreaNo;
        public string Comment;
        public DateTime Updated;

    }
}
