/*
 * Loads one binary operation data file and merges its timestamped records into a shared list keyed
 * by minute. LoadFile first rejects files dated before the request day. It then checks a version
 * byte and passes the stream to the first RMIDataFileRead, which walks three-byte record headers
 * (hour, minute, count). For each header, the second overload reads count eight-byte items. On the
 * request day itself, records earlier than the request time are skipped. The collected records are
 * grouped by timestamp into OperationDataInfo entries tagged with the file's address, and
 * SetCancel sets a flag checked in both the record loop and the merge loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>
    /// RMI_yyyyMMdd_1e-5dグループNo-0-ユニットNo.dat
    /// </summary>
    public class OperationDataFile
    {
        /// <summary>
        /// ファイルバージョン
        /// </summary>
        public const byte FILE_VERSION = 1;
        /// <summary>
        /// OK means records were merged, possibly none. OK_OutOfRange means the file's day precedes
        /// the request day. OK_NoData means the version byte could not be read. NG covers a version
        /// mismatch, cancellation during the merge, and any non-EOF exception while reading.
        /// </summary>
        public enum RMIDataFileLoadResult
        {
            OK,
            OK_OutOfRange,
            OK_NoData,
            NG,
        }
        /// <summary>
        /// Offsets within each three-byte record header; Count is the header length.
        /// </summary>
        private enum RMIDataByte
        {
            SaveHour = 0,
            SaveMinute = 1,
            DataCount = 2,
            Count = 3,
        }

        /// <summary>
        /// Offsets within one eight-byte item; Count is both the item length and the stride used
        /// when skipping items.
        /// </summary>
        private enum RMIDataItem
        {
            DataSize = 0,
            Data0 = 1,
            Data1 = 2,
            Data2 = 3,
            DataNo0 = 4,
            DataNo1 = 5,
            ConvPattern = 6,
            DispPattern = 7,
            Count = 8,
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        private bool IsCancel { get; set; }

        /// <summary>
        /// 取込ファイルを読込み
        /// </summary>
        /// <param name="filePath">取込ファイルのフルパス</param>
        /// <param name="fileSection">ファイル名から分解した空調機運転データ送信通知で通知されたセクション個別指定側のファイル情報</param>
        /// <param name="rmiDataFileInfoList">読込んだ取込みファイルを格納するList</param>
        /// <param name="monitorInfoRequestDate">空調機運転データ取得依頼日時</param>
        /// <returns>取込ファイルの読込み結果</returns>
        public RMIDataFileLoadResult LoadFile(string filePath, RMIFileAnalysis.FileSection fileSection,
            ref List<OperationDataInfo> rmiDataFileInfoList, DateTime monitorInfoRequestDate)
        {

            OperationDataFileInfo operationDataFile = new OperationDataFileInfo();
            // 文字列として扱う
            operationDataFile.RequestDate = fileSection.Section;
            operationDataFile.Address = fileSection.Address;

            // 取得リクエスト日時と比較 （当日のデータなら時間未満も比較する）
            DateTime fileDate = DateTime.ParseExact(operationDataFile.RequestDate, (string)tv.eyq(), CultureInfo.InvariantCulture);

            //取得リクエスト日時より、以前のデータは取り込まない
            bool isSameDay = false;
            // Only the date parts are compared. A file dated before the request day returns
            // OK_OutOfRange without being opened, a later day imports every record, and the same
            // day sets isSameDay for the time filter.
            if (0 > DateTime.Compare(fileDate.Date, monitorInfoRequestDate.Date))
            {
                // 取り込まない
                operationDataFile = null;
                return RMIDataFileLoadResult.OK_OutOfRange;
            }
            if (DateTime.Compare(fileDate.Date, monitorInfoRequestDate.Date) == 0)
            {
                // 同じ日付
                // 当日なので、時間より後のデータを取り込む
                isSameDay = true;
            }

            try
            {
                // 空調機運転データファイル読み込みStream作成
                using (BinaryReader streamReader = new BinaryReader(File.OpenRead(filePath)))
                {
                    // ファイルバージョン
                    byte fileVersion = streamReader.ReadByte();
                    if (fileVersion != FILE_VERSION)
                    {
                        return RMIDataFileLoadResult.NG;
                    }
                    operationDataFile.FileVersion = fileVersion;
                    // 空調機運転データファイル
                    RMIDataFileRead(streamReader, ref operationDataFile, monitorInfoRequestDate, isSameDay);
                }
            }
            catch (EndOfStreamException)
            {
            }
            catch (Exception)
            {
                // Any other exception fails the whole file, for example an hour above 23 or a
                // minute above 59 when RMIDataFileRead builds its DateTime.
                return RMIDataFileLoadResult.NG;
            }
            // Data is null only when reading the version byte hit end of stream. An empty list
            // from a completed read still falls through and returns OK.
            if (operationDataFile.Data == null)
            {
                return RMIDataFileLoadResult.OK_NoData;
            }
            // The list is passed by ref, so a null list is created here and returned to the caller
            // for merging the next file.
            if (rmiDataFileInfoList == null)
            {
                rmiDataFileInfoList = new List<OperationDataInfo>();
            }
            // 取得リクエスト日時より以降を追加
            foreach (RMIDataFileData rmiDataFileData in operationDataFile.Data)
            {
                if (IsCancel)
                {
                    return RMIDataFileLoadResult.NG;
                }
                // Combines the file's date string with the record's hour and minute through
                // tv.fbi(), then parses the result with tv.fbj(). This happens outside the try
                // block, so a parse failure propagates to the caller.
                string requestDate = string.Format((string)tv.fbi(), operationDataFile.RequestDate,
                    rmiDataFileData.SaveHour, rmiDataFileData.SaveMinute);
                DateTime requestDateTime = DateTime.ParseExact(requestDate, (string)tv.fbj(), null);

                // Records from different files that share the same minute end up in one
                // OperationDataInfo, each tagged with its own address. Find is a linear scan, so
                // merging cost grows with the list size.
                OperationDataInfo rmiDataFileInfo = rmiDataFileInfoList.Find(item => item.DateTime == requestDateTime);
                if (rmiDataFileInfo == null)
                {
                    rmiDataFileInfo = new OperationDataInfo();
                    rmiDataFileInfo.DateTime = requestDateTime;
                    rmiDataFileInfo.OperationDataList = new List<OperationDataInfo.OperationData>();
                    rmiDataFileInfoList.Add(rmiDataFileInfo);
                }
                rmiDataFileInfo.OperationDataList.Add(new OperationDataInfo.OperationData() { Address = fileSection.Address, RMIData = rmiDataFileData });
            }
            return RMIDataFileLoadResult.OK;
        }

        /// <summary>
        /// キャンセル登録
        /// </summary>
        /// <param name="isCancel"></param>
        public void SetCancel(bool isCancel)
        {
            // The flag persists across LoadFile calls until SetCancel(false). While it is set,
            // RMIDataFileRead stops before each record, and the merge loop returns NG at its first
            // record.
            IsCancel = isCancel;
        }

        /// <summary>
        /// 空調機運転データファイルのデータ部読込
        /// </summary>
        /// <param name="streamReader">空調機運転データファイル読込Stream</param>
        /// <param name="rmiDataFileInfo">空調機運転データファイル情報</param>
        /// <param name="monitorInfoRequestDate">空調機運転データ取得依頼日時</param>
        /// <param name="isSameDay">空調機運転データ取得依頼日と空調機運転データ取得日が等しい</param>
        private void RMIDataFileRead(BinaryReader streamReader, ref OperationDataFileInfo rmiDataFileInfo, DateTime monitorInfoRequestDate, bool isSameDay)
        {
            rmiDataFileInfo.Data = new List<RMIDataFileData>();
            // Loops while bytes remain. A short header read or item read returns early and keeps
            // the records gathered so far.
            while (streamReader.BaseStream.Position < streamReader.BaseStream.Length)
            {
                if (IsCancel)
                {
                    return;
                }
                //＜保存時；時＞(1)＜保存時：分＞(1)＜データ件数＞(1) 
                byte[] rmiData = streamReader.ReadBytes((int)RMIDataByte.Count);
                // ReadBytes returns fewer bytes at end of stream instead of throwing, so a
                // trailing fragment shorter than three bytes ends the read.
                if (rmiData.Length != (int)RMIDataByte.Count)
                {
                    return;
                }
                RMIDataFileData rmiDataFileData;
                if (isSameDay)
                {
                    // 取得リクエスト時刻より未来のデータだけ取込
                    DateTime dataTime = new DateTime(1, 1, 1, rmiData[(int)RMIDataByte.SaveHour], rmiData[(int)RMIDataByte.SaveMinute], 0);
                    if (0 > dataTime.TimeOfDay.CompareTo(monitorInfoRequestDate.TimeOfDay))
                    {
                        // 同じ日の時刻が古い
                        // データ件数分skip
                        streamReader.ReadBytes((int)RMIDataItem.Count * rmiData[(int)RMIDataByte.DataCount]);
                        continue;
                    }
                }
                rmiDataFileData = new RMIDataFileData();
                rmiDataFileData.SaveHour = rmiData[(int)RMIDataByte.SaveHour];
                rmiDataFileData.SaveMinute = rmiData[(int)RMIDataByte.SaveMinute];
                rmiDataFileData.DataCount = rmiData[(int)RMIDataByte.DataCount];
                // The count is a byte, so one record holds at most 255 items.
                RMIDataFileRead(streamReader, ref rmiDataFileData);
                rmiDataFileInfo.Data.Add(rmiDataFileData);
            }
        }

        /// <summary>
        /// 空調機運転データファイルのデータ部より読込
        /// </summary>
        /// <param name="streamReader">空調機運転データファイル読込Stream</param>
        /// <param name="rmiDataFileData">空調機運転データ</param>
        private void RMIDataFileRead(BinaryReader streamReader, ref RMIDataFileData rmiDataFileData)
        {
            rmiDataFileData.Item = new List<RMIDataFileItem>();
            //＜データ文字列;MAX長＞(4)＜制御＞(1)＜データ番号＞(2)＜変換パターン＞(1)＜表示パターン＞(1)
            for (byte i = 0; i < rmiDataFileData.DataCount; i++)
            {
                RMIDataFileItem rmiDataFileItem = new RMIDataFileItem();
                byte[] rmiData = streamReader.ReadBytes((int)RMIDataItem.Count);
                // A short item read ends this record with fewer Items than DataCount, but the
                // caller still adds the record.
                if (rmiData.Length != (int)RMIDataItem.Count)
                {
                    return;
                }
                rmiDataFileItem.DataSize = rmiData[(int)RMIDataItem.DataSize];
                rmiDataFileItem.Data = new byte[3];
                rmiDataFileItem.Data[0] = rmiData[(int)RMIDataItem.Data0];
                rmiDataFileItem.Data[1] = rmiData[(int)RMIDataItem.Data1];
                rmiDataFileItem.Data[2] = rmiData[(int)RMIDataItem.Data2];
                // DataNo is big-endian: bytes 0x01 and 0x2C give 300, and a high byte of 0x80 or
                // more yields a negative short.
                rmiDataFileItem.DataNo = (short)((rmiData[(int)RMIDataItem.DataNo0] << 8) | (rmiData[(int)RMIDataItem.DataNo1]));
                rmiDataFileItem.ConvPattern = rmiData[(int)RMIDataItem.ConvPattern];
                rmiDataFileItem.DispPattern = rmiData[(int)RMIDataItem.DispPattern];
                rmiDataFileData.Item.Add(rmiDataFileItem);
            }
        }
    }
}
