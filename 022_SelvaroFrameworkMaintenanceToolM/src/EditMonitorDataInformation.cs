/*
 * Holds one monitor-information row, loaded by request ID in the constructor. It lets that row's
 * display names and comment be read, changed and saved, and formats its update time and monitoring
 * period for display. The row is kept in memory for the object's lifetime, so every getter returns
 * that snapshot plus any changes Set has made.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 監視データの編集用
    /// </summary>
    public class EditMonitorDataInformation
    {
        MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// Snapshot read once in the constructor; it is not refreshed from the database afterwards.
        /// </summary>
        MonitorInfoModel _monInfo;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="requestID">変更するリクエストID</param>
        /// <param name="mtNetPack">MNツールクラスライブラリーのインスタンス</param>
        public EditMonitorDataInformation(string requestID, MainteToolNetLibrary mtNetPack)
        {
            // The lookup runs during construction, so DBManager must be ready before this object
            // is created.
            this._mtNetPack = mtNetPack;

            // DBから情報を取得
            _monInfo = _mtNetPack.DBManager.MonitorInfo.Get(requestID);
        }

        /// <summary>
        /// モニタ名・エリア名・顧客名・システム名・コメントを変更します
        /// </summary>
        /// <param name="monitorName">モニタ名</param>
        /// <param name="areaName">エリア名</param>
        /// <param name="customerName">顧客名</param>
        /// <param name="systemName">システム名</param>
        /// <param name="comment">コメント</param>
        /// <returns>true=変更が完了された/false=DB作業に失敗</returns>
        public bool Set(
            string monitorName, 
            string areaName, 
            string customerName, 
            string systemName, 
            string comment)
        {
            // 新規の設定情報に更新
            _monInfo.MonitorName = monitorName;
            // The in-memory fields change before the save, so the getters return the new values
            // even when SetName reports failure.
            _monInfo.AreaName = areaName;
            _monInfo.CustomerName = customerName;
            _monInfo.AcSystemName = systemName;
            _monInfo.Comment = comment;

            // データベースに保存
            if (_mtNetPack.DBManager.MonitorInfo.SetName(_monInfo) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// モニタ名を返します
        /// </summary>
        /// <returns>モニタ名</returns>
        public string GetMonitorName()
        {
            return _monInfo.MonitorName;
        }

        /// <summary>
        /// コメントを返します
        /// </summary>
        /// <returns>コメント</returns>
        public string GetComment()
        {
            return _monInfo.Comment;
        }

        /// <summary>
        /// サイト最終更新日時を表示用文字列にして返します
        /// </summary>
        /// <returns>サイト最終更新日時を表示用文字列</returns>
        public string GetUpdateTimeString()
        {
            // The format is chosen on each call, so a change to English.IsEnglish takes effect on
            // the next call.
            string key = English.IsEnglish == true ? tv.DATE_24_FORMAT : tv.YYYY_FORMAT;
            return _monInfo.Updated.ToString(key);
        }

        /// <summary>
        /// 監視期間の文字列を返します
        /// </summary>
        /// <returns></returns>
        public string GetMonitorTimeString()
        {
            string monitorTimeStr = "";
            string formatStr = English.IsEnglish == true ? tv.YYYY_MM_DD : DateString.YYYY_MM_DD;
            // Made from StartDateTime in the chosen date format plus a space, the wave separator,
            // then only the HH_MM part of CurTxDateTime.
            monitorTimeStr = _monInfo.StartDateTime.ToString(formatStr + DateString.SPACE) + DateString.WAVE + _monInfo.CurTxDateTime.ToString(DateString.HH_MM);
            // The test uses elapsed time, not calendar dates: a span of 26 hours appends the end
            // date in parentheses, and a span of 23 hours does not.
            if ((_monInfo.CurTxDateTime - _monInfo.StartDateTime).TotalDays >= 1)
            {
                // 日付が越えているときは日付も表示する
                monitorTimeStr += _monInfo.CurTxDateTime.ToString(DateString.L_PARENTHESIS + formatStr + DateString.R_PARENTHESIS);
            }
            return monitorTimeStr;
        }

        /// <summary>
        /// エリア名を返します
        /// </summary>
        /// <returns>エリア名</returns>
        public string GetAreaName()
        {
            return _monInfo.AreaName;
        }

        /// <summary>
        /// 顧客名を返します
        /// </summary>
        /// <returns>顧客名</returns>
        public string GetCustomerName()
        {
            return _monInfo.CustomerName;
        }

        /// <summary>
        /// システム名を返します
        /// </summary>
        /// <returns>システム名</returns>
        public string GetSystemName()
        {
            return _monInfo.AcSystemName;
        }
    }
}
