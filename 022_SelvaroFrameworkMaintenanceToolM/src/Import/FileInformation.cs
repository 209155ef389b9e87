using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// ファイル情報
    /// </summary>
    public class FileInformation
    {
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public long Size { get; internal set; }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime Date { get; internal set; }
    }
}
