/*
 * Unpacks a list of zip archives into one destination directory, optionally rewriting each entry
 * name first, and can later delete the files it unpacked. The destination and the archive paths
 * are fixed at construction, while RemoveRoot can be changed between calls, as
 * RefCircuitFilesExtractor does in its constructor. Extract and ClearDestinationDirectory each
 * return false on any exception instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ionic.Zip;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Zipファイル展開クラス
    /// </summary>
    public partial class ZipFileExtractor
    {
        /// <summary>
        /// Passed as the base directory to each entry's Extract, so every entry's path is joined
        /// beneath it.
        /// </summary>
        public string DstDirPath { get; private set; }
        public string[] ZipFilePaths { get; private set; }

        /// <summary>
        /// Zipファイルの展開ディレクトリのrootとなる指定ディレクトリを削除するか。
        /// Zipファイル要素を直接 for or while 等で回して展開しているので、
        /// 標準の展開機能に備わっているパスの削除ができない為、
        /// 展開先ディレクトリから直接rootディレクトリを削除する必要があるか、というもの。
        /// ex)
        ///  Rex.zip + RemoveRoot == false なら展開先の.\Rex\No.xxx に展開。
        ///  Rex.zip + RemoveRoot == true なら.\Rex\に展開。
        /// </summary>
        public bool RemoveRoot { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dstDirPath">展開先ディレクトリ</param>
        /// <param name="zipFilePaths">Zipファイルのパス</param>
        public ZipFileExtractor(string dstDirPath, params string[] zipFilePaths)
        {
            this.DstDirPath = dstDirPath;
            // The array is kept as given; a null array makes Extract throw inside its try and
            // return false.
            this.ZipFilePaths = zipFilePaths;
            this.RemoveRoot = false;
        }

        /// <summary>
        /// 展開を実行する
        /// </summary>
        public bool Extract()
        {
            try
            {
                // Archives are handled in order; a failure returns false but leaves behind the
                // files from earlier archives and any entries of the failing archive already
                // written.
                foreach (string item in this.ZipFilePaths)
                {
                    // DotNetZip 1.16 takes the entry-name encoding through ReadOptions.
                    using (var unzip = ZipFile.Read(item, new ReadOptions { Encoding = Encoding.GetEncoding((string)IntelligentMonitoringConstant.cto()) }))
                    {
                        // Iterates over a copied list, so renaming entries through FileName does
                        // not touch the collection being enumerated.
                        foreach (var entry in unzip.Entries.ToList())
                        {
                            if (this.RemoveRoot)
                            {
                                // Every match of the pattern from
                                // IntelligentMonitoringConstant.gxi() is removed from the entry
                                // name; an entry whose whole name is removed this way is skipped
                                // instead of extracted.
                                string modName = Regex.Replace(entry.FileName, (string)IntelligentMonitoringConstant.gxi(), "");
                                if (string.IsNullOrEmpty(modName))
                                {
                                    continue;
                                }
                                entry.FileName = modName;
                            }

                            // Files that already exist in the destination are overwritten without
                            // asking.
                            entry.Extract(this.DstDirPath, ExtractExistingFileAction.OverwriteSilently);
                        }
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 展開先ディレクトリをクリアする。
        /// 現状は展開対象のファイルのみ削除し、対象ファイル以外のファイル or ディレクトリが
        /// 展開先ディレクトリにあっても削除できないような汎用関数として作成した。
        /// </summary>
        public bool ClearDestinationDirectory()
        {
            try
            {
                // A missing destination counts as success, with nothing done.
                var dstDirInfo = new DirectoryInfo(this.DstDirPath);
                if (dstDirInfo.Exists)
                {
                    // 削除対象外のファイルパスコレクションを作成
                    var zipFullpathList = this.ZipFilePaths.Select((x) => new FileInfo(x).FullName).ToArray();
                    // Zipファイルから展開されたファイルを削除する
                    foreach (var item in dstDirInfo.GetFiles((string)IntelligentMonitoringConstant.elv(), SearchOption.AllDirectories).Where((x) => !zipFullpathList.Contains(x.FullName)))
                    {
                        // Only files matching the pattern from
                        // IntelligentMonitoringConstant.elv(), searched through all subfolders,
                        // are deleted; the archives are spared by comparing full paths, so an
                        // archive stored inside the destination survives.
                        item.Delete();
                    }
                    // Zipファイルから展開されたディレクトリのうち空っぽのディレクトリを削除する
                    foreach (var item in dstDirInfo.GetDirectories().Where((x) => !x.GetFiles("*", SearchOption.AllDirectories).Any()))
                    {
                        // Only top-level directories with no file anywhere beneath them are
                        // deleted, along with their empty subfolders; a folder that still holds a
                        // file the pattern did not match stays.
                        item.Delete(true);
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
