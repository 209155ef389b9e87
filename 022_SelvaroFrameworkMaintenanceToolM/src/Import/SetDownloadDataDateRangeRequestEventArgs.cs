using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// ダウンロードデータの日付範囲指定処理の開始のリクエストイベントの情報
    /// </summary>
    /// <remarks>
    /// <seealso cref="MainteToolNetLibrary.SetDownloadDataDateRangeRequest"/>
    /// </remarks>
    public class SetDownloadDataDateRangeRequestEventArgs : EventArgs
    {
        /// <summary>
        /// ダウンロードを行う必要のある日付を格納したリスト
        /// </summary>
        /// <remarks>
        /// <seealso cref="MainteToolNetLibrary.SetDownloadDataDateRangeRequest"/>
        /// </remarks>
        public List<DateTime> DownliadDateList { get; set; }
    }
}
