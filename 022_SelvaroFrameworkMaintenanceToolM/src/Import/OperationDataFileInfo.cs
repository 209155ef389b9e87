/*
 * Holds one operation data file's identity and records: the date string and address taken from the
 * file name, the version byte, and the records for each save time. YY, MM and DD slice RequestDate
 * on every read, taking four, two and two digits starting at positions 0, 4 and 6. A shorter or
 * non-numeric string makes them throw.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// 空調機運転データファイル
    /// </summary>
    public class OperationDataFileInfo
    {
        /// <summary>
        /// 保存時；年月日
        /// </summary>
        public string RequestDate { get; set; }
        /// <summary>
        /// 保存時；年月日
        /// </summary>
        public int YY
        {
            get
            {
                return Int32.Parse(RequestDate.Substring(0, 4));
            }
        }

        public int MM
        {
            get
            {
                return Int32.Parse(RequestDate.Substring(4, 2));
            }
        }

        public int DD
        {
            get
            {
                return Int32.Parse(RequestDate.Substring(6, 2));
            }
        }

        /// <summary>
        /// ファイル名に設定されている空調機アドレス
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        public byte FileVersion { get; set; }
        /// <summary>
        /// 空調機運転データファイル指定日時毎のデータ
        /// </summary>
        public List<RMIDataFileData> Data { get; set; }
    }
}
