/*
 * Progress payload for one file: name, percent value, position in the file list and total file
 * count.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    public class ProgressChangeModel
    {
        public string FileName { get; set; }
        public int Value { get; set; }
        public int FileIndex { get; set; }
        public int FileCount { get; set; }
    }
}
