using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// 空調機運転データファイルの詳細項目
    /// </summary>
    public class RMIDataFileItem
    {
        /// <summary>
        /// データ文字列のサイズ（max4byte）
        /// </summary>
        public byte DataSize { get; set; }

        /// <summary>
        /// データ文字列
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// データ番号（2byte）
        /// </summary>
        public Int16 DataNo { get; set; }

        /// <summary>
        /// データ番号単位を変換するためのパターン番号
        /// </summary>
        public byte ConvPattern { get; set; }

        /// <summary>
        /// 表示フォーマットのパターン番号
        /// </summary>
        public byte DispPattern { get; set; }
    }
}
