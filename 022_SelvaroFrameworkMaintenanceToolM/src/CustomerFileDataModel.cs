/*
 * Each SettingFileDataList entry holds one customer file's columns, indexed by FileDataItem;
 * ItemNum equals the column count, four.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class CustomerFileDataModel
    {
        public enum FileDataItem
        {
            FileName,
            CustomerName,
            PhoneNo,
            Tone,
            ItemNum
        }
        public List<string[]> SettingFileDataList = new List<string[]>();
    }
}
