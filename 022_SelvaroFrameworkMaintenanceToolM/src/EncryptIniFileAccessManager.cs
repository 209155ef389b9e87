/*
 * Reads and writes settings in an encrypted INI-style file by decrypting it into a fresh temporary
 * directory and handing the plain copy to IniFileAccessManager. Writes then re-encrypt that copy
 * over the original. Each public call makes and deletes its own temporary directory, so only the
 * file name is kept between calls.
 */
using System.Text;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 暗号化された設定ファイルアクセスマネージャークラス
    /// 暗号：Selvaro.Framework.CommunicationEngine.Mnet.FCReader, Selvaro.Framework.CommunicationEngine.Mnet.FCWriter
    /// </summary>
    public sealed class EncryptIniFileAccessManager
    {
        private string _encryptIniFileName;
        public string EncryptIniFileName
        {
            get { return _encryptIniFileName; }
            set { _encryptIniFileName = value; }
        }

        public EncryptIniFileAccessManager(string encryptIniFileName)
        {
            _encryptIniFileName = encryptIniFileName;
        }

        /// <summary>
        /// The plain copy is re-encrypted whatever iFM.SetString returns. If the encrypted file did
        /// not exist, export_ini starts from an empty plain file, so the first write creates the
        /// encrypted file.
        /// </summary>
        public bool SetString(string section, string key, string keyValue)
        {
            bool		retb = false;

            string	tmpdir = MyTempDirectory();
            try
            {
                string		ini_name = export_ini(tmpdir, _encryptIniFileName);
                IniFileAccessManager iFM = new IniFileAccessManager( ini_name );
                retb = iFM.SetString(section, key, keyValue);
                encrypt_file(tmpdir, ini_name, _encryptIniFileName);
            }
            finally
            {
                // Deleting in finally removes the decrypted copy even when an exception escapes.
                Directory.Delete(tmpdir, true);
            }

            return retb;
        }

        public bool SetNumber(string section, string key, int keyValue)
        {
            // For example, 42 is stored as the text "42" through the same path as SetString.
            return SetString(section, key, keyValue.ToString());
        }

        /// <summary>
        /// Read-only: the encrypted file is never rewritten. If the file is missing, the empty
        /// plain copy makes this return defaultString.
        /// </summary>
        public string GetString(string section, string key, string defaultString)
        {
            string	retstr	= "";
            string	tmpdir	= MyTempDirectory();
            try
            {
                string		ini_name;
                IniFileAccessManager	iFM;

                ini_name	= export_ini(tmpdir, _encryptIniFileName);
                iFM			= new IniFileAccessManager( ini_name );
                retstr		= iFM.GetString(section, key, defaultString);
            }
            finally
            {
				Directory.Delete(tmpdir, true);
            }

            return retstr;
        }

        public int GetNumber(string section, string key, int defaultNumber)
        {
            int retint = 0;
            string tmpdir = MyTempDirectory();
            try
            {
                string ini_name;
                IniFileAccessManager iFM;

                ini_name = export_ini(tmpdir, _encryptIniFileName);
                iFM = new IniFileAccessManager(ini_name);
                retint = iFM.GetNumber(section, key, defaultNumber);
            }
            finally
            {
                Directory.Delete(tmpdir, true);
            }

            return retint;
        }

        private string MyTempDirectory()
        {
            // The random name goes under the system temp folder. Any existing directory with that
            // name is removed first, so File.Copy in export_ini never meets an existing target.
            string	tmpdir	= Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
            if(Directory.Exists( tmpdir ))
            {
                Directory.Delete(tmpdir, true);
            }
            Directory.CreateDirectory(tmpdir);

            return tmpdir;
        }
        private string export_ini(string tmpdir, string encrypted_ini)
        {
            // The plain file's name is built from the encrypted file's base name, so both files
            // sit side by side in tmpdir.
            string	newini	= Path.Combine(tmpdir, string.Format(tv.ecp(), Path.GetFileNameWithoutExtension(encrypted_ini), tv.gxy()));
            if(File.Exists(encrypted_ini))
            {
                string	tmpfile	= Path.Combine( tmpdir, Path.GetFileName(encrypted_ini) );
                // FCReader decrypts this copy, not the original file.
                File.Copy(encrypted_ini, tmpfile);
                using(FCReader r = new FCReader(tmpfile))
                {
                	// The encoding from tv.czy() is also used in encrypt_file, so text survives
                	// the round trip.
                	using(StreamWriter w = new StreamWriter(newini, false, Encoding.GetEncoding(tv.czy())))
                	{
                		w.Write(r.ReadLineAll());
                	}
                }
            }
            else
            {
                using(StreamWriter w = new StreamWriter(newini, false, Encoding.GetEncoding(tv.czy())))
                {
                	w.Write("");
                }
            }
            return newini;
        }
        private void encrypt_file(string tmpdir, string input_file, string encrypt_file)
        {
            using(StreamReader r = new StreamReader(input_file, Encoding.GetEncoding(tv.czy())))
            {
                // FileMode.Create replaces the whole encrypted file with the re-encrypted plain
                // text.
                using(FCWriter w = new FCWriter(encrypt_file, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    w.WriteLines(r.ReadToEnd());
                }
            }
        }
    }
}
