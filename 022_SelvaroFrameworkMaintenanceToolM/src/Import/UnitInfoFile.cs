/*
 * Reads a unit information file as comma-separated lines in the encoding named by MNet.CMN_SJIS,
 * and returns the fields of the first line that the inherited GetReadLine accepts as a Record. The
 * private Column enum fixes each field's position and, through Count, how many fields GetReadLine
 * is asked for.
 */
using System;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// ユニット情報ファイルを操作するクラス
    /// </summary>
    public class UnitInfoFile : BralefenFile
    {

        /// <summary>
        /// ユニット情報ファイルから属性情報を取得する
        /// </summary>
        /// <param name="fileName">ユニット情報FILE名</param>
        /// <param name="record">読み込んだ属性情報レコード</param>
        /// <returns>処理結果(true:OK, false:NG)</returns>
        public bool LoadFile(string fileName, 
                             out Record record)
        {
            record = null;
            try
            {
                // A missing file gives false with record null, the same result as an exception.
                if (!File.Exists(fileName))
                {
                    return false;
                }

                using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(MNet.CMN_SJIS)))
                {
                    while (!sr.EndOfStream)
                    {
                        // Lines for which GetReadLine returns null are skipped; the first accepted
                        // line ends the read, and any later lines are ignored.
                        string[] words = GetReadLine(sr.ReadLine(), (int)Column.Count, ',');
                        if (words != null)
                        {
                            record = new Record();
                            record.Attribute = words[(int)Column.Attribute];
                            record.Model = words[(int)Column.Model];
                            record.Factory = words[(int)Column.Factory];
                            record.Type = words[(int)Column.Type];
                            record.Capacity = words[(int)Column.Capacity];
                            record.MVer = words[(int)Column.MVer];
                            record.SoftwareVersion = words[(int)Column.SoftwareVersion];
                            record.SoftwareSubVersion = words[(int)Column.SoftwareSubVersion];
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
            // Reached when no line was accepted, including an empty file: the result is true but
            // record is still null, so callers must check record as well.
            return true;
        }

        public class Record
        {
            public string Attribute { get; set; }
            public string Model { get; set; }
            public string Factory { get; set; }
            public string Type { get; set; }
            public string Capacity { get; set; }
            public string MVer { get; set; }
            public string SoftwareVersion { get; set; }
            public string SoftwareSubVersion { get; set; }
        }

        /// <summary>
        /// Declaration order is the column order; Count equals 8, the number of fields requested
        /// per line.
        /// </summary>
        private enum Column
        {
            Attribute,
            Model,
            Factory,
            Type,
            Capacity,
            MVer,
            SoftwareVersion,
            SoftwareSubVersion,
            Count
        }
    }
}
