/*
 * Records command exchanges with units as operation log entries in the database and reads them
 * back. OperationLogManager passes each exchange through a list of request prefixes, an optional
 * forced-output flag and an optional predicate, then inserts one OperationLogModel.
 * OperationLogHistory turns stored models back into typed entries. Records can also be copied
 * into, and read from, the per-request TxRx data of the same DatabaseManager.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.Database;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// An operation log entry as the screens use it: stored integer codes become enums, and the
    /// joined response text becomes a list.
    /// </summary>
    public class OperationLogHistory
    {
        public DateTime Date { get; set; } = DateTime.Now;
        public eOpeLogCode Code { get; set; }
        public string Request { get; set; } = "";
        public List<string> Responses { get; set; } = new List<string>();
        public int UnitAdrs { get; set; }
        public AttributeCodes AttributeCode { get; set; }
        public string AttributeName { get; set; }
        public string Comment { get; set; } = "";

        /// <summary>
        /// This is the only constructor, so FromDB overwrites every property initializer above.
        /// </summary>
        public OperationLogHistory(OperationLogModel model)
        {
            FromDB(model);
        }

        public void FromDB(OperationLogModel model)
        {
            Date = model.Date;
            // Stored codes that the enums do not define become eOpeLogCode.Unknown and
            // AttributeCodes.UNKNOWN, so such records load instead of casting to an undefined
            // member.
            Code = Enum.IsDefined(typeof(eOpeLogCode), model.Code) ? (eOpeLogCode)model.Code : eOpeLogCode.Unknown;
            UnitAdrs = model.UnitAdrs;
            AttributeCode = Enum.IsDefined(typeof(AttributeCodes), model.AttributeCode) ? (AttributeCodes)model.AttributeCode : AttributeCodes.UNKNOWN;
            AttributeName = model.AttributeName;
            Request = model.Request;
            // The stored text is split at semicolons, as SetOperationLogCommand joins it. An
            // empty stored value still yields a list with one empty entry.
            Responses = model.Responses.Split(';').ToList();
            Comment = model.Comment;
        }
    }

    public class OperationLogManager
    {
        private readonly string[] _requestCommandList;
        /// <summary>
        /// _predicate may be null, and ConditionCheck then treats the check as passed.
        /// </summary>
        private Func<UnitAttribute, string, List<string>, bool> _predicate;

        private DatabaseManager _dbManager { get; }
        /// <summary>
        /// When set, the request-prefix test is skipped, but the predicate still applies.
        /// </summary>
        private bool _forcedOutput { get; set; }

        public OperationLogManager(DatabaseManager dbManager, string[] requests, Func<UnitAttribute, string, List<string>, bool> predicate)
        {
            _dbManager = dbManager;
            _requestCommandList = requests;
            _predicate = predicate;
        }

        /// <summary>
        /// 強制的に記録をさせるかどうかを設定します
        /// </summary>
        /// <param name="val"></param>
        public void SetForcedOutput(bool val)
        {
            _forcedOutput = val;
        }

        /// <summary>
        /// 機種情報から通信ログをコピーします。
        /// </summary>
        /// <param name="requestId"></param>
        public void CopyToTxRx(string requestId)
        {
            // The records copied are those OperationLog.Get returns for a null filter, the same
            // call GetOperationLog makes when given no argument.
            _dbManager.TxRxData.SetOperationLog(requestId, _dbManager.OperationLog.Get(null));
        }

        /// <summary>
        /// 操作記録を取得します
        /// </summary>
        /// <param name="requests">取得するリクエストコマンド</param>
        /// <returns>リクエストコマンドから参照した記録</returns>
        public List<OperationLogHistory> GetOperationLog(List<string> requests = null)
        {
            // A null requests list is passed straight to OperationLog.Get.
            var dbData = _dbManager.OperationLog.Get(requests);

            return dbData.Select(a => new OperationLogHistory(a)).ToList();
        }

        /// <summary>
        /// 指定したIDの機器情報から操作記録を取得します
        /// </summary>
        /// <param name="requests">取得するリクエストコマンド</param>
        /// <returns>リクエストコマンドから参照した記録</returns>
        public List<OperationLogHistory> GetOperationLogFromTxRx(string requestId, List<string> requests = null)
        {
            List<OperationLogHistory> r = new List<OperationLogHistory>();
            r.AddRange(_dbManager.TxRxData.GetOperationLog(requestId, requests).Select(a => new OperationLogHistory(a)));
            return r;
        }

        public void ReCreateOperationLog()
        {
            _dbManager.OperationLog.ReCreate();
        }

        /// <summary>
        /// 通信結果から操作記録を作成
        /// </summary>
        public void SetOperationLogCommand(UnitAttribute unitAttr, string request, List<string> responses, string comment = "")
        {
            // Exchanges that ConditionCheck rejects are dropped with nothing returned to tell the
            // caller.
            if (!ConditionCheck(unitAttr, request, responses)) return;

            var opeLog = _dbManager.OperationLog;
            // The responses are stored joined by semicolons and FromDB splits them again, so a
            // response that contains a semicolon comes back as more than one entry.
            var tmpModel = new DataBaseModelList<OperationLogModel>
            {
                new OperationLogModel
                {
                    // The timestamp is taken at insert time, not from the exchange, and the code
                    // is always Command.
                    Date = DateTime.Now,
                    Code = (int) eOpeLogCode.Command,
                    UnitAdrs = unitAttr.Address,
                    AttributeCode = unitAttr.AttributeCode,
                    AttributeName = unitAttr.AttributeName,
                    Request = request,
                    Responses = string.Join(";", responses),
                    Comment = comment
                }
            };

            opeLog.Insert(tmpModel);
        }

        /// <summary>
        /// 操作ログに記録を残すために条件を満たしているかの判定をします
        /// </summary>
        /// <param name="unitAttr">機器情報</param>
        /// <param name="request">リクエストコマンド</param>
        /// <param name="responses">応答コマンド</param>
        private bool ConditionCheck(UnitAttribute unitAttr, string request, List<string> responses)
        {
            // 1つも引っかからなかったら無視
            // 強制的に出力するがtrueなら通・・・
            if (!_forcedOutput && !_requestCommandList.Any(request.StartsWith)) return false;

            // Once the prefix test is passed or bypassed, the predicate decides. For example, if
            // the constructor received OperationSendCommands and forced output is off, a request
            // beginning with the TEMP_SET value passes the prefix test. A request matching none of
            // the eight prefixes is rejected before the predicate runs.
            return _predicate?.Invoke(unitAttr, request, responses) ?? true;
        }

        /// <summary>
        /// 操作記録として記録するコマンド（書込み系）
        /// </summary>
        public static readonly string[] OperationSendCommands = {
            Mnet.ON_OFF_SET,
            Mnet.MODE_SET,
            Mnet.TEMP_SET,
            Mnet.NAME_SET,
            Mnet.BUZZER_SET,
            Mnet.VD_START_SET,
            Mnet.VD_STOP_SET,
            Mnet.IC_VENT_SET
        };

        /// <summary>
        /// The codes OperationSendCommands names: the project's send commands for the same settings
        /// (MnetSendCommands). It has none for the name, buzzer, VD start/stop and IC ventilation
        /// settings; those codes are chosen, distinct and after ReqSendCmdCode's last.
        /// </summary>
        private static class Mnet
        {
            /// <summary>
            /// The three settings that have project send commands take their codes from
            /// MnetSendCommands, so changes there carry over to the log filter.
            /// </summary>
            public static readonly string ON_OFF_SET = Command.MnetSendCommands.DriveOpeSet;
            public static readonly string MODE_SET = Command.MnetSendCommands.DriveModeSet;
            public static readonly string TEMP_SET = Command.MnetSendCommands.TempSettingSet;
            public static readonly string NAME_SET = "0262";
            public static readonly string BUZZER_SET = "0263";
            public static readonly string VD_START_SET = "0264";
            public static readonly string VD_STOP_SET = "0265";
            public static readonly string IC_VENT_SET = "0266";
        }

    }
}
