/*
 * Defines the data contracts exchanged with a remote REST service and the client layers that carry
 * them. ValteFenAPI builds each endpoint path, serializes the request body to JSON and passes it
 * to WebService. WebService sends one HTTP request through HttpClient and records the outcome in a
 * CommResultInfo from its completion or error event. ValteFenAPIResponse.Create turns that outcome
 * into a typed result, deserializing the body only for HTTP 200, and ValteFenAPI logs each call's
 * numeric result code. The Token held in WebService is shared state, and a login must set it
 * before calls that send the Authorization header.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Runtime.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API.Http;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API.Json;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API
{
    /// <summary>
    /// Base of every reply body. Callers check result as well as the HTTP status, and checkLog
    /// writes it as an integer.
    /// </summary>
    [DataContract]
    public class Response
    {
        [DataMember]
        public eAPIResult result { get; set; }
    }

    [DataContract]
    public class LoginReq
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string password { get; set; }
    }

    /// <summary>
    /// Login reply. After a successful login, ValteFenLibrary.Login copies token into
    /// WebService.Token, which later requests send as the Authorization header.
    /// </summary>
    [DataContract]
    public class LoginRes : Response
    {
        [DataMember]
        public string token { get; set; }
        [DataMember]
        public string accessToken { get; set; }
        [DataMember]
        public int equipmentDataVersion { get; set; }
        [DataMember]
        public string userId { get; set; }
    }

    [DataContract]
    public class PropertyInfo : Response
    {
        [DataContract]
        public class Property
        {
            [DataMember]
            public string propertyId { get; set; }
            [DataMember]
            public string name { get; set; }
            [DataMember]
            public string owner { get; set; }
            [DataMember]
            public string postalCodeMain { get; set; }
            [DataMember]
            public string postalCodeSub { get; set; }
            [DataMember]
            public string prefecture { get; set; }
            [DataMember]
            public string city { get; set; }
            [DataMember]
            public string address { get; set; }
            [DataMember]
            public string phoneNumber { get; set; }
            [DataMember]
            public string dateCreated { get; set; }
            [DataMember]
            public string dateModified { get; set; }
            [DataMember]
            public int equipmentCount { get; set; }
            [DataMember]
            public int version { get; set; }
        }

        [DataMember]
        public IEnumerable<Property> properties { get; set; }
    }

    /// <summary>
    /// Reply listing the equipment of one property. Each Equipment carries its image references as
    /// id/name pairs.
    /// </summary>
    [DataContract]
    public class EquipmentInfo : Response
    {
        [DataContract]
        public class Equipment
        {
            [DataContract]
            public class Image
            {
                [DataMember]
                public string id { get; set; }

                [DataMember]
                public string name { get; set; }
            }

            [DataMember]
            public string equipmentId { get; set; }

            [DataMember]
            public string name { get; set; }

            [DataMember]
            public string dateCreated { get; set; }

            [DataMember]
            public string dateModified { get; set; }

            [DataMember]
            public string modelName { get; set; }

            [DataMember]
            public string serialNo { get; set; }

            [DataMember]
            public string modelTypeCode { get; set; }

            [DataMember]
            public string manufactureName { get; set; }

            [DataMember]
            public string manufactureDate { get; set; }

            [DataMember]
            public string refrigerant { get; set; }

            [DataMember]
            public string compressorOutput { get; set; }

            [DataMember]
            public string systemName { get; set; }

            [DataMember]
            public string mnetAddress { get; set; }

            [DataMember]
            public string installationLocation { get; set; }

            [DataMember]
            public string installationDate { get; set; }

            [DataMember]
            public List<Image> images { get; set; }

            [DataMember]
            public string remarks { get; set; }

            [DataMember]
            public int version { get; set; }
        }

        [DataMember]
        public IEnumerable<Equipment> equipments { get; set; }
    }

    /// <summary>
    /// Request body posted to the histories endpoint. It holds the fields that identify the
    /// equipment plus a list of timestamped records, each of which is a list of name/value pairs.
    /// </summary>
    [DataContract]
    public class MaintenanceData
    {
        [DataContract]
        public class Data
        {
            [DataContract]
            public class Item
            {
                [DataMember]
                public string name { get; set; }

                [DataMember]
                public string value { get; set; }
            }

            [DataMember]
            public string datetime { get; set; }

            /// <summary>
            /// Starts as an empty list, so a new record can have items added without first
            /// assigning a list. The setter lets deserialization or callers replace the whole list.
            /// </summary>
            private List<Item> m_items = new List<Item>();
            [DataMember]
            public List<Item> items
            {
                get
                {
                    return m_items;
                }
                set
                {
                    m_items = value;
                }
            }
        }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string propertyId { get; set; }

        [DataMember]
        public string equipmentId { get; set; }

        [DataMember]
        public string systemName { get; set; }

        [DataMember]
        public string mnetAddress { get; set; }

        [DataMember]
        public string modelName { get; set; }

        [DataMember]
        public string serialNo { get; set; }

        [DataMember]
        public string mainSwVersion { get; set; }

        [DataMember]
        public string invSwVersion { get; set; }

        [DataMember]
        public string monitorFrequency { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string dateStart { get; set; }

        /// <summary>
        /// Follows the same pattern as items: it starts empty, so records can be appended right
        /// after construction.
        /// </summary>
        private List<Data> m_data = new List<Data>();

        [DataMember]
        public List<Data> data
        {
            get 
            { 
                return m_data; 
            }
            set
            {
                m_data = value;
            }
        }
    }

    public class ValteFenAPI
    {
        /// <summary>
        /// The parameterless constructor reads these defaults. Because they are mutable statics,
        /// changing them affects only instances created afterwards.
        /// </summary>
        public static string DEFAULT_PROTOCOL = "https";
        public static string DEFAULT_HOST = "valtefen.vm.used.jp";

        /// <summary>
        /// File logger obtained once per instance. Each API method writes one line through
        /// checkLog.
        /// </summary>
        private ILogOutput _log;

        public WebService Service { get; private set; }
        public ValteFenAPI() : this(DEFAULT_PROTOCOL, DEFAULT_HOST)
        {
        }

        public ValteFenAPI(string protocol, string host)
        {
            // Each API instance owns its own WebService, so Token, Timeout, Protocol and Host are
            // not shared with other instances.
            Service = new WebService(protocol, host);
            _log = LogManager.GetLogOutputInstance(LogType.File);
        }

        public ValteFenAPIResponse<LoginRes> Login(LoginReq loginInfo)
        {
            // Login is the only call here that passes false for isAuthorizationRequired, so no
            // Authorization header is sent, since no token exists yet.
            var ret = Service.Post<LoginRes>("api/v1/login", JsonSerializer.Serialize(loginInfo), false);
            checkLog(ret);
            return ret;
        }

        public ValteFenAPIResponse<PropertyInfo> GetPropertyInfo(string userId)
        {
            var ret = Service.Get<PropertyInfo>(String.Format("api/v1/properties?userId={0}", userId));
            checkLog(ret);
            return ret;
        }

        public ValteFenAPIResponse<EquipmentInfo> GetEquipmentInfo(string userId, string propertyId)
        {
            var ret = Service.Get<EquipmentInfo>(String.Format("api/v1/equipments?userId={0}&propertyId={1}", userId, propertyId));
            checkLog(ret);
            return ret;
        }

        public ValteFenAPIResponse<Response> PostMaintenanceData(MaintenanceData maintenanceData)
        {
            // Uses the default isAuthorizationRequired = true, so the token from a prior login is
            // sent.
            var ret = Service.Post<Response>("api/v1/histories", JsonSerializer.Serialize(maintenanceData));
            checkLog(ret);
            return ret;
        }

        /// <summary>
        /// Writes the API path followed by the integer value of the reply's result code.
        /// ResponseData is filled only for HTTP 200, so for any other status the message stays
        /// empty and the line shows just the path. The constraint T : Response is what lets this
        /// method read result from any reply type.
        /// </summary>
        private void checkLog<T>(ValteFenAPIResponse<T> ret) where T : Response, new()
        {
            string message = "";
            if (ret.ResponseData != null)
            {
                message = ((int)ret.ResponseData.result).ToString();
            }

            _log.OutputLog(ret.ApiPath + "の結果:" + message);
        }
    }

    /// <summary>
    /// Typed outcome of one call. Callers must read CommResult, HttpStatus and ResponseData
    /// together, because ResponseData is null for every status other than 200.
    /// </summary>
    public class ValteFenAPIResponse<T> where T : class, new()
    {
        public string ApiPath { get; set; }
        public eCommResult CommResult { get; set; }
        public HttpStatusCode HttpStatus { get; set; }
        public T ResponseData { get; set; }

        public ValteFenAPIResponse(string path, eCommResult commResult, HttpStatusCode httpSts, T resData = null)
        {
            ApiPath = path;
            CommResult = commResult;
            HttpStatus = httpSts;
            ResponseData = resData;
        }

        /// <summary>
        /// Maps the transport status to eCommResult and deserializes the body only when the HTTP
        /// status is 200. For example, a 401 reply gives CommResult OK, HttpStatus Unauthorized and
        /// ResponseData null, and callWithLogin uses that combination to ask for a new login.
        /// </summary>
        public static ValteFenAPIResponse<T> Create(string apiPath, CommResultInfo result)
        {
            var commRes = eCommResult.OK;
            if (result.Status == CommResultInfo.eStatus.CommError)
            {
                commRes = eCommResult.CommError;
            }

            T resData = null;
            if (result.Data.StatusCode == HttpStatusCode.OK)
            {
                resData = JsonSerializer.Deserialize<T>(result.Data.RecvString);
            }

            return new ValteFenAPIResponse<T>(apiPath, commRes, result.Data.StatusCode, resData);
        }
    }

    public class UtcDateTimeParser
    {
        public static string ToString(DateTimeOffset dateTime)
        {
            // Produces the date, a literal T, the time with seven fractional second digits, then
            // the offset as sign, hours, colon, minutes. The offset is written as the value
            // carries it, with no conversion.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz");
        }
    }

    public class WebService
    {
        public string Protocol { get; set; }
        public string Host { get; set; }
        public int Timeout { get; set; }
        public string Token { get; set; }

        public WebService(string protocol, string host)
        {
            Protocol = protocol;
            Host = host;
            // 30000 is only the starting value. Callers can change Timeout, and the new value is
            // copied into HttpClient on each request.
            Timeout = 30000;
        }

        /// <summary>
        /// postData defaults to an empty body. The Authorization header is sent unless the caller
        /// passes false.
        /// </summary>
        public ValteFenAPIResponse<T> Post<T>(string apiPath, string postData = "", bool isAuthorizationRequired = true) where T : class, new()
        {
            var ret = sendMessage(apiPath, HttpClient.WEB_METHOD_POST, postData, isAuthorizationRequired);
            return ValteFenAPIResponse<T>.Create(apiPath, ret);
        }

        public ValteFenAPIResponse<T> Get<T>(string apiPath, bool isAuthorizationRequired = true) where T : class, new()
        {
            var ret = sendMessage(apiPath, HttpClient.WEB_METHOD_GET, "", isAuthorizationRequired);
            return ValteFenAPIResponse<T>.Create(apiPath, ret);
        }

        /// <summary>
        /// Sends one request and returns the CommResultInfo that the completion or error handler
        /// assigned to the captured local ret. Because ret is read right after Send, the method
        /// relies on Send raising one of the two events before it returns.
        /// </summary>
        private CommResultInfo sendMessage(string apiPath, string method, string data, bool isAuthorizationRequired)
        {

            CommResultInfo ret = null;
            HttpClient httpClient = new HttpClient();
            httpClient.RemoteHost = String.Format("{0}://{1}/{2}", Protocol, Host, apiPath);
            httpClient.ContentType = HttpClient.CONTENT_TYPE_JSON;
            httpClient.Timeout = Timeout;
            httpClient.EncodingType = Encoding.UTF8;
            if(isAuthorizationRequired)
            {
                // Token is sent as the entire header value; no scheme prefix is added here.
                httpClient.Headers.Add("Authorization", Token);
            }
            httpClient.OnHttpCommCompleted += (sender, e) =>
            {
                ret = new CommResultInfo() { Status = CommResultInfo.eStatus.OK, Data = e.Data };
            };

            httpClient.OnHttpCommError += (sender, e) =>
            {
                ret = new CommResultInfo() { Status = CommResultInfo.eStatus.CommError, Data = e.Data, InnerException = e.InnerException };
            };
            httpClient.Send(data, method);

            return ret;
        }
    }

    /// <summary>
    /// Outcome of one HTTP exchange. Status separates transport success from failure, Data holds
    /// the HTTP reply with its status code and body text, and InnerException is filled only on the
    /// error path.
    /// </summary>
    public class CommResultInfo
    {
        public HttpData Data { get; set; }

        public enum eStatus
        {
            OK,
            CommError,
        }

        public eStatus Status { get; set; }

        public Exception InnerException { get; set; }
    }
}
