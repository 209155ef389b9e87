/*
 * Holds the data for one pre-error monitor view: unit information, a date, a data count and a list
 * of display entries, each with an item name, its values, a vertical display position and table
 * and item numbers.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class PreErrorDataMonitorModel
    {
        public string UnitInfo { get; set; }
        public DateTime Date { get; set; }
        public int DataNum { get; set; }
        public List<PreErrorDataDispInfo> PreErrorDataDispInfoList { get; set; }

        public PreErrorDataMonitorModel()
        {
            // Created here so callers can add entries straight away; the list is null only if a
            // caller assigns null to it.
            PreErrorDataDispInfoList = new List<PreErrorDataDispInfo>();
        }

        public class PreErrorDataDispInfo
        {
            /// -------------------------------------------------------------------
            /// <summary>
            ///     囲み枠の項目名</summary>
            /// <value>
            ///     囲み枠の項目名</value>
            /// -------------------------------------------------------------------
            public string ItemName { get; set; }
            public string[] ItemValues { get; set; }
            public int ItemDispPosY { get; set; }
            public int TableNo { get; set; }
            public int ItemNo { get; set; }
        }
    }
}
