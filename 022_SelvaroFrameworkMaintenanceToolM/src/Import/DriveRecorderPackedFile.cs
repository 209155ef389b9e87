/*
 * Recognises packed drive recorder files by file name and splits one into its ETC, INF and data
 * files in a target directory. The static members parse the name with a regular expression built
 * from the shared FileIdentifier and return the embedded file number (0 to 100). An instance wraps
 * one packed file path: IsValidPackagedFileVersion checks its first two bytes, and
 * ExtractPackedFile validates the name, loads the header through EtcMTFile, checks the total size
 * against the header's sizes, then copies the three parts out in order.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    internal class DriveRecorderPackedFile
    {
        #region パック済み運転情報記録ファイル識別

        /// <summary>パック済みファイル名の識別子</summary>
        public static readonly string FileIdentifier;

        /// <summary>
        /// Runs once before any static member is used, so FileIdentifier is set before
        /// GetPackedFileInfo builds a pattern from it.
        /// </summary>
        static DriveRecorderPackedFile()
        {
            FileIdentifier = tv.fdt();
        }
        
        /// <summary>パック済み運転情報記録ファイル情報</summary>
        public struct FileInfo
        {
            public Int32 FileNo;
        }

        /// <summary>
        /// パック済み運転情報記録ファイル識別判定
        /// </summary>
        /// <param name="fileName">パス無しファイル名</param>
        /// <returns>true:パック済み運転情報記録ファイル, false:それ以外</returns>
        public static bool IsDriveRecorderPackedFile(string fileName)
        {
            FileInfo fileInfo;
            // The parsed number is discarded; only whether the name matched and the number was in
            // range matters here.
            return GetPackedFileInfo(fileName, out fileInfo);
        }
        
        /// <summary>
        /// パック済み運転情報記録ファイル識別判定
        /// </summary>
        /// <param name="fileName">パス無しファイル名</param>
        /// <param name="fileInfo">パック済み運転情報記録ファイル情報</param>
        /// <returns>true:パック済み運転情報記録ファイル, false:それ以外</returns>
        public static bool GetPackedFileInfo(string fileName, out FileInfo fileInfo)
        {
            // The pattern joins fixed parts from tv with FileIdentifier and
            // DriveRecorderFile.Extension, and the match is case-insensitive.
            string pattern = tv.fdn() +
                        FileIdentifier + 
                        tv.fdo() + 
                        DriveRecorderFile.Extension +
                    tv.ela();

            // The out struct must be assigned before any return, so -1 is set first and stays
            // there whenever false is returned.
            fileInfo.FileNo = -1;
            Match match = Regex.Match(fileName, pattern, RegexOptions.IgnoreCase);
            if (match.Success == false)
            {
                return false;
            }

            try
            {
                // Parse throws on a value too large for Int32; the catch turns that into false.
                Int32 fileNo = Int32.Parse(match.Groups[tv.fdp()].Value);
                // Accepts 0 to 100 inclusive, so 100 passes and 101 is rejected.
                if (fileNo < 0 || 100 < fileNo)
                {
                    return false;
                }
                fileInfo.FileNo = fileNo;
            }
            catch 
            {
                return false;
            }

            return true;
        }

        #endregion

        #region パック済み運転情報記録ファイル操作

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">パック済みファイルパス</param>
        public DriveRecorderPackedFile(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>フルパスファイル名</summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 対応バージョン判定
        /// </summary>
        /// <returns>true:有効, false:無効</returns>
        public Boolean IsValidPackagedFileVersion()
        {
            if (!File.Exists(FilePath))
            {
                return false;
            }

            using (BinaryReader reader = new BinaryReader(File.OpenRead(FilePath)))
            {
                try
                {
                    // A file shorter than two bytes makes ReadByte throw, which the catch reports
                    // as an invalid version.
                    Byte firstByte = reader.ReadByte();
                    Int32 secondByte = reader.ReadByte();
                    return DriveRecorderFile.EtcMTFile.IsPackagedFileVersion(firstByte, secondByte);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// パック済み運転情報記録ファイルの展開
        /// </summary>
        /// <param name="extractDir">展開先ディレクトリパス</param>
        /// <param name="extractedFileList">展開したファイルリスト</param>
        public void ExtractPackedFile(string extractDir, out List<string> extractedFileList)
        {
            extractedFileList = new List<string>();
            
            // 展開先指定確認
            if (!Directory.Exists(extractDir))
            {
                throw new DirectoryNotFoundException(string.Format("展開先ディレクトリが存在しません。\nディレクトリ： {0}", extractDir));
            }
            
            // ファイル情報
            FileInfo fileInfo;
            // Only the file name, not the directory, is matched, and the number it yields names
            // the extracted files.
            if (!GetPackedFileInfo(Path.GetFileName(FilePath), out fileInfo))
            {
                throw new FileLoadException(string.Format("ファイル名が有効ではありません。\nファイル名 : {0}", FilePath));
            }

            // ヘッダロード
            DriveRecorderFile.EtcMTFile ETCFile = new DriveRecorderFile.EtcMTFile();
            if (!ETCFile.LoadFile(FilePath))
            {
                throw new FileLoadException(string.Format("運転情報記録ファイル(*.ETC)の読み込みに失敗しました。\n対象ファイル : {0}", FilePath));
            }

            // ファイルサイズ検査
            //   [パック済みファイル]-[ヘッダ]-[ETCファイル]-[INFファイル]-[データファイル]
            Int64 fileSize = new System.IO.FileInfo(this.FilePath).Length;
            // The difference is what the file holds beyond the three sizes in the header. For
            // example, a 10752-byte file whose sizes sum to 10240 leaves 512.
            Int64 saFileSize = fileSize - 
                               (ETCFile.EtcFileSize + ETCFile.InfFileSize + ETCFile.DataFileSize);
            if (saFileSize != 0)
            {
                // ファイルにヘッダ512バイト分が足りない
                if (saFileSize <= 0 || (saFileSize % 512) != 0)
                {
                    // Thrown when the difference is negative, or positive but not a multiple of
                    // 512; a difference of 300, for example, ends here.
                    throw new FileLoadException(
                                string.Format(string.Empty,
                                    fileSize,
                                    ETCFile.EtcFileSize,
                                    ETCFile.InfFileSize,
                                    ETCFile.DataFileSize));
                }

                // ヘッダ分を追加する
                ETCFile.DataFileSize += saFileSize;
            }

            // パック済みファイル
            using (BinaryReader sr = new BinaryReader(File.OpenRead(this.FilePath)))
            {
                // 展開ファイル作成パス
                string etcFilePath = Path.Combine(extractDir,
                                        DriveRecorderFile.CreateFileName(DriveRecorderFile.MTFileIdentifier.etc ,fileInfo.FileNo));
                // All three output names share fileInfo.FileNo and differ only by their
                // MTFileIdentifier.
                string infFilePath = Path.Combine(extractDir,
                                        DriveRecorderFile.CreateFileName(DriveRecorderFile.MTFileIdentifier.inf, fileInfo.FileNo));
                string dataFilePath = Path.Combine(extractDir, 
                                        DriveRecorderFile.CreateFileName(DriveRecorderFile.MTFileIdentifier.data, fileInfo.FileNo));
                // ETCファイルの展開
                Byte[] buffer = null;
                // FileMode.Create overwrites any existing file of the same name. The ETC part is
                // read first from the start of the packed file, so the read order must follow the
                // packed layout.
                using (FileStream ws = new FileStream(etcFilePath, FileMode.Create))
                {
                    buffer = sr.ReadBytes((Int32)ETCFile.EtcFileSize);
                    ws.Write(buffer, 0, buffer.Length);
                }
                extractedFileList.Add(etcFilePath);
                
                // INFファイルの展開
                using (FileStream ws = new FileStream(infFilePath, FileMode.Create))
                {
                    // The INF part starts where the ETC read stopped, because both reads share one
                    // reader.
                    buffer = sr.ReadBytes((Int32)ETCFile.InfFileSize);
                    ws.Write(buffer, 0, buffer.Length);
                }
                extractedFileList.Add(infFilePath);
                
                // データファイルの展開
                using (FileStream ws = new FileStream(dataFilePath, FileMode.Create))
                {
                    // Everything left in the stream goes to the data file in chunks of 0x80000
                    // bytes, so this copy ends at the stream's length rather than at DataFileSize.
                    while (sr.BaseStream.Position < sr.BaseStream.Length)
                    {
                        buffer = sr.ReadBytes(0x80000);
                        ws.Write(buffer, 0, buffer.Length);
                    }
                }
                // Each path is added only after its file is written, so if a later step throws,
                // the list holds only the files already written.
                extractedFileList.Add(dataFilePath);
            }
        }

        #endregion
    }
}
