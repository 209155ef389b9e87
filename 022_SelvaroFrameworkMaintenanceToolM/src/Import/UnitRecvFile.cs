/*
 * Reads a unit receive-frame file, turning every line the inherited GetReadLine accepts into a
 * Record of four fields, kept in file order. The Column enum sets each field's position and the
 * number of fields requested per line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// ユニット受信フレームファイルを操作するクラス
    /// </summary>
    public class UnitRecvFile : BralefenFile
    {
        /// <summary>
        /// ユニット受信フレームファイルから受信レコードリストを取得する
        /// </summary>
        /// <param name="fileName">ユニット受信フレームFile名</param>        
        /// <param name="recordList">読み込んだ受信レコードリスト</param>
        /// <returns>処理結果(true:OK, false:NG)</returns>
        public bool LoadFile(string fileName, out List<Record> recordList)
        {
            recordList = null;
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
                            // The list is created on the first accepted line, so a file with no
                            // accepted lines returns true with recordList null rather than an
                            // empty list.
                            if (recordList == null)
                            {
                                recordList = new List<Record>();
                            }
                            Record data = new Record();

                            data.ReceiveFrame = words[(int)Column.ReceiveFrame];
                            data.OPPosition = words[(int)Column.OPPosition];
                            data.ByteCount = words[(int)Column.ByteCount];
                            data.DataNo = words[(int)Column.DataNo];

                            recordList.Add(data);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On any exception the records read so far are discarded: the list is set back to
                // null and false is returned.
                recordList = null;
                return false;
            }

            return true;
        }

        public class Record
        {
            public string ReceiveFrame { get; set; }
            public string OPPosition { get; set; }
            public string ByteCount { get; set; }
            public string DataNo { get; set; }
        }

        /// <summary>
        /// Count is 6: ConvPattern and DispPattern count toward the fields requested from
        /// GetReadLine but are not copied into Record.
        /// </summary>
        private enum Column
        {
            ReceiveFrame,
            OPPosition,
            ByteCount,
            DataNo,
            ConvPattern,
            DispPattern,
            Count
        }
    }
}
