/*
 * Converts the area, customer and AcSystem rows held by the shared library's DBManager into
 * setting models, and converts those models back. It offers list, create, update and delete for
 * each kind of row. Reads copy only selected columns. Writes build a fresh row model, stamp
 * Updated with the local clock, and report success when the table call returns a value above zero.
 * System rows also carry a connection description. On read, getOperateMode decodes the stored
 * ConnectType and its related columns into an OperateMode; on write, getAcSystemListModel encodes
 * an OperateMode back into those columns. Modem entries are matched through the remote-connect
 * customer settings file in both directions.
 */
using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 顧客管理専用のクラス
    /// </summary>
    public class CustomerSetting
    {
        /// <summary>
        /// Shared library instance that gives every method here its table access through DBManager;
        /// it is set once by the constructor and used as is.
        /// </summary>
        MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPac"></param>
        public CustomerSetting(MainteToolNetLibrary mtNetPac)
        {
            this._mtNetPack = mtNetPac;
        }

        /// <summary>
        /// エリア設定情報の取得
        /// </summary>
        /// <returns>エリア設定情報</returns>
        public List<AreaSettingModel> GetAreaSetting()
        {
            // A new list is built on each call, with one model per area row in the order GetAll
            // returns them; an empty table gives an empty list, not null.
            List<AreaSettingModel> areaSettingList = new List<AreaSettingModel>();

            // エリア情報の取得
            List<AreaListModel> areaList = _mtNetPack.DBManager.AreaList.GetAll();
            foreach (AreaListModel srcModel in areaList)
            {
                AreaSettingModel setting = new AreaSettingModel();
                setting.AreaNo = srcModel.AreaNo;
                setting.AreaName = srcModel.AreaName;
                areaSettingList.Add(setting);
            }
            return areaSettingList;
        }

        /// <summary>
        /// 顧客設定の取得
        /// </summary>
        /// <returns>顧客設定情報</returns>
        public List<CustomerSettingModel> GetCustomerSetting()
        {
            // Only number, name and AreaNo are copied, and the comment column is dropped; AreaNo
            // links each customer to an area from GetAreaSetting.
            List<CustomerSettingModel> customerSettingList = new List<CustomerSettingModel>();

            // 顧客情報の取得
            List<CustomerListModel> customerList = _mtNetPack.DBManager.CustomerList.GetAll();
            foreach (CustomerListModel srcModel in customerList)
            {
                CustomerSettingModel setting = new CustomerSettingModel();
                setting.CustomerNo = srcModel.CustomerNo;
                setting.CustomerName = srcModel.CustomerName;
                setting.AreaNo = srcModel.AreaNo;
                customerSettingList.Add(setting);
            }
            return customerSettingList;
        }

        /// <summary>
        /// システム設定の取得
        /// </summary>
        /// <returns>システム設定情報</returns>
        public List<SystemSettingModel> GetAcSystemSetting()
        {
            // Unlike areas and customers, system rows keep their comment, and OpeMode is rebuilt
            // from the connection columns of each row.
            List<SystemSettingModel> systemSettingList = new List<SystemSettingModel>();

            //システム情報の取得
            List<AcSystemListModel> AcSysList = _mtNetPack.DBManager.AcSystemList.GetAll();
            foreach (AcSystemListModel srcModel in AcSysList)
            {
                SystemSettingModel setting = new SystemSettingModel();
                setting.SystemNo = srcModel.AcSystemNo;
                setting.SystemName = srcModel.AcSystemName;
                setting.CustomerNo = srcModel.CustomerNo;
                setting.Comment = srcModel.Comment;
                // If a stored converter type names no MNConverterModel value, Enum.Parse inside
                // getOperateMode throws, and no list is returned for any row.
                setting.OpeMode = getOperateMode(srcModel);
                systemSettingList.Add(setting);
            }

            return systemSettingList;
        }

        /// <summary>
        /// エリアを作成
        /// </summary>
        /// <param name="setting">エリア情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool CreateArea(AreaSettingModel setting)
        {
            // The comment is always stored empty and Updated takes the local clock; AreaNo is
            // taken from the caller as is.
            AreaListModel model = new AreaListModel();
            model.AreaNo = setting.AreaNo;
            model.AreaName = setting.AreaName;
            model.Comment = "";
            model.Updated = DateTime.Now;
            // Success means Create returned a value above zero; zero or a negative result gives
            // false.
            if (_mtNetPack.DBManager.AreaList.Create(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// エリア設定情報を更新
        /// </summary>
        /// <param name="setting">エリア情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool UpdateArea(AreaSettingModel setting)
        {
            // The row handed to Set has the same shape as in CreateArea, including an empty
            // comment and a fresh timestamp.
            AreaListModel model = new AreaListModel();
            model.AreaNo = setting.AreaNo;
            model.AreaName = setting.AreaName;
            model.Comment = "";
            model.Updated = DateTime.Now;
            // Any result of 0 or less from Set gives false.
            if (_mtNetPack.DBManager.AreaList.Set(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// エリアを削除
        /// </summary>
        /// <param name="areaNo">エリアNo</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool DeleteArea(int areaNo)
        {
            // Deletes by area number alone; customer rows that carry this AreaNo are not touched
            // by this method.
            if (_mtNetPack.DBManager.AreaList.Delete(areaNo) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 顧客設定を作成
        /// </summary>
        /// <param name="setting">顧客設定情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool CreateCustomer(CustomerSettingModel setting)
        {
            // As with areas, the comment is blanked and the timestamp set here; AreaNo is copied
            // without checking that such an area exists.
            CustomerListModel model = new CustomerListModel();
            model.CustomerNo = setting.CustomerNo;
            model.CustomerName = setting.CustomerName;
            model.AreaNo = setting.AreaNo;
            model.Comment = "";
            model.Updated = DateTime.Now;
            if (_mtNetPack.DBManager.CustomerList.Create(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// 顧客設定情報を更新
        /// </summary>
        /// <param name="setting">顧客設定情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool UpdateCustomer(CustomerSettingModel setting)
        {
            // Builds the same row as CreateCustomer, so the comment passed to Set is empty.
            CustomerListModel model = new CustomerListModel();
            model.CustomerNo = setting.CustomerNo;
            model.CustomerName = setting.CustomerName;
            model.AreaNo = setting.AreaNo;
            model.Comment = "";
            model.Updated = DateTime.Now;
            if (_mtNetPack.DBManager.CustomerList.Set(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// 顧客情報を削除
        /// </summary>
        /// <param name="customerNo">顧客No</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool DeleteCustomer(int customerNo)
        {
            // Only the customer row is deleted; system rows carrying this CustomerNo are not
            // removed by this method.
            if (_mtNetPack.DBManager.CustomerList.Delete(customerNo) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// システム設定を作成
        /// </summary>
        /// <param name="setting">システム設定情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool CreateSystem(SystemSettingModel setting)
        {
            // The connection columns come from getAcSystemListModel first. Number, name, customer
            // and comment are then written onto that same model, so any value the encoder set for
            // them would be overwritten.
            AcSystemListModel model = getAcSystemListModel(setting.OpeMode);
            model.AcSystemNo = setting.SystemNo;
            model.AcSystemName = setting.SystemName;
            model.CustomerNo = setting.CustomerNo;
            model.Comment = setting.Comment;
            model.Updated = DateTime.Now;
            if (_mtNetPack.DBManager.AcSystemList.Create(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// システム設定情報を更新
        /// </summary>
        /// <param name="setting">システム設定情報</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool UpdateSystem(SystemSettingModel setting)
        {
            // Same encoding as CreateSystem; unlike area and customer updates, the caller's
            // comment is kept.
            AcSystemListModel model = getAcSystemListModel(setting.OpeMode);
            model.AcSystemNo = setting.SystemNo;
            model.AcSystemName = setting.SystemName;
            model.CustomerNo = setting.CustomerNo;
            model.Comment = setting.Comment;
            model.Updated = DateTime.Now;
            if (_mtNetPack.DBManager.AcSystemList.Set(model) > 0)
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// システム情報を削除
        /// </summary>
        /// <param name="customerNo">顧客No</param>
        /// <param name="systemNo">システムNo</param>
        /// <returns>true=成功/false=失敗</returns>
        public bool DeleteSystem(int customerNo, int systemNo)
        {
            // Deletion is by the customer number and system number pair.
            if (_mtNetPack.DBManager.AcSystemList.Delete(customerNo, systemNo) > 0)
            {
                return true;
            }
            return false;
        }

        #region ネットワーク情報変換
        /// <summary>
        /// DBから読み込んだネットワーク情報を取り出します
        /// </summary>
        /// <param name="acSystem">DBから読み込んだネットワーク情報</param>
        /// <returns>ネットワーク情報</returns>
        private OperateMode getOperateMode(AcSystemListModel acSystem)
        {
            // Every decoded mode is marked online. Each ConnectType case fills only the part of
            // OperateMode its device uses and leaves the rest as the new OperateMode has it. A
            // ConnectType with no case below, such as 0, returns this bare online mode.
            OperateMode operateMode = new OperateMode();
            operateMode.OnOffModeInfo = OperateMode.OnOffModeInfomation.OnlineMode;

            switch (acSystem.ConnectType)
            {
                // Type 6 parses the converter model from the stored text after turning '-' into
                // '_'. Empty or unknown text makes Enum.Parse throw; type 4, by contrast, skips
                // empty text.
                case 6:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.MnConverter;
                    operateMode.MnConverterInfo.Model = (MNConverterModel)Enum.Parse(typeof(MNConverterModel), acSystem.MNConverterType.ToString().Replace('-', '_'));
                    break;
                case 1:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.G50;
                    operateMode.G50Info.G50Connect = G50ConnectMode.LAN;
                    operateMode.G50Info.G50IPAddress = acSystem.LanG50IpAdrs;
                    break;
                // Type 2 copies the dial-up entry name, user and password, together with the G50
                // address.
                case 2:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.G50;
                    operateMode.G50Info.G50Connect = G50ConnectMode.DialupNetwork;
                    operateMode.G50Info.DialupEntryName = acSystem.DialupNetName;
                    operateMode.G50Info.DialupUserName = acSystem.DialupNetUser;
                    operateMode.G50Info.DialupPassword = acSystem.DialupNetPassword;
                    operateMode.G50Info.G50IPAddress = acSystem.LanG50IpAdrs;
                    break;
                case 3:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.G50;
                    operateMode.G50Info.G50Connect = G50ConnectMode.XmlByMail;
                    operateMode.G50Info.SmtpToAddress = acSystem.G50MailAdrs;
                    break;
                case 4:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.MnConverter;
                    if (acSystem.MNConverterType != "")
                    {
                        operateMode.MnConverterInfo.Model = (MNConverterModel)Enum.Parse(typeof(MNConverterModel), acSystem.MNConverterType.ToString().Replace('-', '_'));
                    }
                    // Type 4 marks the converter as modem-connected. The telephone number and tone
                    // are not columns of the row; they are looked up by ModemConnectName in the
                    // settings file.
                    operateMode.MnConverterInfo.ConnectType = MNConverterConnect.modem;

                    // モデム情報の取得
                    string modemConnectName = acSystem.ModemConnectName;
                    // The settings file is read again on each decode of a type 4 row; when it
                    // returns null, ModemTelNo and ModemTone stay unset.
                    RemoteConnectCustomerFileLibrary rctl = new RemoteConnectCustomerFileLibrary();
                    CustomerFileDataModel settingFileDataModel = rctl.GetSettingFileDataModel();
                    if (settingFileDataModel != null)
                    {
                        // Column 1 of a record is compared with ModemConnectName, column 2
                        // supplies the telephone number and column 3 the tone; the first matching
                        // record wins.
                        foreach (string[] record in settingFileDataModel.SettingFileDataList)
                        {
                            if (record[1] == modemConnectName)
                            {
                                operateMode.MnConverterInfo.ModemTelNo = record[2];
                                // A tone column equal to tv.TONE_NO maps to PB (push button) and anything
                                // else maps to Tone; keep this mapping in step with how the file
                                // is written.
                                if (record[3] == tv.TONE_NO)
                                {
                                    operateMode.MnConverterInfo.ModemTone = MNConverterModemTone.PB;
                                }
                                else
                                {
                                    operateMode.MnConverterInfo.ModemTone = MNConverterModemTone.Tone;
                                }
                                break;
                            }
                        }
                    }
                    break;
                case 7:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.DataStorage;
                    break;

                case 5:
                    operateMode.ConnectDevice = OperateMode.ConnectDeviceType.G50;
                    // Type 5 keeps the VPN address in the DialupNetG50IpAdrs column, which the
                    // dial-up case does not read.
                    operateMode.G50Info.G50Connect = G50ConnectMode.VPN;
                    operateMode.G50Info.G50IPAddress = acSystem.LanG50IpAdrs;
                    operateMode.G50Info.VPNIPAddress = acSystem.DialupNetG50IpAdrs;
                    break;
            }

            // Types 8 and 9 have no case in the switch above. They only turn on USB serial
            // conversion and choose the series, and ConnectDevice is left as the new OperateMode
            // has it. For example, 9 gives IsActive true with series M.
            if((acSystem.ConnectType == 8) || (acSystem.ConnectType == 9))
            {
                operateMode.UsbSerialConversionInformation.IsActive = true;
                // Starts at P so the variable is assigned before the inner switch, whose default
                // branch never runs for 8 or 9.
                UsbSerialConversionInformation.eSeries series = UsbSerialConversionInformation.eSeries.P;
                switch (acSystem.ConnectType)
                {
                    case 8:
                        series = UsbSerialConversionInformation.eSeries.P;
                        break;
                    case 9:
                        series = UsbSerialConversionInformation.eSeries.M;
                        break;
                    default:
                        break;
                }
                operateMode.UsbSerialConversionInformation.Series = series;
            }
            return operateMode;
        }

        /// <summary>
        /// ネットワーク情報を格納したDBを作成します
        /// </summary>
        /// <param name="operateMode">ネットワーク情報</param>
        /// <returns>DBネットワーク情報</returns>
        private AcSystemListModel getAcSystemListModel(OperateMode operateMode)
        {
            // Inverse of getOperateMode. A new row is created and only the columns of the chosen
            // connection are set; OnOffModeInfo is not stored. A ConnectDevice with no case leaves
            // ConnectType as the new model has it.
            AcSystemListModel acSystemListModel = new AcSystemListModel();
            switch (operateMode.ConnectDevice)
            {
                case OperateMode.ConnectDeviceType.MnConverter:
                    // USB serial conversion takes precedence over the converter's own connect
                    // type. P becomes 8 and M becomes 9, and neither a converter model nor a modem
                    // name is stored.
                    if (operateMode.UsbSerialConversionInformation.IsActive)
                    {
                        switch (operateMode.UsbSerialConversionInformation.Series)
                        {
                            case UsbSerialConversionInformation.eSeries.P:
                                acSystemListModel.ConnectType = 8;
                                break;
                            case UsbSerialConversionInformation.eSeries.M:
                                acSystemListModel.ConnectType = 9;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Without USB conversion only LAN (6) and modem (4) are encoded; any other
                        // MNConverterConnect value leaves ConnectType unset.
                        switch (operateMode.MnConverterInfo.ConnectType)
                        {
                            case MNConverterConnect.ConnectLAN:
                                acSystemListModel.ConnectType = 6;
                                // The model is stored as its enum identifier, so the text parses
                                // back with Enum.Parse when getOperateMode reads types 4 and 6.
                                acSystemListModel.MNConverterType = Enum.GetName(typeof(MNConverterModel), operateMode.MnConverterInfo.Model).Replace('-', '_');
                                break;
                            case MNConverterConnect.modem:
                                acSystemListModel.ConnectType = 4; // 遠隔
                                acSystemListModel.MNConverterType = Enum.GetName(typeof(MNConverterModel), operateMode.MnConverterInfo.Model).Replace('-', '_');
                                // デフォルト(先頭)は選択されていない扱い
                                RemoteConnectCustomerFileLibrary rctl = new RemoteConnectCustomerFileLibrary();
                                // Reverse lookup of the modem: the first record whose column 2
                                // equals ModemTelNo supplies its column 1 as ModemConnectName.
                                // When nothing matches, or the file model is null,
                                // ModemConnectName is left unset.
                                CustomerFileDataModel settingFileDataModel = rctl.GetSettingFileDataModel();
                                if (settingFileDataModel != null)
                                {
                                    string connectName = "";
                                    foreach (string[] record in settingFileDataModel.SettingFileDataList)
                                    {
                                        if (record[2] == operateMode.MnConverterInfo.ModemTelNo)
                                        {
                                            connectName = record[1];
                                            acSystemListModel.ModemConnectName = connectName;
                                            break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case OperateMode.ConnectDeviceType.G50:
                    // Each G50 mode writes the columns getOperateMode reads for its type: LAN is
                    // 1, dial-up is 2, mail is 3 and VPN is 5.
                    switch (operateMode.G50Info.G50Connect)
                    {
                        case G50ConnectMode.LAN:
                            acSystemListModel.ConnectType = 1;
                            acSystemListModel.LanG50IpAdrs = operateMode.G50Info.G50IPAddress;
                            break;
                        case G50ConnectMode.DialupNetwork:
                            acSystemListModel.ConnectType = 2;
                            acSystemListModel.DialupNetName = operateMode.G50Info.DialupEntryName;
                            acSystemListModel.DialupNetUser = operateMode.G50Info.DialupUserName;
                            acSystemListModel.DialupNetPassword = operateMode.G50Info.DialupPassword;
                            acSystemListModel.LanG50IpAdrs = operateMode.G50Info.G50IPAddress;
                            break;
                        case G50ConnectMode.XmlByMail:
                            acSystemListModel.ConnectType = 3;
                            acSystemListModel.G50MailAdrs = operateMode.G50Info.SmtpToAddress;
                            break;
                        // MPVPN
                        case G50ConnectMode.VPN:
                            acSystemListModel.ConnectType = 5;
                            acSystemListModel.LanG50IpAdrs = operateMode.G50Info.G50IPAddress;
                            acSystemListModel.DialupNetG50IpAdrs = operateMode.G50Info.VPNIPAddress;
                            break;
                    }
                    break;
                case OperateMode.ConnectDeviceType.DataStorage:
                    // Data storage stores only type 7, with no connection columns.
                    acSystemListModel.ConnectType = 7;
                    break;
            }
            return acSystemListModel;

        }
        #endregion
    }
}
