/*
 * Keeps an installation ID in an encrypted INI file whose folder comes from an environment
 * variable, and can write that ID to a text file and then start a process with that file's path.
 * The ID is not read back from the file. Instead the getter hashes the creation date stored under
 * SECTION_INFO on every read, and first regenerates the date, ID and version if that date is
 * missing or unparseable. The constructor writes the date and ID only when the file does not
 * exist, and writes the version on every construction. Section names, key names and formats come
 * from tv.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using tv = Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ID
{
    /// <summary>
    /// ID情報の管理クラス
    /// </summary>
    public class IDLibrary
    {
        /// <summary>ID情報ファイルのファイル名</summary>
        private readonly string IDFILE_NAME = tv.eyf();
        /// <summary>ID情報テキストファイルのファイル名</summary>
        private readonly string TEXTFILE_NAME = tv.eyg();
        #region INIファイル用
        /// <summary>セクション名（INFO）</summary>
        private readonly string SECTION_INFO = tv.eyh();

        /// <summary>キー名（VERSION）</summary>
        private readonly string KEY_VERSION = tv.eyi();
        /// <summary>キー名（DATE）</summary>
        private readonly string KEY_DATE = tv.det();
        /// <summary>キー名（ID）</summary>
        private readonly string KEY_ID = tv.eyj();
        #endregion

        #region プロパティ
        /// <summary>ID情報ファイルのパス</summary>
        private string IDFilePath
        {
            get
            {
                // The path is rebuilt on every access. Path.Combine throws ArgumentNullException
                // if the environment variable named by tv.eyl() is not set.
                return Path.Combine(Environment.GetEnvironmentVariable(tv.eyl()), IDFILE_NAME);
            }
        }

        /// <summary>アプリケーションバージョン</summary>
        private string AppVersion { get; set; }

        /// <summary>
        /// 保存時のバージョン
        /// </summary>
        private string Version
        {
            set
            {
                // This property is write-only. The stored text is the value passed through the
                // format string tv.eyk().
                string tmp = string.Format(tv.eyk(), value);
                new EncryptIniFileAccessManager(IDFilePath).SetString(SECTION_INFO, KEY_VERSION, tmp);
            }
        }

        /// <summary>
        /// IDファイルを作成した日時
        /// </summary>
        private string Date
        {
            get
            {
                EncryptIniFileAccessManager manager = new EncryptIniFileAccessManager(IDFilePath);

                // An absent key yields "", which the ID getter treats as a date that needs
                // regenerating.
                return manager.GetString(SECTION_INFO, KEY_DATE, "");
            }
            set
            {
                EncryptIniFileAccessManager manager = new EncryptIniFileAccessManager(IDFilePath);

                manager.SetString(SECTION_INFO, KEY_DATE, value);
            }
        }

        /// <summary>
        /// ID情報
        /// </summary>
        public string ID
        {
            get
            {
                string dateString = Date;

                // TryParse lets a damaged stored date trigger regeneration instead of an
                // exception.
                if (string.IsNullOrEmpty(dateString) || 
                    !DateTime.TryParse(dateString, out DateTime tmpDate))
                {
                    DateTime nowDate = DateTime.Now;

                    // The date, ID and version are written by separate manager instances, one
                    // write each.
                    Date = nowDate.ToString(tv.dft());

                    ID = ReCalcID(nowDate);

                    Version = AppVersion;
                }

                // The date is read back from the file rather than reusing nowDate, so the hash
                // always comes from the stored text after a format-and-parse round trip.
                return ReCalcID(DateTime.Parse(Date));
            }
            set
            {
                EncryptIniFileAccessManager manager = new EncryptIniFileAccessManager(IDFilePath);

                manager.SetString(SECTION_INFO, KEY_ID, value);
            }
        }
        #endregion

        #region コンストラクタ
        public IDLibrary(string version)
        {
            AppVersion = version;

            // The file is created only on first run, so an existing ID file keeps its date and
            // therefore its ID.
            if (!File.Exists(IDFilePath))
            {
                DateTime date = DateTime.Now;

                Date = date.ToString(tv.dft());

                ID = ReCalcID(date);
            }

            // The version is rewritten on every construction, even when the file already existed.
            Version = version;
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// ID情報をテキストファイルへ出力し、ファイルを展開する
        /// </summary>
        /// <returns>成功：true 失敗：false</returns>
        public bool OutputFile()
        {
            string outDir = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common.BralefenFile.DataDirectory;
            string outFilePath = Path.Combine(outDir, TEXTFILE_NAME);

            // Directory creation sits outside the try, so a failure here throws instead of
            // returning false.
            if (!Directory.Exists(outDir))
            {
                Directory.CreateDirectory(outDir);
            }

            try
            {
                // テキストファイルに書き出し
                using (StreamWriter sw = new StreamWriter(File.Open(outFilePath, FileMode.Create), Encoding.GetEncoding(tv.czy())))
                {
                    sw.WriteLine(ID);
                }
            }
            catch (Exception)
            {
                // Any write failure is reported only as false, and the exception is discarded.
                return false;
            }

            // テキストファイルを開く
            Process.Start(tv.eyd(), tv.eye() + Path.GetFullPath(outFilePath) + tv.dji());

            // true means the text file was written. Process.Start runs outside the try, so a
            // launch failure throws instead of returning false.
            return true;
        }
        #endregion

        #region プライベート メソッド
        /// <summary>
        /// ID情報を再計算する
        /// </summary>
        /// <param name="now">現在時刻</param>
        /// <returns>Hash値文字列</returns>
        private string ReCalcID(DateTime now)
        {
            // The hash input is the date text in the format from tv.dan(), not the stored text
            // itself.
            string dateStr = now.ToString(tv.dan());
            StringBuilder tmpStr = new StringBuilder();

            // The loop interleaves characters from both ends. For example, "ABCDEF" becomes
            // "AFBECD", and for an odd length the middle character is dropped, so "ABCDE" becomes
            // "AEBD".
            for (int i = 0; i < dateStr.Length / 2; i++)
            {
                tmpStr.Append(dateStr[i]);
                tmpStr.Append(dateStr[dateStr.Length - 1 - i]);
            }

            // BitConverter.ToString gives upper-case hex pairs joined by hyphens, and every
            // occurrence of tv.cui() is then removed from that text.
            return BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(tmpStr.ToString()))).Replace(tv.cui(), string.Empty);
        }
        #endregion
    }
}
