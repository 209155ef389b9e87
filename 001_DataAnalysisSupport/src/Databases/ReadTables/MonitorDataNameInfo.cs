/*
 * Reads the monitor data name rows, each joined with its display pattern and ordered by No,
 * through the shared read steps of AbstractReadTables.
 */
using DataAnalysisSupport.Databases.ReadTables;
using System;

namespace DataAnalysisSupport.Databases.ReadTables
{
    public class MonitorDataNameInfo : AbstractReadTables<MonitorDataNameInfo.DataNameInfoRecord>
    {
        #region class

        /// <summary>
        /// Monitor data name information record class
        /// </summary>
        public class DataNameInfoRecord : IReadTablesRecord
        {
            #region Property

            public int AttributeCode { get; set; }
            public string Address { get; set; }
            public string Item { get; set; }
            public int No { get; set; }
            public int DispPattern { get; set; }

            #endregion Property

            #region Method

            public void SetFields(object[] fields)
            {
                // The field indexes follow the SELECT order: attribute_code, address, item,
                // disp_pattern, No. That is why fields[3] goes to DispPattern and fields[4] to No.
                AttributeCode = Convert.ToInt16(fields[0]);
                // The address number gets a D prefix and is zero-padded to at least four digits,
                // so 12 becomes "D0012" and 12345 stays "D12345".
                Address = string.Format("D{0:D4}", Convert.ToInt16(fields[1]));
                Item = Convert.ToString(fields[2]);
                DispPattern = Convert.ToInt16(fields[3]);
                No = Convert.ToInt16(fields[4]);
            }

            #endregion Method
        }


        #endregion class

        #region Method

        /// <summary>
        /// Gets the SQL
        /// </summary>
        /// <returns>statement</returns>
        protected override string GetSelectSQL()
        {
            // The inner join returns only the rows whose pattern matches a graph_dispattern_info
            // reference.
            return @"
SELECT  attribute_code ,
        address ,
        item ,
		disp_pattern ,
        No
FROM    monitor_data_name_info
INNER JOIN graph_dispattern_info
        ON monitor_data_name_info.pattern = graph_dispattern_info.reference
ORDER BY No;";
        }
        #endregion Method
    }
}
