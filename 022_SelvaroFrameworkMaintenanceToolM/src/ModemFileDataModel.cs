/*
 * Each SettingFileDataList entry holds a command file's name and full text, indexed by
 * FileDataItem; ItemNum gives the count, two.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class ModemFileDataModel
    {
        public enum FileDataItem
        {
            Filename,
            Command,
            ItemNum
        }
        public List<string[]> SettingFileDataList = new List<string[]>();
    }
}
