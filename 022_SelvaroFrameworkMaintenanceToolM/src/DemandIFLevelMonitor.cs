/*
 * Reads demand interface level settings from a device and writes them to a CSV file.
 * CanDemandIFMonitor first polls the interface version and allows monitoring only from version 1.1
 * upward. MonitorDemandIFAddressSetting then gets the list of target addresses, and the list
 * overload of MonitorDemandIFSetting fetches the four level values of each target into
 * DemandIFSettingModel objects, stopping at the first failure. ExportDemandIFSetting writes those
 * models as rows under a header. Every request goes through the injected library's
 * MonManager.Polling, and a null or empty reply counts as failure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// DIFレベル値管理機能:デマンドIF層レベル値設定値モニタ
    /// </summary>
    public class DemandIFLevelMonitor
    {
        /// <summary>
        /// Lowest interface version, compared as a double, at which level monitoring is allowed.
        /// </summary>
        public const double DIF_MONITOR_VALID_VER = 1.1;

        public DemandIFLevelMonitor(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }
        private MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// デマンド層レベル値設定値モニタ可否確認
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool CanDemandIFMonitor(int address)
        {
            bool isSuccess = false;
            SessionInfo send_signal = MnetCommandsGenerator.DIFVerisonMonReq(address);
            string rcvSig = _mtNetPack.MonManager.Polling(send_signal.RequestCommand, address);

            // A null or empty reply means there is no answer to parse, so monitoring is reported
            // as unavailable.
            if (rcvSig != null && rcvSig.Length > 0)
            {
                string version;
                // If the analyzer rejects the reply, isSuccess stays false and the version check
                // is skipped.
                isSuccess = MnetCommandsAnalyzer.DIFVerisonMonRes(rcvSig, out version);

                if (isSuccess)
                {
                    //小数点計算をする為、整形。
                    version = string.Format("{0}.{1}",Microsoft.VisualBasic.Conversion.Val(Microsoft.VisualBasic.Strings.Left(version, 2)).ToString(), Microsoft.VisualBasic.Strings.Mid(version, 3, 2));

                    // The version text was reshaped as the first two characters read by Val, then
                    // ".", then the next two. For example, "0110" becomes "1.10", which parses to
                    // 1.1 and passes, while "0109" becomes "1.09" and fails. InvariantCulture
                    // keeps '.' as the decimal separator on any locale.
                    if (double.Parse(version, System.Globalization.CultureInfo.InvariantCulture) >= DIF_MONITOR_VALID_VER)
                    {
                        isSuccess = true;
                    }
                    else
                    {
                        isSuccess = false;
                    }
                }
            }
            else
            {
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// デマンド層レベル値設定値モニタ(対象デマンドI/F接続機器アドレス)
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool MonitorDemandIFAddressSetting(int address, out int[] targetAddressList)
        {
            bool isSuccess = true;
            SessionInfo send_signal = MnetCommandsGenerator.DemandIFAddressSettingMonReq(address);
            string rcvSig = _mtNetPack.MonManager.Polling(send_signal.RequestCommand, address);
            // Stays empty when the reply is null or empty, so in that case targetAddressList comes
            // back as an empty array, not null.
            List<int> targetAddressDataList = new List<int>();

            if (rcvSig != null)
            {
                if (rcvSig.Length > 0)
                {
                    isSuccess = MnetCommandsAnalyzer.DemandIFAddressSettingMonRes(rcvSig, out targetAddressDataList);
                }
                else
                {
                    isSuccess = false;
                }
            }
            else
            {
                isSuccess = false;
            }

            // The analyzer's list is copied into a new array, so the caller gets storage that is
            // separate from the list.
            targetAddressList = (int[])targetAddressDataList.ToArray().Clone();

            return isSuccess;
        }

        /// <summary>
        /// デマンド層レベル値設定値モニタ(指定デマンドIF接続機器アドレスのデマンドレベル設定データ)
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool MonitorDemandIFSetting(int address, int targetAddress, out DemandIFSettingModel demandIFSetting)
        {
            bool isSuccess = true;
            SessionInfo send_signal = MnetCommandsGenerator.DemandIFSettingMonReq(address, targetAddress);
            string rcvSig = _mtNetPack.MonManager.Polling(send_signal.RequestCommand, address);
            // Stays null unless the reply parses, so demandIFSetting is null on every false
            // return.
            DemandIFSettingModel demandIFSettingModel = null;
            if (rcvSig != null)
            {
                if (rcvSig.Length > 0)
                {
                    int[] demandLevelValue;
                    // targetAddress goes to the analyzer as well as into the request, so the reply
                    // is parsed for that target.
                    isSuccess = MnetCommandsAnalyzer.DemandIFSettingMonRes(rcvSig, targetAddress, out demandLevelValue);

                    if (isSuccess)
                    {
                        // The model keeps at most four of the returned values and leaves any
                        // missing ones at 0.
                        demandIFSettingModel = new DemandIFSettingModel(targetAddress, demandLevelValue);
                    }
                }
                else
                {
                    isSuccess = false;
                }
            }
            else
            {
                isSuccess = false;
            }

            demandIFSetting = demandIFSettingModel;
            return isSuccess;
        }

        /// <summary>
        /// Queries each target in order with the single-target overload. The first failure ends the
        /// loop and returns false, with the array holding only the targets already read; if the
        /// third of five targets fails, two models come back. An empty target list returns true
        /// with an empty array.
        /// </summary>
        public bool MonitorDemandIFSetting(int address, int[] targetAddressList, out DemandIFSettingModel[] demandIFSettingList)
        {
            bool isSuccess = true;
            List<DemandIFSettingModel> demandIFSettingModelList = new List<DemandIFSettingModel>();

            foreach (int targetAddress in targetAddressList)
            {
                DemandIFSettingModel demandIFSetting;
                isSuccess = MonitorDemandIFSetting(address, targetAddress, out demandIFSetting);

                if (isSuccess == false)
                {
                    break;
                }
                else
                {
                    demandIFSettingModelList.Add(demandIFSetting);
                }
            }
            demandIFSettingList = (DemandIFSettingModel[])demandIFSettingModelList.ToArray().Clone();

            return isSuccess;
        }

        /// <summary>
        /// Writes the models to filePath as UTF-8 CSV and overwrites any existing file: first a
        /// line with the device address, then a blank line, a header row, and one row per model
        /// with its address and four levels. Any exception, such as one from opening the file or
        /// from a null list or entry, is caught and turned into false. A partly written file may
        /// then remain.
        /// </summary>
        public bool ExportDemandIFSetting(int address, DemandIFSettingModel[] demandIFSettingList, string filePath)
        {
            bool isSuccess = true;

            try
            {
                // CSVファイルに保存する
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.UTF8))
                {
                    // ヘッダーを書く
                    sw.WriteLine("DAdd.," + address);
                    sw.WriteLine();
                    sw.WriteLine("TAdd.,Lv.1,Lv.2,Lv.3,Lv.4");
                    foreach (DemandIFSettingModel demandIFSetting in demandIFSettingList)
                    {
                        // データを CSV ファイルに書き込む
                        sw.WriteLine("{0},{1},{2},{3},{4}"
                            , demandIFSetting.Address
                            , demandIFSetting.Level1
                            , demandIFSetting.Level2
                            , demandIFSetting.Level3
                            , demandIFSetting.Level4
                        );
                    }
                }
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }
    }

    /// <summary>
    /// DIFモニタ,設定に関するレベル設定値格納クラス
    /// </summary>
    public class DemandIFSettingModel
    {
        private int _address;
        /// <summary>
        /// Always holds exactly four entries after construction, which keeps Level1 to Level4 in
        /// range.
        /// </summary>
        private int[] _demandLevelValue;

        /// <summary>
        /// 温度調節IF-Aのアドレス。ただし0は無し。
        /// </summary>
        public int Address
        {
            get
            {
                return this._address;
            }
        }

        /// <summary>
        /// レベル１：実行可能な電力利用率の上限値。単位:パーセント。
        /// </summary>
        public int Level1
        {
            get
            {
                return this._demandLevelValue[0];
            }
        }

        /// <summary>
        /// レベル２：実行可能な電力利用率の上限値。単位:パーセント。
        /// </summary>
        public int Level2
        {
            get
            {
                return this._demandLevelValue[1];
            }
        }

        /// <summary>
        /// レベル３：実行可能な電力利用率の上限値。単位:パーセント。
        /// </summary>
        public int Level3
        {
            get
            {
                return this._demandLevelValue[2];
            }
        }

        /// <summary>
        /// レベル４：実行可能な電力利用率の上限値。単位:パーセント。
        /// </summary>
        public int Level4
        {
            get
            {
                return this._demandLevelValue[3];
            }
        }

        /// <summary>
        /// Zero-based: this[0] is Level1 and this[3] is Level4, and any index outside 0 to 3 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int this[int level]
        {
            get
            {
                return this._demandLevelValue[level];
            }
        }

        /// <summary>
        /// Copies up to the first four values into a zeroed array: {80, 60} gives the levels 80,
        /// 60, 0, 0. The source array is not kept, so later changes to it do not reach the model,
        /// and a null array throws when its Length is read.
        /// </summary>
        public DemandIFSettingModel(int address, int[] demandLevelValue)
        {
            _address = address;

            this._demandLevelValue = new int[4] { 0, 0, 0, 0 };
            //渡す値が５と６だった場合の対応。しないとIndexOutOfRangeが発生する。
            int valueLength = demandLevelValue.Length >= 4 ? 4 : demandLevelValue.Length;
            for(int i = 0; i < valueLength; i++)
            {
                _demandLevelValue[i] = demandLevelValue[i];
            }
        }
    }

}
