using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// 空調機運転データファイル指定日時毎のデータ
    /// </summary>
    public class RMIDataFileData
    {
        /// <summary>
        /// 保存時；時
        /// </summary>
        public byte SaveHour { get; set; }
        /// <summary>
        /// 保存時；分
        /// </summary>
        public byte SaveMinute { get; set; }
        /// <summary>
        /// データ件数
        /// </summary>
        public byte DataCount { get; set; }

        /// <summary>
        /// 空調機運転データファイルの詳細項目
        /// </summary>
        public List<RMIDataFileItem> Item { get; set; }
    }
}
