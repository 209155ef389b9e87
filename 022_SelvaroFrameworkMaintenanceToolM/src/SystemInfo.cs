/*
 * Saves, copies and reloads a monitoring session's system snapshot in the database, keyed by a
 * request ID. Save turns the caller's names into a MonitorInfoModel through create, where most
 * columns are fixed defaults. It then writes one unit row per qualifying address of
 * UnitAttributeInfo, deleting any rows under the same ID first. Copy duplicates an existing
 * session's monitor and unit rows under a derived ID. Load reads unit rows back and recreates the
 * units in the unit manager. The private _requestID is shared state: it must be set through
 * CreateRequestID or the RequestID setter before Save, because both create and Save key everything
 * on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;

using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能 : SystemInfo のアクセスサービスを提供する。
    /// </summary>
    public class SystemInfo
    {

        /// <summary>
        /// MainteToolNetPackクラス
        /// </summary>
        MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// リクエストID
        /// </summary>
        private string _requestID;

        /// <summary>
        /// The request ID is left null here, so a Save before CreateRequestID or the RequestID
        /// setter writes rows keyed by null.
        /// </summary>
        public SystemInfo(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        //保存メソッドの引数でリクエストIDを流さないでSystemInfo内で使用する為
        /// <summary>
        /// リクエストIDの作成
        /// </summary>
        public void CreateRequestID()
        {
            // Any later Save on this instance replaces the rows stored under this new ID.
            _requestID = _mtNetPack.MonManager.CreateRequestID();
        }

        /// <summary>
        /// デフォルトのモニタ名称を作成する
        /// </summary>
        /// <returns>モニタ名称</returns>
        public static string MakeDefaultMonitorName(DateTime dateTime)
        {
            // The result is the string from tv.dkf() followed by dateTime formatted with the
            // format string from tv.dkg(). It uses no instance state.
            string result = string.Format("{0}{1}", (string)tv.dkf(), dateTime.ToString((string)tv.dkg()));
            return result;
        }

        /// <summary>
        /// 保存（モニタ終了時の保存）
        /// </summary>
        /// <param name="moitorName">モニタ名称</param>
        /// <param name="comment">モニタコメント</param>
        /// <param name="areaName">エリア</param>
        /// <param name="customerName">取引先</param>
        /// <param name="systemName">システム名称</param>
        public void Save(string moitorName, string comment, string areaName, string customerName, string systemName)
        {
            //情報を保存(MonitorInfoとUnitAdrsListInfo)
            this.Save(moitorName, comment, areaName, customerName, systemName, null, null, null);
        }
        /// <summary>
        /// MonitorInfoModel生成
        /// </summary>
        /// <param name="monitorName"></param>
        /// <param name="comment"></param>
        /// <param name="areaName"></param>
        /// <param name="customerName"></param>
        /// <param name="systemName"></param>
        /// <param name="appVersion"></param>
        /// <param name="osVersion"></param>
        /// <param name="connectInfo"></param>
        /// <returns></returns>
        private MonitorInfoModel create(string monitorName, string comment, string areaName, string customerName, string systemName, string appVersion, string osVersion, string connectInfo)
        {
            // A typed null is assigned to every column this snapshot does not fill.
            string nullString = null;
            MonitorInfoModel info = new MonitorInfoModel();

            // The ID is taken from the field at the time of the call, and Copy overwrites it
            // afterwards with its own derived ID.
            info.RequestID = _requestID; //リクエストID
            info.MonitorName = monitorName; //モニタ名称
            info.G50_ProductNo = nullString; //G50製造番号
            info.G50_Name = nullString; //G50機器名称
            info.G50_LocationID = nullString; //G50設置場所ID
            info.Finished = 0; //モニタ終了識別
            info.DataType = (string)tv.fav(); //データ格納形式
            info.MoniType = (string)tv.goo(); //モニタリング識別
            info.DialUpName = nullString; //ダイアルアップ名
            info.G50_IpAddress = nullString; //送信先G50のIPアドレス
            info.G50_MailFrom = nullString; //メール送信G50のIPアドレス
            info.SMTP_IpAddress = nullString; //SMTPサーバーアドレス
            info.G50_MailTo1 = nullString; //アンケート送信先メールアドレス1
            info.G50_MailTo2 = nullString; //アンケート送信先メールアドレス2
            info.G50_MailTo3 = nullString; //アンケート送信先メールアドレス3
            info.G50_MailTo4 = nullString; //アンケート送信先メールアドレス4
            info.G50_MailTo5 = nullString; //アンケート送信先メールアドレス5
            info.Comment = comment; //アンケート情報　備考欄
            // Start, end and current transmit times all parse the same string. DateTime.Parse
            // throws FormatException if that string is not a valid date.
            info.StartDateTime = DateTime.Parse((string)tv.ewg()); //モニタリング開始日時
            info.SendInterval = 0; //アンケート送信間隔[min]
            info.CommandInterval = 0; //コマンド送信間隔
            info.NotifyInterval = 0; //メール送信間隔
            info.PopAccessInterval = 0; //PopServerアクセス間隔
            info.EndDateTime = DateTime.Parse((string)tv.ewg()); //モニタリング終了日時
            info.CurTxDateTime = DateTime.Parse((string)tv.ewg()); //送信日時
            info.CurMoniRecordNo = 0; //モニタリング番号
            // Only this timestamp reflects the real time of creation, taken from the local clock.
            info.Updated = DateTime.Now; //最終更新日時
            info.CustomerName = customerName; //取引先
            info.DatabaseName = nullString; //G50データベース名称
            info.TableName = nullString; //G50テーブル名称
            info.AreaName = areaName; //エリア名称
            info.AcSystemName = systemName; //システム名称
            info.OperateMode = 0; //システム制御方式
            info.AccessNo = nullString; //アカウントNo
            info.SeriesNo = 0; //シリーズNo
            info.SeriesName = nullString; //シリーズ名称
            info.IsFlexibleCycle = 0; //リアル用変動周期対応情報
            info.BralefenToolVersion = appVersion;//MTバージョン
            info.OSVersion = osVersion; //OSバージョン
            info.OSLocalizeInfo = nullString; //OSローカライズ情報
            info.ConnectStatus = connectInfo; //接続情報
            info.SupportComment = nullString; //サポートFrame名称コメント
            // The password is stored as handed over (encrypted), and only in password mode; otherwise
            // the column is null.
            if (_mtNetPack.IsPasswordMode)
            {
                info.LoginPassword = _mtNetPack.LoginPassword; //ログインパスワード
            }
            else
            {
                info.LoginPassword = nullString;
            }

            return info;
        }

        /// <summary>
        /// 保存（モニタ終了時の保存）
        /// </summary>
        /// <param name="moitorName">モニタ名称</param>
        /// <param name="comment">モニタコメント</param>
        /// <param name="areaName">エリア</param>
        /// <param name="customerName">取引先</param>
        /// <param name="systemName">システム名称</param>
        /// <param name="appVersion">MTバージョン</param>
        /// <param name="osVersion">OSバージョン</param>
        /// <param name="connectInfo">接続情報</param>
        public void Save(string moitorName, string comment,
            string areaName, string customerName, string systemName, string appVersion, string osVersion, string connectInfo,
            IEnumerable<int> targetAddresses = null)
        {
            // create must run after _requestID is set, because the monitor row takes its ID from
            // it.
            MonitorInfoModel monitorInfo = this.create(moitorName, comment, areaName, customerName, systemName, appVersion, osVersion, connectInfo);

            //監視データ情報保存(同一リクエストIDが存在する場合Updateが行われるので、Deleteを行い保存する)
            _mtNetPack.DBManager.MonitorInfo.Delete(_requestID);
            _mtNetPack.DBManager.MonitorInfo.Set(monitorInfo);

            //一時的にUnitInfoモデルリストを初期化
            List<UnitInfoModel> unitInfoList = new List<UnitInfoModel>();

            //ユニット情報データ保存
            for (int addr = 0; addr < _mtNetPack.UnitAttributeInfo.Length; addr++)
            {
                // A null targetAddresses saves every address. Otherwise only listed addresses are
                // kept, so with {0, 2} and four slots, at most addresses 0 and 2 get rows.
                // Contains walks the sequence again on each iteration.
                if ((targetAddresses != null) && (targetAddresses.Contains(addr) == false))
                {
                    continue;
                }

                // Slots whose attribute code is 999 produce no row at all.
                if (_mtNetPack.UnitAttributeInfo[addr].AttributeCode != 999)
                {
                    UnitInfoModel unitInfo = _mtNetPack.UnitAttributeInfo[addr].ToDB(_requestID);
                    // UnitNo is one-based, so address 0 is stored as 1. In an unchecked context,
                    // address 255 gives 256, which wraps to 0 in the byte.
                    unitInfo.UnitNo = (byte)(addr + 1);
                    // Each row is stamped with the clock at the moment it is built, so rows in one
                    // save can differ slightly.
                    unitInfo.Updated = DateTime.Now;
                    unitInfoList.Add(unitInfo);
                }
            }
            //監視データ情報保存(同一リクエストIDが存在する場合Updateが行われるので、Deleteを行い保存する)
            _mtNetPack.DBManager.UnitInfo.Delete(_requestID);
            // If no address qualifies, an empty list is written, and after the Delete no unit rows
            // remain for this ID.
            _mtNetPack.DBManager.UnitInfo.Create(unitInfoList);
        }

        /// <summary>
        /// 指定したリクエストIDのシステム情報をコピー
        /// </summary>
        /// <param name="targetRequestID">リクエストID</param>
        public void Copy(string targetRequestID)
        {
            // The copy's ID is the tv.fdk() string prefixed to the source ID, so copying the same
            // source again targets the same ID and replaces the earlier copy.
            string sysRequestID = (string)tv.fdk() + targetRequestID;

            MonitorInfoModel targetMonitorInfo = _mtNetPack.DBManager.MonitorInfo.Get(targetRequestID);
            // A missing source throws before anything is deleted or written.
            if (targetMonitorInfo == null)
            {
                throw new ArgumentException((string)tv.goj() + targetRequestID + (string)tv.gok());
            }

            // Only the names, versions and connection info carry over. Every other column is
            // rebuilt by create, including the password, which follows the current library's
            // password mode, not the source row.
            MonitorInfoModel copyedMonitorInfo = this.create(targetMonitorInfo.MonitorName, targetMonitorInfo.Comment,
                targetMonitorInfo.AreaName, targetMonitorInfo.CustomerName, targetMonitorInfo.AcSystemName,
                targetMonitorInfo.BralefenToolVersion, targetMonitorInfo.OSVersion, targetMonitorInfo.ConnectStatus);
            // create filled RequestID from _requestID, so the copy's ID must be set after it.
            copyedMonitorInfo.RequestID = sysRequestID;

            _mtNetPack.DBManager.MonitorInfo.Delete(sysRequestID);
            // A negative result from Set counts as failure. By this point the previous copy's
            // monitor row has already been deleted.
            if (_mtNetPack.DBManager.MonitorInfo.Set(copyedMonitorInfo) < 0)
            {
                throw new Exception((string)tv.gol() + targetRequestID + (string)tv.gom());
            }

            List<UnitInfoModel> unitInfoList = _mtNetPack.DBManager.UnitInfo.Get(targetRequestID);
            // Source unit rows are re-keyed in memory before being written under the copy's ID.
            unitInfoList.ForEach(c => { c.RequestID = sysRequestID; });

            _mtNetPack.DBManager.UnitInfo.Delete(sysRequestID);
            if (_mtNetPack.DBManager.UnitInfo.Set(unitInfoList) < 0)
            {
                // Removing the just-written monitor row means a failed copy leaves neither monitor
                // nor unit rows under the copy's ID.
                _mtNetPack.DBManager.MonitorInfo.Delete(sysRequestID);
                throw new Exception((string)tv.gol() + targetRequestID + (string)tv.gon());
            }
        }


        /// <summary>
        /// 指定したリクエストIDのシステム情報をロード
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        public void Load(string requestID)
        {
            List<UnitInfoModel> unitInfoList;
            // The loaded row list is discarded, and only the unit manager's state changes.
            this.Load(requestID, out unitInfoList);
        }

        /// <summary>
        /// 指定したリクエストIDのシステム情報をロード
        /// </summary>
        /// <param name="requestID">リクエストID</param>
        public void Load(string requestID, out List<UnitInfoModel> unitInfoList)
        {
            List<int> loadedAdrList = new List<int>();
            // The caller receives the same list the database returned, so it sees each row exactly
            // as stored.
            unitInfoList = _mtNetPack.DBManager.UnitInfo.Get(requestID);
            foreach (var unitInfo in unitInfoList)
            {
                // UnitAdrs is used directly as the index into the unit manager's attribute table.
                int address = unitInfo.UnitAdrs;
                loadedAdrList.Add(address);

                // Each stored row first recreates the unit from its attribute, kisyu and location
                // codes. FromDB then copies the row's values into that address's entry.
                _mtNetPack.UnitInfoManager.CreateUnit(address, unitInfo.UnitAttrCode, unitInfo.UnitKisyuCode, (int)unitInfo.LocationCode);

                _mtNetPack.UnitInfoManager.UnitAttributeInfo[address].FromDB(unitInfo);
            }
        }

        /// <summary>
        /// システム情報にロードしたリクエストIDを取得
        /// </summary>
        public string RequestID { get { return _requestID; } set { _requestID = value; } }
    }
}
