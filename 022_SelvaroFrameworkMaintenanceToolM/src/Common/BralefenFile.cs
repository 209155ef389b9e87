using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Ionic.Zip;
using ZipFile = Ionic.Zip.ZipFile;
using Microsoft.Win32;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    public class BralefenFile
    {
        /// <summary>
        /// Shared by all callers; once set it stays set until SetCancel(false).
        /// </summary>
        private static Boolean IsCancel { get; set; }

        // 実行ファイルのパス
        public static string ExecutablePath = Path.GetDirectoryName(Application.ExecutablePath);
        // データファイルが格納されるパス
        public static string DataDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), MtLibTerms.dirnameData);
        // テーブルファイルが格納されるパス
        public static string TableDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), MtLibTerms.dirnameTable);
        // 整備ツール個別テーブルファイルが開発用に格納されるパス
        public static string TableDevelopDirectory = Path.Combine(
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), MtLibTerms.dirnameTable),
            MtLibTerms.dirnameDevelop);
        // 個別テーブルのキャッシュが格納されるパス
        public static string BralefenDataIdentityCacheDirectory
            = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), MtLibTerms.dirnameBralefenDataIdentityCache);


        /// <summary>
        /// 一時フォルダのパスを取得(なければ作成)
        /// </summary>
        /// <returns></returns>
        internal static string GetTempFolderPath(string tempFolderName)
        {
            // Creates the parent folder under the user temp path on first use.
            string tempFolderPath = Path.Combine(System.IO.Path.GetTempPath(), MtLibTerms.orgCompanyName);
            if (!Directory.Exists(tempFolderPath)) Directory.CreateDirectory(tempFolderPath);

            string targetFolderPath = Path.Combine(tempFolderPath, tempFolderName);

            // Any previous contents are deleted so each call starts with an empty folder; this
            // throws if a file inside is locked.
            if (Directory.Exists(targetFolderPath))
            {
                //削除して再作成
                Directory.Delete(targetFolderPath, true);
            }
            Directory.CreateDirectory(targetFolderPath);

            return targetFolderPath;
        }

        /// <summary>
        /// The empty temporary folder of the given name, as GetTempFolderPath makes it (callers in Import and
        /// Export name it f, MakeTemporaryDirectory and DefreezedDirFullPathName).
        /// </summary>
        public static string f(string tempFolderName)
        {
            return GetTempFolderPath(tempFolderName);
        }

        public static string MakeTemporaryDirectory(string tempFolderName)
        {
            return GetTempFolderPath(tempFolderName);
        }

        public static string DefreezedDirFullPathName(string tempFolderName)
        {
            return GetTempFolderPath(tempFolderName);
        }

        /// <summary>
        /// Creates an empty temporary folder of its own for one job (DataStorageManager copies a
        /// file into it and zips it) and returns its path.
        /// </summary>
        internal static string CreateTempPath()
        {
            return GetTempFolderPath(Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// 解凍した中身を取得
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="tmpDirPath"></param>
        public static void Defreezeing(string fileName, string tmpDirPath)
        {
            // The entry names are decoded with a fixed encoding so non-ASCII names in the archive
            // read correctly.
            // DotNetZip 1.16 takes the entry-name encoding through ReadOptions.
            using (ZipFile zip = ZipFile.Read(fileName, new ReadOptions { Encoding = Encoding.GetEncoding(MtLibTerms.infomationEncoding) }))
            {
                zip.Password = MtLibTerms.luckyDayPassword;
                zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                // All entries land directly in tmpDirPath, so entries with the same name in
                // different folders overwrite each other silently.
                zip.FlattenFoldersOnExtract = true;

                foreach (var zipEntry in zip)
                {
                    // Checked before each entry, so a cancel leaves a partly extracted folder.
                    if (BralefenFile.IsCancel) return;
                    zipEntry.Extract(tmpDirPath);
                }
            }
        }

        /// <summary>
        /// ロード時のキャンセル処理
        /// </summary>
        /// <param name="isCancel"></param>
        public static void SetCancel(Boolean isCancel)
        {
            BralefenFile.IsCancel = isCancel;
        }


        /// <summary>
        /// ファイルから読み込んだ列情報を検査
        /// 空行や記述不足の行の場合はnullを返す
        /// '---記述がある場合はtrim済みの文字列配列を返す
        /// </summary>
        /// <remarks>The import readers call it without isTrim; their fixed-column lines keep empty fields.</remarks>
        public static string[] GetReadLine(string readLine, int columnCount, char split, bool isTrim = false, string skipLineText = null)
        {
            string[] splitColumns = null;

            // Null or empty lines give null, just like lines with the wrong number of columns.
            if (string.IsNullOrEmpty(readLine))
            {
                return splitColumns;
            }

            // commentチェック
            if (!string.IsNullOrEmpty(skipLineText))
            {
                // テキストフォーマットのコメント(')を検索
                int commentLocate = readLine.IndexOf('\'');
                // When skipLineText is non-empty, any line containing a single quote is skipped as
                // a whole; the value of skipLineText itself is not compared.
                if (-1 < commentLocate)
                {
                    return splitColumns;
                }
            }

            // With trimming, empty fields are dropped, so "a,,b" gives two columns; without it,
            // the same line gives three.
            if (isTrim)
            {
                readLine.Trim();
                splitColumns = readLine.Split(new[] { split }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                splitColumns = readLine.Split(split);
            }

            for (int ii = 0; ii < splitColumns.Length; ii++)
            {
                splitColumns[ii] = splitColumns[ii].Trim();
            }

            // A columnCount of 0 accepts any number of columns.
            if (columnCount != 0 && splitColumns.Length != columnCount)
            {
                splitColumns = null;
            }
            return splitColumns;
        }
    }
}
