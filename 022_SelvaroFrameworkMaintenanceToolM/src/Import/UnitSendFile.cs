/*
 * Reads a unit send-frame file, turning every line the inherited GetReadLine accepts into a Record
 * that holds its single SendFrame field, kept in file order.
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
    /// ユニット送信フレームファイルを操作するクラス
    /// </summary>
    public class UnitSendFile : BralefenFile
    {
        /// <summary>
        /// ユニット送信フレームファイルから送信レコードリストを取得する
        /// </summary>
        /// <param name="fileName">ユニット送信フレームFile名</param>
        /// <param name="recordList">読み込んだ送信レコードリスト</param>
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
                            // Created on the first accepted line, so a file with no accepted lines
                            // returns true with recordList null; callers should test for null.
                            if (recordList == null)
                            {
                                recordList = new List<Record>();
                            }
                            Record data = new Record();
                            data.SendFrame = words[(int)Column.SendFrame];
                            
                            recordList.Add(data);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception discards any records read so far and returns false.
                recordList = null;
                return false;
            }

            return true;
        }

        public class Record
        {
            public string SendFrame { get; set; }
        }

        /// <summary>
        /// Count is 1, so GetReadLine is asked for one field per line.
        /// </summary>
        private enum Column
        {
            SendFrame,
            Count
        }
    }
}
