/*
 * Reads a unit name file as comma-separated lines in the encoding named by MNet.CMN_SJIS, and
 * returns the first field of the first line that the inherited GetReadLine accepts.
 */
using System;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// ユニット名称ファイルを操作するクラス
    /// </summary>
    public class UnitNameFile : BralefenFile
    {
        /// <summary>
        /// ユニット名称ファイルから名称を取得する
        /// </summary>
        /// <param name="fileName">ユニット名称FILE名</param>
        /// <param name="record">読み込んだ名称レコード</param>
        /// <returns>処理結果(true:OK, false:NG)</returns>
        public bool LoadFile(string fileName, out Record record)
        {
            record = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }

                using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(MNet.CMN_SJIS)))
                {
                    while (!sr.EndOfStream)
                    {
                        string[] words = GetReadLine(sr.ReadLine(), (int)Column.Count, ',');

                        if (words != null)
                        {
                            record = new Record();
                            record.Type = words[(int)Column.Type];
                            // Only the first accepted line is used; later lines are ignored.
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                record = null;
                return false;
            }
            // No accepted line, such as in an empty file, still gives true with record null rather
            // than an empty Record.
            return true;
        }

        public class Record
        {
            public string Type { get; set; }

            public Record()
            {
                // Starts as an empty string, not null.
                Type = "";
            }
        }

        /// <summary>
        /// Count is 1, so GetReadLine is asked for a single field per line.
        /// </summary>
        private enum Column
        {
            Type,
            Count
        }
    }
}
