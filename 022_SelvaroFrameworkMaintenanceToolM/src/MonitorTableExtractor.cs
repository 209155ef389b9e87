/*
 * Unpacks up to three zip archives, each into its own directory; checks the default archive, or
 * the default directory, for a given file name; and deletes files left by an earlier unpack. All
 * directory and file names are read once, in the constructor, from IntelligentMonitoringConstant.
 * Extract and DeleteExtractedFiles each pair a directory with an archive name by array index. The
 * delete pass removes every top-level file in each directory except the archive, so it clears more
 * than the unpacked files. Each public method turns any exception into false instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class MonitorTableExtractor
    {
        /// <summary>
        /// Directories are joined to file names by plain string concatenation, so each directory
        /// value needs its trailing separator for the paths to be right.
        /// </summary>
        readonly string DIRECTORY_DEFAULT;
        readonly string DIRECTORY_DEVELOP;
        readonly string DIRECTORY_US;

        readonly string FILENAME_DEFAULT;
        readonly string FILENAME_DEVELOP;
        readonly string FILENAME_US;
        /// <summary>
        /// The release and authentication names are compared with upper-cased entry names, so they
        /// only ever match an entry if they are upper case themselves.
        /// </summary>
        readonly string FILENAME_RELEASE;
        readonly string FILENAME_RELEASE_AUTHENTICATION;

        /// <summary>
        /// 展開を実行する
        /// </summary>
        /// <returns>成否</returns>
        public bool Extract()
        {
            // Element i here goes with element i of filenames below, and the loop runs to
            // filenames.Length, so both arrays must keep the same order and length.
            string[] directorys =
            {
                // 開発
                DIRECTORY_DEFAULT,
                // リリース
                DIRECTORY_DEVELOP,
                // 米国仕様
                DIRECTORY_US
            };

            string[] filenames =
            {
                // 開発
                FILENAME_DEFAULT,
                // リリース
                FILENAME_DEVELOP,
                // 米国仕様
                FILENAME_US
            };


            try
            {
                // 展開実行
                for (int count = 0; count < filenames.Length; count++)
                {
                    // A missing archive is skipped, not treated as an error, so Extract returns
                    // true even when none of the three archives exists.
                    if (File.Exists(directorys[count] + filenames[count]))
                    {
                        // Entry names are decoded with the encoding whose name
                        // IntelligentMonitoringConstant.cto() returns; Encoding.GetEncoding throws
                        // for an unknown name, and the catch below turns that into false.
                        using (var unzip = ZipFile.Read(directorys[count] + filenames[count], new ReadOptions { Encoding = Encoding.GetEncoding((string)IntelligentMonitoringConstant.cto()) }))
                        {
                            // 同名ファイルが存在する場合は常に上書きする
                            unzip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                            // Zipファイル内にあるディレクトリ構造を無視して展開
                            unzip.FlattenFoldersOnExtract = true;
                            // Because folders are flattened, two entries with the same file name
                            // in different zip folders land on one path, and the later one
                            // silently overwrites the earlier.
                            foreach (ZipEntry entry in unzip)
                            {
                                // ZIPファイル内のファイルを展開ディレクトリに展開する
                                entry.Extract(directorys[count], ExtractExistingFileAction.OverwriteSilently);
                            }
                        }
                    }
                }
                // A failure on the second or third archive still returns false, but files already
                // unpacked from the earlier archives stay on disk.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// リリースファイルの存在を確認する。
        /// zipファイルの中にあるファイルはチェックする為に展開を行わないので注意。
        /// </summary>
        /// <returns>成否</returns>
        public bool CheckReleaseFile()
        {
            try
            {
                // When the default archive exists, only its entry list decides the answer; a loose
                // release file in the directory is then never checked.
                if (File.Exists(DIRECTORY_DEFAULT + FILENAME_DEFAULT))
                {
                    using (var unzip = ZipFile.Read(DIRECTORY_DEFAULT + FILENAME_DEFAULT, new ReadOptions { Encoding = Encoding.GetEncoding((string)IntelligentMonitoringConstant.cto()) }))
                    {
                        foreach (ZipEntry entry in unzip)
                        {
                            // Path.GetFileName drops the folder part of the entry name, so a
                            // release file at any depth inside the archive counts.
                            if (Path.GetFileName(entry.FileName).ToUpper() == FILENAME_RELEASE)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }
                // This check is reached only when there is no archive; the loose file in the
                // default directory then decides.
                if (File.Exists(DIRECTORY_DEFAULT + FILENAME_RELEASE))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 認証ファイルの存在を確認する。
        /// zipファイルの中にあるファイルはチェックする為に展開を行わないので注意。
        /// </summary>
        /// <returns>成否</returns>
        public bool CheckAuthenticationFile()
        {
            // Follows the same rule as CheckReleaseFile: when the archive exists it alone decides,
            // and otherwise the loose file does.
            return CheckExistMem(FILENAME_RELEASE_AUTHENTICATION);
        }

        /// <summary>
        /// リソースファイルの存在を確認する。
        /// zipファイルの中にあるファイルはチェックする為に展開を行わないので注意。
        /// </summary>
        /// <param name="fileName">確認対象のファイル名</param>
        /// <returns>成否</returns>
        private bool CheckExistMem(string fileName)
        {
            // fileName is compared with upper-cased entry names, so callers must pass it in upper
            // case; a mixed-case name never matches inside the archive.
            try
            {
                if (File.Exists(DIRECTORY_DEFAULT + FILENAME_DEFAULT))
                {
                    using (var unzip = ZipFile.Read(DIRECTORY_DEFAULT + FILENAME_DEFAULT, new ReadOptions { Encoding = Encoding.GetEncoding((string)IntelligentMonitoringConstant.cto()) }))
                    {
                        foreach (ZipEntry entry in unzip)
                        {
                            if (Path.GetFileName(entry.FileName).ToUpper() == fileName)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }
                if (File.Exists(DIRECTORY_DEFAULT + fileName))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 展開されたファイルを削除する
        /// </summary>
        /// <returns>成否</returns>
        public bool DeleteExtractedFiles()
        {
            try
            {
                string[] directorys =
                {
                    // 開発
                    DIRECTORY_DEFAULT,
                    // リリース
                    DIRECTORY_DEVELOP,
                    // 米国仕様
                    DIRECTORY_US
                };

                string[] filenames =
                {
                    // 開発
                    FILENAME_DEFAULT,
                    // リリース
                    FILENAME_DEVELOP,
                    // 米国仕様
                    FILENAME_US
                };

                // 展開されたファイルを削除する
                for (int count = 0; count < filenames.Length; count++)
                {
                    // Every top-level file in the directory is deleted except the one whose name
                    // equals the archive's, ignoring case; subfolders are left alone, and files
                    // that Extract never wrote are deleted too.
                    if (Directory.Exists(directorys[count]))
                    {
                        foreach (string listFile in Directory.GetFiles(directorys[count]))
                        {
                            if (Path.GetFileName(listFile).ToUpper() != filenames[count].ToUpper())
                            {
                                // A delete that throws, for example on a file in use, stops the
                                // whole pass and returns false with some files already gone.
                                File.Delete(listFile);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // コンストラクタ
        public MonitorTableExtractor()
        {
            // 展開に必要な情報を代入する
            DIRECTORY_DEFAULT = (string)IntelligentMonitoringConstant.gxj();
            // Each cast assumes the IntelligentMonitoringConstant member returns a string; any
            // other non-null type throws InvalidCastException out of the constructor, since
            // nothing here catches it.
            DIRECTORY_DEVELOP = (string)IntelligentMonitoringConstant.gxk();
            DIRECTORY_US = (string)IntelligentMonitoringConstant.gxl();

            FILENAME_DEFAULT = (string)IntelligentMonitoringConstant.gxm();
            FILENAME_DEVELOP = (string)IntelligentMonitoringConstant.gxn();
            FILENAME_US = (string)IntelligentMonitoringConstant.gxo();
            FILENAME_RELEASE = (string)IntelligentMonitoringConstant.gxp();
            FILENAME_RELEASE_AUTHENTICATION = (string)IntelligentMonitoringConstant.gxq();
        }
    }
}
