/*
 * Parses a tab-separated monitor information file into one Record. The first line is a four-column
 * header holding the request ID, two interval values and the centralized controller address. The
 * request date is pulled out of the file-name part of the request ID by a pattern from tv. Each
 * later line for which GetReadLine returns a non-null result becomes a five-column DataRecord
 * appended to DataRecordList, with its connection string passed through UnEscapeCsv.
 * isTopRecordRead switches the loop from header mode to data mode after the first line. A missing
 * file, a rejected header or any exception returns false with record set to null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// MonitorInfo.dat
    /// </summary>
    public class MonitorInfoFile : BralefenFile
    {
        public class Record
        {

            public string RequestID { get; set; }

            public DateTime RequestDate { get; set; }

            public string SendInterval { get; set; }

            public string SendCommandInterval { get; set; }

            public string CentralizedControllerAddress { get; set; }

            public List<DataRecord> DataRecordList { get; set; }

            public class DataRecord
            {
                public string UnitAddress { get; set; }

                public string GroupNo { get; set; }

                public string BranchNo { get; set; }

                public string UnitCapacity { get; set; }

                public string ConnectionString { get; set; }
            }
        }

        private enum Column
        {
            /// <summary>データ部</summary>
            UnitAddress = 0,
            GroupNo = 1,
            BranchNo = 2,
            UnitCapacity = 3,
            ConnectionString = 4,
            /// <summary>終端に設定したすべての項目数</summary>
            Count = 5
        }

        private enum ColumnTop
        {
            /// <summary>データ部</summary>
            RequestID = 0,
            SendInterval = 1,
            SendCommandInterval = 2,
            CentralizedControllerAddress = 3,
            /// <summary>終端に設定したすべての項目数</summary>
            Count = 4
        }
        /// <summary>
        /// 監視情報ファイル読み込み
        /// </summary>
        /// <param name="fileName">読み込みファイル名</param>
        /// <param name="record">1つの運転データ情報</param>
        /// <returns>True：読み込み成功、False:失敗</returns>
        public bool LoadFile(string fileName, out Record record)
        {
            //監視情報ファイル(MonitorInfo.dat)の取得依頼時刻
            record = null;
            // Cleared as soon as the first line is read. An empty file never enters the loop, so
            // it returns true with record still null.
            bool isTopRecordRead = true;
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding((string)tv.cto())))
                {
                    while (!sr.EndOfStream)
                    {
                        if (isTopRecordRead)
                        {
                            string[] items = GetReadLine(sr.ReadLine(), (int)ColumnTop.Count,
                                '\t', false, (string)tv.ctw());
                            isTopRecordRead = false;
                            if (items == null)
                            {
                                // A header that GetReadLine rejects ends the whole load, so no
                                // data row is read without a header.
                                return false;
                            }
                            record = new Record();
                            record.RequestID = items[(int)ColumnTop.RequestID];
                            // The pattern runs on Path.GetFileName(RequestID), so any directory
                            // part is dropped first. If it does not match, RequestDate keeps its
                            // default DateTime.MinValue. If ParseExact rejects the formatted text,
                            // the exception is caught below and the load fails.
                            Match m = new Regex((string)tv.fbm(),
                                RegexOptions.IgnoreCase)
                                .Match(Path.GetFileName(record.RequestID));
                            if (m.Success)
                            {
                                string requestDate = string.Format((string)tv.cts(),
                                    m.Groups[(string)tv.det()].Value,
                                    m.Groups[(string)tv.deu()].Value);
                                record.RequestDate = DateTime.ParseExact(requestDate, (string)tv.dan(),null);
                            }
                            record.SendInterval = items[(int)ColumnTop.SendInterval];
                            record.SendCommandInterval = items[(int)ColumnTop.SendCommandInterval];
                            record.CentralizedControllerAddress = items[(int)ColumnTop.CentralizedControllerAddress];
                            // The list is created only here, so the data branch depends on the
                            // header branch having run first.
                            record.DataRecordList = new List<Record.DataRecord>();
                        }
                        else
                        {
                            string[] items = GetReadLine(sr.ReadLine(), (int)Column.Count,
                                '\t', false, (string)tv.ctw());
                            // Data rows that GetReadLine rejects are skipped without failing the
                            // load, unlike a rejected header.
                            if (items != null)
                            {
                                Record.DataRecord dataRecord = new Record.DataRecord();
                                dataRecord.UnitAddress = items[(int)Column.UnitAddress];
                                dataRecord.GroupNo = items[(int)Column.GroupNo];
                                dataRecord.BranchNo = items[(int)Column.BranchNo];
                                dataRecord.UnitCapacity = items[(int)Column.UnitCapacity];
                                // Only the connection string is unescaped; the other columns are
                                // stored exactly as read.
                                dataRecord.ConnectionString = UnEscapeCsv(items[(int)Column.ConnectionString]);
                                record.DataRecordList.Add(dataRecord);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // エラー
                record = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// CSV用にエスケープされた値を元に戻す
        /// </summary>
        /// <param name="unEscapeCsv">エスケープされた値</param>
        /// <returns>元に戻した値（null または空の場合は空文字）</returns>
        private string UnEscapeCsv(string unEscapeCsv)
        {
            // Null and empty input both map to "", so ConnectionString is never null for a loaded
            // row.
            if (string.IsNullOrEmpty(unEscapeCsv))
            {
                return "";
            }
            // Every match of the pattern from tv.fbk() is replaced with the text from tv.fbl().
            return Regex.Replace(unEscapeCsv, (string)tv.fbk(), (string)tv.fbl());
        }
    }
}
