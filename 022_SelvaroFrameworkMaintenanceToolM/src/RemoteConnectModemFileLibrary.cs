/*
 * Stores modem command text files in a CommandFile folder beside the executable, written and read
 * back as UTF-16, and lists them as name and full-text pairs for ModemFileDataModel.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class RemoteConnectModemFileLibrary
    {
        private string _settingFileFolder;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RemoteConnectModemFileLibrary()
        {
            _settingFileFolder = Path.GetDirectoryName(Application.ExecutablePath) + @"\CommandFile\";
        }

        /// <summary>
        /// 設定ファイルを存在を確認する
        /// </summary>
        public bool ExistsSettingFile(string filename)
        {
            // File names are appended directly to the folder path, so callers pass bare names like
            // those in the model's first column.
            return File.Exists(_settingFileFolder + filename);
        }

        /// <summary>
        /// 設定ファイルを削除する
        /// </summary>
        public void DeleteSettingFile(string delFilename)
        {
            // File.Delete does not treat a missing file as an error.
            File.Delete(_settingFileFolder + delFilename);
        }

        /// <summary>
        /// 設定ファイルを作成する
        /// </summary>
        public void CreateSettingFile(string filename, string commandBuff)
        {
            // An existing file of the same name is overwritten; the UTF-16 encoding must match the
            // reader in GetSettingFileDataModel.
            File.WriteAllText(_settingFileFolder + filename, commandBuff, Encoding.Unicode);
        }

        /// <summary>
        /// 設定ファイルのデータモデルを取得する
        /// </summary>
        public ModemFileDataModel GetSettingFileDataModel()
        {
            if (!Directory.Exists(_settingFileFolder))
            {
                return null;
            }
            // Only files directly in the folder are listed; a missing folder gives null rather
            // than an empty model.
            string[] fileLists = Directory.GetFiles(_settingFileFolder, "*.txt", System.IO.SearchOption.TopDirectoryOnly);
            var commandFileDataModel = new ModemFileDataModel();
            foreach (string fileList in fileLists)
            {
                string readStr;

                try
                {
                    using (var sr = new StreamReader(fileList, Encoding.Unicode))
                    {
                        readStr = sr.ReadToEnd();
                    }
                }
                catch (Exception)
                {
                    // A file that cannot be read is skipped instead of failing the whole listing.
                    continue;
                }

                commandFileDataModel.SettingFileDataList.Add(
                    new string[] { 
                        Path.GetFileName(fileList), 
                        readStr, 
                    }
                );
            }
            return commandFileDataModel;
        }

    }
}
