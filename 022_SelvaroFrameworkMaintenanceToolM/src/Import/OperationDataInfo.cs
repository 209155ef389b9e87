/*
 * Groups the operation records gathered from several files under one timestamp, pairing each
 * record with its source address.
 */
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// 各ファイルから集まったUnitNoごとの運転データ
    /// </summary>
    public class OperationDataInfo
    {
        /// <summary>
        /// Orders entries by DateTime ascending and matches the shape of Comparison for List.Sort.
        /// Equal times return 0, which leaves their relative order to the sort.
        /// </summary>
        public static int SortDateTime(OperationDataInfo operationDataInfo1, OperationDataInfo operationDat2)
        {
            return operationDataInfo1.DateTime.CompareTo(operationDat2.DateTime);
        }

        /// <summary>
        /// 空調機運転データ時刻
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 空調機運転データファイルのアドレスに該当するデータ
        /// </summary>
        public List<OperationData> OperationDataList { get; set; }

        /// <summary>
        /// UnitNoに対する空調機運転データ
        /// </summary>
        public class OperationData
        {
            /// <summary>
            /// ファイル名に設定されている空調機アドレス
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 空調機運転データファイルの指定日時のデータ
            /// </summary>
            public RMIDataFileData RMIData { get; set; }
        }
    }
}
