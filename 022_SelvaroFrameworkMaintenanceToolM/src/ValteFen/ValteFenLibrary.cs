/*
 * Wraps the API client for the maintenance tool: it forwards web calls through ValteFenAPI and
 * answers monitoring questions from the tool's database and the operation monitor library. Every
 * web call goes through call, which turns a communication error into CommunicationErrorException.
 * Calls that need the token go through callWithLogin, which raises OnLoginRequired on HTTP 401 and
 * retries until the handler returns false. A successful Login stores the returned token in the
 * WebService, so later calls send it. Each monitoring helper builds a fresh
 * OperationMonitorLibrary for the given request ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen
{
    /// <summary>
    /// 保守データ投稿機能インターフェース
    /// </summary>
    public class ValteFenLibrary
    {
        /// <summary>
        /// Created with the default protocol and host. The Protocol and Host properties below
        /// change the same WebService that this API uses.
        /// </summary>
        private ValteFenAPI m_api;
        private MainteToolNetLibrary m_mtNetPack;

        public MainteToolNetLibrary MtNetPack
        {
            get { return m_mtNetPack; }
        }

        /// <summary>
        /// Writes go straight to the WebService, so a change applies from the next request on.
        /// </summary>
        public string Protocol
        {
            get
            {
                return m_api.Service.Protocol;
            }
            set
            {
                m_api.Service.Protocol = value;
            }
        }

        public string Host
        {
            get
            {
                return m_api.Service.Host;
            }
            set
            {
                m_api.Service.Host = value;
            }
        }

        public ValteFenLibrary(MainteToolNetLibrary lib)
        {
            m_mtNetPack = lib;
            m_api = new ValteFenAPI();
        }

        #region イベント
        /// <summary>
        /// ログインが必要になった際に発生するイベント。
        /// このイベントの処理に失敗した場合は、APIメソッドは例外を投げる。
        /// </summary>
        public event Func<bool> OnLoginRequired;
        #endregion

        #region 公開メソッド
        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="id">ログインID</param>
        /// <param name="password">パスワード</param>
        public ValteFenAPIResponse<LoginRes> Login(string id, string password)
        {
            // Login uses call, not callWithLogin. A 401 here is returned to the caller instead of
            // raising OnLoginRequired.
            var res = call(() =>
                m_api.Login(new LoginReq
                {
                    id = id,
                    password = password
                }));

            // The token is stored only when the HTTP status is 200 and the service result is
            // ResultOK. Otherwise any token set earlier stays in place.
            if (res.HttpStatus == HttpStatusCode.OK &&
                res.ResponseData.result == eAPIResult.ResultOK)
            {
                m_api.Service.Token = res.ResponseData.token;
            }

            return res;
        }

        /// <summary>
        /// 物件情報取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        public ValteFenAPIResponse<PropertyInfo> GetProperties(string userId)
        {
            return callWithLogin(() => m_api.GetPropertyInfo(userId));
        }

        /// <summary>
        /// 設備情報取得
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="propertyId">物件ID</param>
        public ValteFenAPIResponse<EquipmentInfo> GetEquipmentInfo(string userId, string propertyId)
        {
            return callWithLogin(() => m_api.GetEquipmentInfo(userId, propertyId));
        }

        /// <summary>
        /// ログファイルの生成確認
        /// </summary>
        /// <param name="requestId">監視ID</param>
        public string CheckTableFile(string requestId)
        {
            OperationMonitorLibrary monlib = Create(m_mtNetPack, 0, requestId);
            string atrName = "";
            string fileName = "";
            // Any stops at the first address whose check returns false, and fileName then holds
            // whatever that call wrote through its ref parameter. If every address passes, or
            // there are no addresses, the result is null.
            return monlib.UnitAddress.Any(x => !monlib.CheckTableFile(x, ref atrName, ref fileName)) ? fileName : null;
        }

        /// <summary>
        /// サイクル数取得
        /// </summary>
        /// <param name="requestId">監視ID</param>
        public int GetCycleCount(string requestId)
        {
            return m_mtNetPack.DBManager.MonitorInfo.Get(requestId).CurMoniRecordNo;
        }

        /// <summary>
        /// データサポート対象外アドレスの取得
        /// </summary>
        /// <param name="requestId">監視ID</param>
        public IEnumerable<int> GetNoTrendSupportUnits(string requestId)
        {
            OperationMonitorLibrary monlib = Create(m_mtNetPack, 0, requestId);
            // Keeps the addresses whose unit attribute info fails JudgeTrendDispEnabled. ToArray
            // runs the filter once, here, instead of deferring it to each enumeration by the
            // caller.
            return monlib.UnitAddress.Where(x => (!monlib.JudgeTrendDispEnabled(m_mtNetPack.UnitAttributeInfo[x]))).ToArray();
        }

        /// <summary>
        /// 監視対象アドレスの取得
        /// </summary>
        /// <param name="requestId">監視ID</param>
        /// <returns>監視対象アドレス</returns>
        public IEnumerable<int> GetAddresses(string requestId)
        {
            // ToArray gives the caller a new array, independent of the temporary monitor instance.
            return Create(m_mtNetPack, 0, requestId).UnitAddress.ToArray();
        }

        /// <summary>
        /// 監視設定名取得
        /// </summary>
        /// <param name="requestId">監視ID</param>
        /// <returns>監視設定名</returns>
        public string GetMonitorName(string requestId)
        {
            return m_mtNetPack.DBManager.MonitorInfo.Get(requestId).MonitorName;
        }

        /// <summary>
        /// 監視開始日時を取得
        /// </summary>
        /// <param name="requestId">監視ID</param>
        /// <returns>監視開始日時</returns>
        public DateTime GetStartDateTime(string requestId)
        {
            return m_mtNetPack.DBManager.MonitorInfo.Get(requestId).StartDateTime;
        }

        /// <summary>
        /// 保守データの登録
        /// </summary> 
        public ValteFenAPIResponse<Response> PostMaintenanceData(MaintenanceData mtData)
        {
            return callWithLogin(() => m_api.PostMaintenanceData(mtData));
        }
        #endregion

        #region 非公開メソッド

        /// <summary>
        /// ログイン必須APIをログインコールバック付きで呼び出す
        /// </summary>
        private ValteFenAPIResponse<T> callWithLogin<T>(Func<ValteFenAPIResponse<T>> apiCall) where T : Response, new()
        {
            // Loops until a reply is not 401. On each 401 it invokes OnLoginRequired: a true
            // return repeats the same call, and a false return ends the loop with
            // LoginCancelException. Communication errors escape through call on any iteration.
            ValteFenAPIResponse<T> res;
            while (true)
            {
                res = call(apiCall);
                if (res.HttpStatus != HttpStatusCode.Unauthorized)
                {
                    break;
                }

                if (!OnLoginRequired())
                {
                    throw new LoginCancelException();
                }
            }

            return res;
        }

        public class LoginCancelException : Exception
        {
            public LoginCancelException()
            {
            }
        }

        /// <summary>
        /// APIを呼び出す
        /// </summary>
        private ValteFenAPIResponse<T> call<T>(Func<ValteFenAPIResponse<T>> apiCall) where T : Response, new()
        {
            // Only the transport status is checked here. HTTP error statuses and service result
            // codes are passed back to the caller untouched.
            var res = apiCall();
            if (res.CommResult == eCommResult.CommError)
            {
                throw new CommunicationErrorException();
            }
            return res;
        }

        public class CommunicationErrorException : Exception
        {
            public CommunicationErrorException()
            {
            }
        }

        /// <summary>
        /// 監視インスタンス生成
        /// </summary>
        /// <param name="libRoot">MainteToolNetLibraryライブラリ</param>
        /// <param name="taskNo">タスクNo</param>
        /// <param name="requestId">監視ID</param>
        /// <returns>運転監視インスタンス</returns>
        private OperationMonitorLibrary Create(MainteToolNetLibrary libRoot, int taskNo, string requestId)
        {
            // 運転監視ライブラリのインスタンスを作成
            var ope = new OperationMonitorLibrary(libRoot, taskNo, requestId);
            // Both setup calls run before the instance is returned, so every helper above works on
            // a monitor already loaded from the database for requestId.
            ope.SetMonitorInfoFromDB();
            ope.SetLumpMonitor();

            return ope;
        }
        #endregion
    }
}
