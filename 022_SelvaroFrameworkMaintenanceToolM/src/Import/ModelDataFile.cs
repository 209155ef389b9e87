/*
 * Reads a comma-separated model identification file into one Record and keeps only rows whose
 * first two columns are non-empty. The first column, trimmed and upper-cased, picks the
 * destination. Three response headers from MnetRecieveCommands each fill their own string
 * property. Any other row whose joined header and operand matches the pattern from tv.fbn() is
 * appended to A0Commands. Line splitting comes from the BralefenFile base through GetReadLine. Any
 * exception returns false and sets record to null.
 */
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
    /// ModelData.dat
    /// </summary>
    public class ModelDataFile : BralefenFile
    {
        public class Record
        {
            public string UnitAtrRes { get; set; }

            public string TypeMonRes { get; set; }

            public string FunctionIdentifyMonitorRes { get; set; }

            /// <summary>
            /// A0Command
            /// </summary>
            public List<string> A0Commands { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Record()
            {
                A0Commands = new List<string>();
            }
        }

        private enum Column
        {
            /// <summary>HDCMD</summary>
            HDCMD = 0,
            OP = 1,
            /// <summary>終端に設定したすべての項目数</summary>
            Count = 2
        }

        /// <summary>
        /// 端末機種判別ファイル読み込み
        /// </summary>
        /// <param name="fileName">読み込みファイル名</param>
        /// <param name="record">1つの運転データ情報</param>
        /// <returns>True：読み込み成功、False:失敗</returns>
        public bool LoadFile(string fileName, out Record record)
        {
            // record is created only when the first qualifying row appears, so an existing file
            // with no such row still returns true with a null record.
            record = null;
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
                        string[] items = GetReadLine(sr.ReadLine(), (int)Column.Count,
                            ',', false, (string)tv.ctw());
                        if (items != null)
                        {
                            // j stops at the first null or empty column, and the row is used only
                            // when j reaches Column.Count (2). For example, items {"X", ""} stops
                            // at j = 1 and the row is ignored, as does any row with fewer than two
                            // columns.
                            int j = 0;
                            for (j = 0; j < items.Length; j++)
                            {
                                if (string.IsNullOrEmpty(items[j]))
                                {
                                    break;
                                }
                            }
                            if (j >= (int)Column.Count)
                            {
                                if (record == null)
                                {
                                    record = new Record();
                                }
                                string hdcmd = items[(int)Column.HDCMD].Trim().ToUpper();
                                // Both parts are trimmed and upper-cased before joining, so the
                                // stored command and the comparisons below see only upper-case
                                // text.
                                string cmd = string.Concat(hdcmd, items[(int)Column.OP].Trim().ToUpper());
                                // The else-if chain means the first matching header wins. A later
                                // row with the same header overwrites the single field, while
                                // A0Commands keeps every matching row in file order.
                                if (hdcmd == MnetRecieveCommands.UnitAtrMon)
                                {
                                    record.UnitAtrRes = cmd;
                                }
                                else if (hdcmd == MnetRecieveCommands.TypeMonRes)
                                {
                                    record.TypeMonRes = cmd;
                                }
                                else if (hdcmd == MnetRecieveCommands.FunctionIdentifyMonitorRes)
                                {
                                    record.FunctionIdentifyMonitorRes = cmd;
                                }
                                else if (Regex.IsMatch(cmd, (string)tv.fbn()))
                                {
                                    record.A0Commands.Add(cmd);
                                }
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
    }
}
