/*
 * Keeps customer dial settings as one-line text files in a CustomerFile folder beside the
 * executable, each holding "Customer:name,PhoneNo:number,Tone:word". CreateSettingFile writes that
 * line, usually under a name from GetCreatableFileName; GetSettingFileDataModel parses every .txt
 * file into rows, and the lookup and delete methods find a file by matching its customer part.
 * Each method rescans the folder, so no file list is kept between calls.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class RemoteConnectCustomerFileLibrary
    {
        /// <summary>
        /// Upper bound for GetCreatableFileName, which numbers files 00 to 99.
        /// </summary>
        private const int MAX_FILE = 100;

        private string _customerFileFolder;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RemoteConnectCustomerFileLibrary()
        {
            //お客様設定ファイルを保存するフォルダを取得
            _customerFileFolder = Path.GetDirectoryName(Application.ExecutablePath) + @"\CustomerFile\";
        }

        /// <summary>
        /// お客様名から設定ファイル名を検索する
        /// </summary>
        /// <param name="customerName">お客様名</param>
        /// <returns>ファイル名(見つからなければ"")</returns>
        public string GetSettingFileNameFromCustomer(string customerName) 
        {
            var dirInfo = new DirectoryInfo(_customerFileFolder);
            FileInfo[] fileInfos = dirInfo.GetFiles();
            if (fileInfos != null)
            {
                // Files are visited in GetFiles order and the first whose customer part matches
                // wins; the pattern is case-sensitive, so only names ending in lower-case ".txt"
                // are read.
                foreach (FileInfo fileInfo in fileInfos)
                {
                    //拡張子によるフィルタリング
                    if (Regex.IsMatch(fileInfo.Name, @"^.*\.txt$"))
                    {
                        string readStr;

                        //お客様設定ファイルを開く
                        using (var sr = new StreamReader(fileInfo.FullName))
                        {
                            //情報をStringとして一気に取り出す
                            readStr = Regex.Replace(sr.ReadToEnd(), @"Customer:(.*),PhoneNo:(.*),Tone:(.*)", @"$1");
                        }

                        // Replace keeps only the customer group when the whole text fits the
                        // pattern; text that does not fit is left unchanged and is therefore
                        // compared as a whole.
                        if (readStr == customerName)
                        {
                            return fileInfo.Name;
                        }
                    }
                }
            }

            // An empty string, not null, signals that no file names this customer.
            return "";
        }

    /// <summary>
    /// 設定ファイルを削除する
    /// </summary>
    /// <param name="customerName">お客様名</param>
    public void DeleteSettingFile(string customerName)
    {
        string deleteFileName = GetSettingFileNameFromCustomer(customerName);
        // Only the first matching file is removed; when none matches, nothing happens.
        if (!string.IsNullOrEmpty(deleteFileName))
        {
            File.Delete(_customerFileFolder + deleteFileName);
        }
    }

    /// <summary>
    /// 設定ファイルを作成する
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    public void CreateSettingFile(string fileName, string customerName, string phoneNumber, MNConverterModemTone tone)
    {
        string toneStr;

        // ToneAuto is written as "Modem", and any tone besides ToneAuto, Pulse and Tone as
        // "Deferential"; GetSettingFileDataModel maps these words back.
        switch (tone)
        {
            case MNConverterModemTone.ToneAuto:
                toneStr = "Modem";
                break;
            case MNConverterModemTone.Pulse:
                toneStr = "Pulse";
                break;
            case MNConverterModemTone.Tone:
                toneStr = "Tone";
                break;
            default:
                toneStr = "Deferential";
            break;
        }

        // Written without a trailing newline; a newline would be left over after the Replace calls
        // used on reading and end up in the parsed tone word.
        string writeBuff = "Customer:" + customerName + ",PhoneNo:" + phoneNumber + ",Tone:" + toneStr;

        // StreamWriter opened on a path replaces any existing file of that name and writes UTF-8.
        using (var sw = new StreamWriter(_customerFileFolder + fileName))
        {
            sw.Write(writeBuff);
        }
    }

    /// <summary>
    /// 設定ファイルのデータモデルを取得する
    /// </summary>
    /// <returns>設定ファイルのデータモデル(ファイルがなければnull)</returns>
    public CustomerFileDataModel GetSettingFileDataModel()
    {
        // A missing folder gives null, while an existing folder with no matching files gives an
        // empty model.
        if ( !Directory.Exists( _customerFileFolder ) )
        {
            return null;
        }
        var dirInfo = new DirectoryInfo(_customerFileFolder);
        FileInfo[] fileInfos = dirInfo.GetFiles();
        var customerDataModel = new CustomerFileDataModel();
        foreach (FileInfo fileInfo in fileInfos)
        {
            //拡張子によるフィルタリング
            if (Regex.IsMatch(fileInfo.Name, @"^.*\.txt$"))
            {
                string readStr;
                string customerName;
                string phoneNo;
                string toneStr;

                //設定ファイルを開く
                using (var sr = new StreamReader(fileInfo.FullName))
                {
                    //情報をStringとして一気に取り出す
                    readStr = sr.ReadToEnd();

                    //正規表現で使う文字列を作る
                    customerName = Regex.Replace(readStr, @"Customer:(.*),PhoneNo:(.*),Tone:(.*)", @"$1");
                    // This call and the next each keep one capture group, so together with the
                    // call above they split the line into name, phone number and tone word.
                    phoneNo = Regex.Replace(readStr, @"Customer:(.*),PhoneNo:(.*),Tone:(.*)", @"$2");
                    toneStr = Regex.Replace(readStr, @"Customer:(.*),PhoneNo:(.*),Tone:(.*)", @"$3");

                    //変換する
                    MNConverterModemTone tone = MNConverterModemTone.ToneAuto;
                    // The tone is stored as the word CreateSettingFile writes for it; "Deferential" (every
                    // other tone) reads as the first of those, None. An unknown word stays ToneAuto.
                    foreach ( MNConverterModemTone toneItem in Enum.GetValues( typeof( MNConverterModemTone ) ) )
                    {
                        string toneItemName = toneItem == MNConverterModemTone.ToneAuto ? "Modem" : toneItem == MNConverterModemTone.Pulse ? "Pulse"
                            : toneItem == MNConverterModemTone.Tone ? "Tone" : "Deferential";
                        if ( toneStr == toneItemName )
                        {
                            tone = toneItem;
                            break;
                        }
                    }

                    // Column order follows CustomerFileDataModel.FileDataItem, and the tone is
                    // stored as the enum member name, not as the file's word.
                    customerDataModel.SettingFileDataList.Add(
                        new string[] { 
                            fileInfo.Name, 
                            customerName, 
                            phoneNo, 
                            tone.ToString()
                        }
                    );
                }
            }
        }

        return customerDataModel;
    }

    /// <summary>
    /// 作成可能なファイル名を取得する
    /// </summary>
    public string GetCreatableFileName()
    {
        // Example: with ConceptFan00.txt and ConceptFan01.txt present, the loop returns
        // "ConceptFan02.txt", without the folder, as CreateSettingFile expects.
        for (int i = 0; i < MAX_FILE; i++)
        {
            string fileName = _customerFileFolder + @"ConceptFan" + i.ToString("00") + ".txt";
            if (!File.Exists(fileName))
            {
                return Path.GetFileName(fileName);
            }
        }

        //作成可能なファイルがなかったらnullを返す
        return null;
    }
}
}
