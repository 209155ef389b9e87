/*
 * Loads connection settings from StorageServer.ini and exchanges Shift_JIS XML commands with
 * data_logger.cgi over HTTP. ReadInitSetting must succeed first: it fills the static cmn_str*
 * fields, and the request URLs and the command password come from them. Each public request method
 * runs the same chain: a Make* method writes a command document, PostXml sends it and re-posts
 * while the server says it is still processing, and a Response* method validates the reply through
 * CheckResponse and extracts values. The request methods report failure by returning false rather
 * than throwing, often after a warning message box. A separate static helper changes
 * FtpWebRequest's internal method table through reflection.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using StorageServer.My.Resources;

namespace StorageServer
{
    // COMDLL対応
    [System.Runtime.InteropServices.ComVisible(false)]

    public class Common
    {
        // 定義
        public const string SJIS = "Shift_JIS";                                 // 文字コード
        /// <summary>
        /// Starts with a backslash so that appending it to Application.StartupPath in
        /// ReadInitSetting gives a full file path.
        /// </summary>
        public const string INIFILE = @"\StorageServer.ini";                    // INIファイル名
        public const string EXT_MTDX = ".MTDX";                                 // データ形式
        public const string EXT_BAK = ".bak";
        public const string EXT_TXT = ".txt";
        /// <summary>
        /// Both folder constants carry separators on each side, so they can sit between a base path
        /// and a file name without adding any.
        /// </summary>
        public const string FOLDER_DATA = @"\Data\";                            // データフォルダ
        public const string FOLDER_TEMP = @"\csv_tmp\";
        /// <summary>
        /// These prefixes and separators are joined piecewise into URLs; GetDetail, GetMtdxOpt and
        /// StopMonitor join HTTP, the host, COLON, the port, SLASH and CGI_DATA_LOGGER.
        /// </summary>
        public const string HTTP = "http://";                                   // プロトコル
        public const string FTP = "ftp://";
        public const string SLASH = @"/";
        public const string COLON = ":";
        public const string MINUS = "-";
        public const string SPACE = " ";
        public const string STS_ON = "ON";	                                    // ステータス表示ON
        public const string STS_OFF = "OFF";                                    // ステータス表示OFF
        // 固定文字列
        public const string FIXED_BUKKEN = "$'BUKKEN_NAME'$";                   // 物件名
        public const string FIXED_COMMENT = "$'COMMENT'$";                      // コメント
        public const string FIXED_BEGINTIME = "$'BEGIN_TIME'$";                 // 登録日時
        public const string FIXED_FINTIME = "$'END_TIME'$";
        public const string FIXED_MONITORCNT = "$'MONI_CNT'$";                  // 受信回数
        public const string REQUEST = "RequestID";                              // リクエストID
        public const string BUKKEN = "BukkenName";                              // 物件名
        public const string COMMENT = "Comment";                                // コメント
        public const string DATETIME = "DateTime";                              // 日時
        public const string BEGINTIME = "BeginTime";                            // 開始日時
        public const string FINTIME = "FinTime";                                // 終了日時
        /// <summary>
        /// Has the shape of a yyyy/MM/dd HH:mm:ss date-time with every digit replaced by a hyphen;
        /// NO_YEAR and NO_OTHER are its per-field pieces.
        /// </summary>
        public const string NO_DATETIME = "----/--/-- --:--:--";                // 日時無し
        public const string NO_YEAR = "----";                                   // 年無し
        public const string NO_OTHER = "--";                                    // 月・日・時・分・秒
        /// <summary>
        /// PostXml sets these as the request's Method and ContentType; the body is still XML text,
        /// only labelled as a form post.
        /// </summary>
        public const string WEBCLT_POST = "POST";                               // POSTメソッド
        public const string WEBCLT_APPLI = "application/x-www-form-urlencoded"; // アプリケーション

        /// <summary>
        /// The target of every HTTP command in this class; the host and port in front of it come
        /// from cmn_strHttpIpAddr and cmn_strHttpPort.
        /// </summary>
        public const string CGI_DATA_LOGGER = "data_logger.cgi";                // CGI
        // INIファイル(StorageServer.ini)
        public const string INI_INITSETTING = "init_setting";                   // init_setteing
        /// <summary>
        /// ReadInitSetting selects INI elements through literal XPath strings, not through these
        /// constants, so renaming a constant here does not change which elements are read.
        /// </summary>
        public const string INI_IPADDRESS = "IpAddress";                        // サーバーIPアドレス
        public const string INI_HTTPPORT = "HttpPort";                          // HTTPポート
        public const string INI_FTPPORT = "FtpPort";                            // FTPポート
        public const string INI_MULTIRECEIVETIMEOUT = "MultiReceiveTimeout";    // マルチ・リセット受信タイムアウト時間
        public const string INI_FIXEDNUM = "FixedNum";                          // マルチ・リセット受信タイムアウト回数
        public const string INI_TESTCOLLECTTIME = "TestCollectTime";            // テスト回収のタイミング
        /// <summary>
        /// ReadInitSetting copies these three values into cmn_strFtpUser, cmn_strFtpPasswd and
        /// cmn_strXmlPasswd instead of reading them from the INI file; of the three, the command
        /// builders here use only the XML password.
        /// </summary>
        public const string INI_FTP_USER = "ftp";                               // FTPユーザー
        public const string INI_FTP_PASSWD = "ftp";                             // FTPパスワード
        public const string INI_XML_PASSWD = "data-logger";                     // XMLパスワード
        // xmlタグと属性
        // request-response
        public const string XML_REPLY = "reply";                // 応答
        /// <summary>
        /// CheckResponse and CheckProcessing compare the reply attribute of the response root with
        /// this value to spot a rejected request.
        /// </summary>
        public const string XML_FAILURE = "failure";            // リクエスト不正
        /// <summary>
        /// The root name both reply checkers look for; a reply rooted under any other name matches
        /// no node, so CheckResponse accepts it and CheckProcessing returns 0.
        /// </summary>
        public const string XML_RESPONSE = "response";          // レスポンス
        /// <summary>
        /// Every command document written here has a command root whose mode attribute is comp_info
        /// or seq and whose passwd attribute carries cmn_strXmlPasswd.
        /// </summary>
        public const string XML_COMMAND = "command";            // コマンド
        public const string XML_MODE = "mode";                  // 動作指定
        public const string XML_PASSWD = "passwd";              // パスワード
        public const string XML_SEQ = "seq";                    // シーケンス起動
        public const string XML_SEQ_STS = "seq_sts";            // シーケンスステータス
        public const string XML_COMP_INFO = "comp_info";        // 本体構成情報アクセス
        public const string XML_CONFIG = "config";
        public const string XML_GET_CONFIG = "get_config";
        public const string XML_SET_TIME = "set_time";
        public const string XML_VERSION = "version";
        public const string XML_UPLOAD = "upload";
        public const string XML_MNET_CMD = "mnet_cmd";
        public const string XML_MULTI_RECEIVE = "multi_receive"; // マルチ・リセット受信
        public const string XML_MULTI_RECEIVE_TIMEOUT = "multi_receive_timeout";    // マルチ・リセット受信タイムアウト
        public const string XML_PASSWD_LGR = "LGR";                     // LAN-Gateway
        public const string XML_PASSWD_DATA_LOGGER = "data-logger";     // データロガー
        public const string XML_SEQUENCE_CTRL = "sequence_ctrl";        // シーケンスプログラム動作切り換え要求
        public const string XML_SEQUENCE = "sequence";
        public const string XML_NAME = "name";                          // シーケンスプログラムファイル名
        public const string XML_LEVEL = "level";
        public const string XML_STOP = "stop";                          // 停止
        public const string XML_MAIN_SCRIPT = "main_script";            // 標準シーケンスプログラム
        public const string XML_SCHEDULE = "schedule";                  // スケジュールシーケンスプログラム
        public const string XML_INTERVAL = "interval";                  // 参照制御シーケンス
        public const string XML_BREAKMODE = "break_mode";               // モニタ中断
        public const string XML_INFORM_SEQ = "inform_seq";              // シーケンスプログラム関連情報アクセス
        public const string XML_INFORM_CSV = "inform_csv";
        public const string XML_OBJS_CSV = "objs_csv";
        public const string XML_NUM = "num";                            // 対象モニタ数
        public const string XML_CMDTYPE = "cmdtype";                    // コマンド属性
        public const string XML_GET = "get";                            // 取得
        public const string XML_SET = "set";                            // 設定
        public const string XML_DEL_OBJ = "del_obj";
        /// <summary>
        /// Request IDs travel in this attribute: MakeDetail and MakeMtdxOpt send the ID in it, and
        /// ResponseRequestList collects it from each inform_csv in the reply.
        /// </summary>
        public const string XML_CSV_DIR = "csv_dir";                    // csv回収のリクエストディレクトリ
        public const string XML_CSV_NAME = "csv_name";                  // csvファイル名
        public const string XML_ALIAS = "alias";                        // 物件名（エイリアス）
        public const string XML_COMMENT = "comment";                    // コメント
        public const string XML_BEGIN_TIME = "begin_time";              // 登録日時
        public const string XML_FIN_TIME = "fin_time";                  // 終了日時
        public const string XML_SLEEP = "sleep";                        // スリープ処理
        public const string XML_MSEC = "msec";                          // 指定ミリ秒
        public const string XML_AVAILABLE_SIZE = "available_size";      // データロガー動作モードインストールCSV回収対象
        // MTDX規格
        public const string MTDX_HEAD_VERSION = "MTDX_Version=3";               // MTDXヘッダ文言
        public const string MTDX_HEAD_REQUEST = "RequestID=";
        public const string MTDX_MONINFO_HEAD = "[MonInfor]";                   // MTDXファイル内容(モニタ情報)
        // モニタ情報・見出し
        public const string MTDX_MONINFO_TITLE = "<RequestID>\t<G50_ProductNo>\t<G50_Name>\t<G50_LocationID>\t<Finished>\t<DataType>\t<MoniType>\t<DialUpName>\t<G50_IpAddress>\t<G50_MailForm>\t<SMTP_IpAddress>\t<G50_MailTo1>\t<G50_MailTo2>\t<G50_MailTo3>\t<G50_MailTo4>\t<G50_MailTo5>\t<Comment>\t<StartDateTime>\t<SendInterval>\t<CommandInterval>\t<NotifyInterval>\t<PopAccessInterval>\t<EndDateTime>\t<CurTxDateTime>\t<CurMoniRecordNo>\t<Updated>\t<CustomerName>\t<DatabaseName>\t<TableName>";
        public const string MTDX_MONINFO_DATATYPE = "MNET";                     // データ区分
        public const string MTDX_MONINFO_OPESTSMONI = "OperationStatusMonitor"; // 動作状態監視
        public const string MTDX_MONINFO_ENDDATETIME = "1899/12/30 00:00:00";   // 終了日時
        public const string MTDX_MONINFO_TABLENAME = "TxRx_";                   // テーブル名称
        public const string MTDX_TXRXDATA_HEAD = "[MnetTxRxData]";              // MTDXファイル内容(通信記録)
        // 通信記録・見出し
        public const string MTDX_TXRXDATA_TITLE = "$gt$No$lt$\t$gt$MoniRecordNo$lt$\t$gt$TxDateTime$lt$\t$gt$RxDateTime$lt$\t$gt$SelfAdrs$lt$\t$gt$UnitAdrs$lt$\t$gt$HDCMOP$lt$\t$gt$XML$lt$\t$gt$TxOrRx$lt$\t$gt$Updated$lt$\t$gt$Comment$lt$";
        public const string MTDX_KBN_X = "X";                                   // XML
        public const string MTDX_KBN_T = "T";                                   // 他
        public const string MTDX_DATA_BD = "BD";                                // データ
        public const string MTDX_DATA_BE = "BE";
        public const string MTDX_DATA_CA = "CA";
        public const string MTDX_DATA_3F = "3F";
        public const string MTDX_MILISEC = ".000";                              // 小数点第3位(ミリ秒)
        public const string MTDX_TIME = "#Monitor Start";

        // 変数
        public static string cmn_strByteNum = "";                               // バイト文字数
        public static string cmn_strHttpIpAddr = "";                            // HTTPIPアドレス
        public static string cmn_strHttpPort = "";                              // HTTPポート
        public static string cmn_strFtpPort = "";                               // FTPポート
        public static string cmn_strFtpUser = "";                               // FTPユーザー
        public static string cmn_strFtpPasswd = "";                             // FTPパスワード
        public static string cmn_strXmlPasswd = "";                             // xmlパスワード
        public static string cmn_strMultiReceiveTimeout = "";                   // マルチ・リセット受信タイムアウト
        public static string cmn_strFixedNum = "";                              // マルチ・リセットタイムアウトの最大回数
        public static string cmn_strTestCollectTime = "";                       // INIファイルで定義したテスト回収のタイミング(00:05:00)

        // INIファイルの読み込み
        public bool ReadInitSetting()
        {
            // WebClientでStorageServer.ini読み込み
            WebClient webClient = new WebClient();
            string strInitConf = "";
            // WebClient.OpenRead treats this absolute local path as a file URI, so the INI file is
            // read from disk beside the executable.
            string strConf = Application.StartupPath + Common.INIFILE;
            Stream stream = null;
            StreamReader reader = null;
            try
            {
                stream = webClient.OpenRead(strConf);
                // The file is decoded as Shift_JIS, so any non-ASCII text in it must be saved in
                // that encoding to come through intact.
                reader = new StreamReader(stream, System.Text.Encoding.GetEncoding(Common.SJIS));
                strInitConf = reader.ReadToEnd();
                // 空白文字チェック
                if (strInitConf == "")
                {
                    // An empty file is reported and treated as a failed load; the static settings
                    // keep the values they held before the call.
                    System.Windows.Forms.MessageBox.Show(Resources.Common_ReadInitSetting_Err, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    reader.Close();
                    webClient.Dispose();
                    return (false);
                }
                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml throws on malformed content before any field has been assigned, so the
                // catch below returns false with every setting unchanged.
                xmlDoc.LoadXml(strInitConf);
                // Each setting is the InnerText of an element directly under init_setting. If an
                // element repeats, the last one wins; if it is absent, the field keeps its earlier
                // value ("" on the first load), and the method still returns true.
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/IpAddress"))
                {
                    cmn_strHttpIpAddr = node.InnerText;
                }
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/HttpPort"))
                {
                    cmn_strHttpPort = node.InnerText;
                }
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/FtpPort"))
                {
                    cmn_strFtpPort = node.InnerText;
                }
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/MultiReceiveTimeout"))
                {
                    cmn_strMultiReceiveTimeout = node.InnerText;
                }
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/FixedNum"))
                {
                    cmn_strFixedNum = node.InnerText;
                }
                foreach (XmlNode node in xmlDoc.SelectNodes("/init_setting/TestCollectTime"))
                {
                    cmn_strTestCollectTime = node.InnerText;
                }
                // The FTP credentials and command password are assigned only after every INI
                // element has been read, so a failed load leaves them as they were.
                cmn_strFtpUser = Common.INI_FTP_USER;
                cmn_strFtpPasswd = Common.INI_FTP_PASSWD;
                cmn_strXmlPasswd = Common.INI_XML_PASSWD;
                reader.Close();
                webClient.Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions from opening, decoding or parsing are shown after the resource
                // message; the reader is closed only if it exists, because OpenRead may have
                // thrown before it was created.
                System.Windows.Forms.MessageBox.Show(Resources.Common_ReadInitSetting_Err + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (reader != null)
                {
                    reader.Close();
                }
                webClient.Dispose();
                return (false);
            }
            return (true);
        }

        // XMLコマンド送信
        public bool PostXml(string strMsg, string strUrl, string strTxt, ref string strRes)
        {
            // Declared outside the loop so the catch block can close whatever the latest attempt
            // opened.
            System.Net.WebResponse webRes = null;
            Stream resStream = null;
            StreamReader reader = null;
            try
            {
                while (true)
                {
                    // A new request object is built on every pass because an HttpWebRequest can be
                    // sent only once; each retry posts the same body again.
                    System.Net.HttpWebRequest HttpWebReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(strUrl);
                    System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding(SJIS);
                    byte[] bufPost = System.Text.Encoding.UTF8.GetBytes(strTxt);
                    // The text is encoded as UTF-8 and then converted to Shift_JIS, so the bytes
                    // sent are Shift_JIS. For example, "あ" takes 3 UTF-8 bytes and becomes 2, and
                    // characters with no Shift_JIS mapping are replaced.
                    bufPost = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, sjisEnc, bufPost);
                    int iRet = 0;
                    HttpWebReq.Method = WEBCLT_POST;
                    HttpWebReq.ContentType = WEBCLT_APPLI;
                    // A null Proxy sends the request straight to the server, ignoring system proxy
                    // settings; KeepAlive false asks for the connection to close after each
                    // exchange.
                    HttpWebReq.Proxy = null;
                    HttpWebReq.KeepAlive = false;
                    // ContentLength uses the converted byte count, not strTxt.Length, because a
                    // Shift_JIS character takes one or two bytes.
                    HttpWebReq.ContentLength = bufPost.Length;
                    resStream = HttpWebReq.GetRequestStream();
                    resStream.Write(bufPost, 0, bufPost.Length);
                    resStream.Close();
                    // GetResponse throws WebException on connection failures and non-success HTTP
                    // status codes; the catch below reports it with strMsg as the prefix.
                    webRes = HttpWebReq.GetResponse();
                    Stream stream = webRes.GetResponseStream();
                    // The reply is decoded as Shift_JIS to match the request. strRes always holds
                    // the latest reply, so on success the caller receives the reply that ended the
                    // loop.
                    reader = new StreamReader(stream, sjisEnc);
                    strRes = reader.ReadToEnd();
                    // An empty body is not treated as an error: the whole request is sent again
                    // after a 500 ms pause, with no limit on the number of attempts.
                    if (strRes == "")
                    {
                        // 受信なし
                        Thread.Sleep(500);
                        webRes.Close();
                        reader.Close();
                        continue;
                    }
                    // CheckProcessing returns 0 for a finished reply, 1 while the server says it
                    // is still processing, and -1 when the reply cannot be parsed. An ordinary
                    // failure reply also gives 0; the caller's CheckResponse rejects it later.
                    iRet = CheckProcessing(strRes);
                    if (iRet == 0)
                    {
                        // 処理中ではない
                        break;
                    }
                    else if (iRet == -1)
                    {
                        // エラー
                        if (webRes != null)
                        {
                            webRes.Close();
                        }
                        if (resStream != null)
                        {
                            resStream.Close();
                        }
                        if (reader != null)
                        {
                            reader.Close();
                        }
                        // On -1 CheckProcessing has already shown its own message box, so this
                        // path returns false without showing another.
                        return (false);
                    }
                    // 処理中
                    Thread.Sleep(500);
                    // Reaching this point means the reply was a processing notice; the response is
                    // closed before the next pass re-posts the command after 500 ms.
                    webRes.Close();
                    reader.Close();
                }
                // Closed so its connection goes back to the pool (Mono keeps it otherwise, and the
                // third POST then waits forever on the default limit of two connections).
                webRes.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(strMsg + Resources.Common_PostXml_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (webRes != null)
                {
                    webRes.Close();
                }
                if (resStream != null)
                {
                    resStream.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                return (false);
            }
            // Every successful exchange ends with a 100 ms pause, so commands issued back to back
            // through this method are spaced at least that far apart.
            Thread.Sleep(100);
            return (true);
        }

        // xmlコマンド受信確認
        public bool CheckResponse(string strRes, string strMsg, ref XmlDocument xmlDoc)
        {
            try
            {
                // The reply is loaded into the caller's document so the Response* methods can
                // query it after this check without parsing again.
                xmlDoc.LoadXml(strRes);
                // Only a root named response is inspected. If its reply attribute is missing,
                // GetNamedItem returns null and the resulting exception is reported through the
                // catch as a failure.
                foreach (XmlNode node in xmlDoc.SelectNodes("/response"))
                {
                    // 応答の属性を参照
                    if (node.Attributes.GetNamedItem(Common.XML_REPLY).Value == Common.XML_FAILURE)
                    {
                        string strCom = "";
                        // コメントの値を取得
                        foreach (XmlNode nodeCom in xmlDoc.SelectNodes("/response/comment"))
                        {
                            strCom = nodeCom.InnerText;
                        }
                        // A failure reply returns false whatever its comment text is, and without
                        // a message box, so callers must decide whether to report it.
                        return (false);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(strMsg + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // 処理中か確認
        public int CheckProcessing(string strRes)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Parses on its own, independently of CheckResponse; a parse error here makes
                // PostXml give up on the exchange through the -1 result.
                xmlDoc.LoadXml(strRes);
                foreach (XmlNode node in xmlDoc.SelectNodes("/response"))
                {
                    // 応答の属性を参照
                    if (node.Attributes.GetNamedItem(Common.XML_REPLY).Value == Common.XML_FAILURE)
                    {
                        string strCom = "";
                        // コメントの値を取得
                        foreach (XmlNode nodeCom in xmlDoc.SelectNodes("/response/comment"))
                        {
                            // Processing is recognised only when a failure reply's last
                            // response/comment text exactly equals the resource string; any other
                            // failure comment falls through to 0.
                            strCom = nodeCom.InnerText;
                        }
                        // 処理中か確認
                        if (strCom == Resources.Common_CheckProcessing_Processing)
                        {
                            // 処理中
                            return (1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // -1 covers malformed XML and a missing reply attribute alike.
                System.Windows.Forms.MessageBox.Show(Resources.Common_CheckProcessing_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (-1);
            }
            // 0 also results when the root is not named response.
            return (0);
        }

        // 詳細取得・引数
        // 引数１：リクエストＩＤ
        // 引数２：物件名
        // 引数３：コメント
        // 戻り値：正常→True；異常→False
        public bool GetDetail(string strRequestId, ref string strBukkenName, ref string strComment)
        {
            try
            {
                string strTxt = "";
                string strRes = "";
                string strUrl = Common.HTTP + cmn_strHttpIpAddr + Common.COLON + cmn_strHttpPort + Common.SLASH + Common.CGI_DATA_LOGGER;
                string strMsg = Resources.Common_GetDetail_Msg;
                // The three steps run in order and stop at the first false; no message is added
                // here for those returns, because a step that shows a message has already shown
                // it.
                if (!MakeDetail(strRequestId, ref strTxt))
                {
                    return (false);
                }
                if (!PostXml(strMsg, strUrl, strTxt, ref strRes))
                {
                    return (false);
                }
                // strBukkenName and strComment are overwritten only once the reply has passed
                // CheckResponse.
                if (!ResponseDetail(strRes, ref strBukkenName, ref strComment))
                {
                    return (false);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_GetDetail_Err + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // 詳細情報一式取得
        public bool GetMtdxOpt(string strRequestID, ref string strMtdxOpt)
        {
            try
            {
                string strTxt = "";
                string strRes = "";
                string strUrl = Common.HTTP + cmn_strHttpIpAddr + Common.COLON + cmn_strHttpPort + Common.SLASH + Common.CGI_DATA_LOGGER;
                string strMsg = Resources.Common_GetMtdxOpt_Msg;  // 「MTDXファイル出力」
                // Same build, post and parse chain as GetDetail, but the reply's inform_csv text
                // is returned whole in strMtdxOpt.
                if (!MakeMtdxOpt(strRequestID, ref strTxt))
                {
                    return (false);
                }
                if (!PostXml(strMsg, strUrl, strTxt, ref strRes))
                {
                    return (false);
                }
                if (!ResponseMtdxOpt(strRes, ref strMtdxOpt))
                {
                    return (false);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_GetMtdxOpt_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // モニタ停止
        public bool StopMonitor()
        {
            try
            {
                string strTxt = "";
                string strRes = "";
                string strUrl = Common.HTTP + cmn_strHttpIpAddr + Common.COLON + cmn_strHttpPort + Common.SLASH + Common.CGI_DATA_LOGGER;
                string strMsg = Resources.Common_StopMonitor_Msg; // 「モニタ停止」
                // No request ID is involved; the command from MakeStopMonitor carries only the
                // stop mode and a num of 1.
                if (!MakeStopMonitor(ref strTxt))
                {
                    return (false);
                }
                if (!PostXml(strMsg, strUrl, strTxt, ref strRes))
                {
                    return (false);
                }
                if (!ResponseStopMonitor(ref strRes))
                {
                    return (false);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_StopMonitor_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // リクエストIDリスト作成
        public bool MakeRequestIdList(ref string strTxt)
        {
            StringWriter sw = new SJISStringWriter();
            // The writer wraps sw, so closing it flushes the XML into sw before sw.ToString() is
            // read; the XML declaration takes its encoding name from sw's Encoding.
            XmlTextWriter writer = new XmlTextWriter(sw);
            try
            {
                // xml
                writer.WriteStartDocument();
                // command要素の開始タグ
                writer.WriteStartElement(Common.XML_COMMAND);
                // The finished document is command (mode comp_info, passwd), containing comp_info,
                // containing objs_csv with cmdtype get and the wildcard *.* for both csv_dir and
                // csv_name.
                writer.WriteAttributeString(Common.XML_MODE, Common.XML_COMP_INFO);
                writer.WriteAttributeString(Common.XML_PASSWD, cmn_strXmlPasswd);
                // comp_info要素の開始タグ
                writer.WriteStartElement(Common.XML_COMP_INFO);
                // objs_csv要素の開始タグ
                writer.WriteStartElement(Common.XML_OBJS_CSV);
                writer.WriteAttributeString(Common.XML_CMDTYPE, Common.XML_GET);
                writer.WriteAttributeString(Common.XML_CSV_DIR, "*.*");
                writer.WriteAttributeString(Common.XML_CSV_NAME, "*.*");
                // objs_csv要素の終了タグ
                writer.WriteEndElement();
                // Only objs_csv is closed explicitly; WriteEndDocument closes the still-open
                // comp_info and command elements.
                writer.WriteEndDocument();
                writer.Close();
                strTxt = sw.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_MakeRequestIdList_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Closing the writer on error also closes sw; strTxt is left as the caller passed
                // it.
                writer.Close();
                return (false);
            }
            return (true);
        }

        // リクエストIDリスト応答
        public bool ResponseRequestList(string strRes, ref ArrayList arrReqList)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!CheckResponse(strRes, Resources.Common_ResponseRequestList_Err, ref xmlDoc))
                {
                    return (false);
                }
                // Each inform_csv under objs_csv contributes its csv_dir value, the same attribute
                // MakeDetail and MakeMtdxOpt use to send a request ID.
                foreach (XmlNode node in xmlDoc.SelectNodes("/response/comment/objs_csv/inform_csv"))
                {
                    // Entries are appended without clearing arrReqList, so repeated calls
                    // accumulate. An inform_csv with no csv_dir throws, returning false and
                    // leaving the entries added so far in the list.
                    arrReqList.Add(node.Attributes.GetNamedItem(Common.XML_CSV_DIR).Value);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_ResponseRequestList_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // モニタ停止・送信コマンド作成
        private bool MakeStopMonitor(ref string strTxt)
        {
            StringWriter sw = new SJISStringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            try
            {
                // xml
                writer.WriteStartDocument();
                // command要素の開始タグ
                writer.WriteStartElement(Common.XML_COMMAND);
                // The finished document is command (mode seq, passwd) containing sequence_ctrl
                // with mode stop and num 1; the mode attribute name is used at both levels.
                writer.WriteAttributeString(Common.XML_MODE, Common.XML_SEQ);
                writer.WriteAttributeString(Common.XML_PASSWD, cmn_strXmlPasswd);
                // sequence_ctrl要素の開始タグ
                writer.WriteStartElement(Common.XML_SEQUENCE_CTRL);
                writer.WriteAttributeString(Common.XML_MODE, Common.XML_STOP);
                writer.WriteAttributeString(Common.XML_NUM, "1");
                // sequence_ctrl要素の終了タグ
                writer.WriteEndElement();
                // WriteEndElement above closed sequence_ctrl; this call closes the command root.
                writer.WriteEndDocument();
                writer.Close();
                strTxt = sw.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_MakeStopMonitor_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                writer.Close();
                return (false);
            }
            return (true);
        }

        // モニタ停止・受信応答
        private bool ResponseStopMonitor(ref string strRes)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Nothing is extracted from the reply; acceptance by CheckResponse is the whole
                // result.
                if (!CheckResponse(strRes, Resources.Common_ResponseStopMonitor_Err, ref xmlDoc))
                {
                    return (false);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_ResponseStopMonitor_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // 詳細取得・送信コマンド作成
        private bool MakeDetail(string strRequestID, ref string strTxt)
        {
            StringWriter sw = new SJISStringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            try
            {
                // xml
                writer.WriteStartDocument();
                // command要素の開始タグ
                writer.WriteStartElement(Common.XML_COMMAND);
                writer.WriteAttributeString(Common.XML_MODE, Common.XML_COMP_INFO);
                writer.WriteAttributeString(Common.XML_PASSWD, cmn_strXmlPasswd);
                // comp_info要素の開始タグ
                writer.WriteStartElement(Common.XML_COMP_INFO);
                // inform_csv要素の開始タグ
                writer.WriteStartElement(Common.XML_INFORM_CSV);
                writer.WriteAttributeString(Common.XML_CMDTYPE, Common.XML_GET);
                // XmlTextWriter escapes markup characters in attribute values, so any request ID
                // string can be placed here as it is.
                writer.WriteAttributeString(Common.XML_CSV_DIR, strRequestID);
                // alias and comment are sent with the literal value ?; ResponseDetail reads
                // attributes of the same names from the reply's inform_csv.
                writer.WriteAttributeString(Common.XML_ALIAS, "?");
                writer.WriteAttributeString(Common.XML_COMMENT, "?");
                // inform_csv要素の終了タグ
                writer.WriteEndElement();
                // Closes the still-open comp_info and command elements after inform_csv.
                writer.WriteEndDocument();
                writer.Close();
                strTxt = sw.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_MakeDetail_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                writer.Close();
                return (false);
            }
            return (true);
        }

        // 詳細取得・受信応答
        private bool ResponseDetail(string strRes, ref string strBukkenName, ref string strComment)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!CheckResponse(strRes, Resources.Common_ResponseDetail_Err, ref xmlDoc))
                {
                    return (false);
                }
                // The outputs are cleared only after the reply is accepted. With no inform_csv in
                // the reply they stay empty; with several, the last one's values win.
                strBukkenName = "";
                strComment = "";
                foreach (XmlNode node in xmlDoc.SelectNodes("/response/comment/inform_csv"))
                {
                    // An inform_csv with no alias or comment throws here and returns false,
                    // possibly after strBukkenName has already been overwritten.
                    strBukkenName = node.Attributes.GetNamedItem(Common.XML_ALIAS).Value;
                    strComment = node.Attributes.GetNamedItem(Common.XML_COMMENT).Value;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_ResponseDetail_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // 詳細情報一式取得・送信コマンド作成
        private bool MakeMtdxOpt(string strRequestID, ref string strTxt)
        {
            StringWriter sw = new SJISStringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            try
            {
                // xml
                writer.WriteStartDocument();
                // command要素の開始タグ
                writer.WriteStartElement(Common.XML_COMMAND);
                writer.WriteAttributeString(Common.XML_MODE, Common.XML_COMP_INFO);
                writer.WriteAttributeString(Common.XML_PASSWD, cmn_strXmlPasswd);
                // comp_info要素の開始タグ
                writer.WriteStartElement(Common.XML_COMP_INFO);
                // inform_csv要素の開始タグ
                writer.WriteStartElement(Common.XML_INFORM_CSV);
                writer.WriteAttributeString(Common.XML_CMDTYPE, Common.XML_GET);
                // Unlike MakeDetail, no alias or comment attributes are sent, so the reply is read
                // for its inner text instead.
                writer.WriteAttributeString(Common.XML_CSV_DIR, strRequestID);
                // inform_csv要素の終了タグ
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
                strTxt = sw.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_MakeMtdxOpt_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                writer.Close();
                return (false);
            }
            return (true);
        }

        // 詳細情報一式取得・受信応答
        private bool ResponseMtdxOpt(string strRes, ref string strMtdxOpt)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!CheckResponse(strRes, Resources.Common_ResponseMtdxOpt_Err, ref xmlDoc))
                {
                    return (false);
                }
                xmlDoc.LoadXml(strRes);
                foreach (XmlNode node in xmlDoc.SelectNodes("/response/comment/inform_csv"))
                {
                    // InnerText joins all text beneath inform_csv. With several matches the last
                    // one wins; with none, strMtdxOpt keeps the caller's value.
                    strMtdxOpt = node.InnerText;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Resources.Common_ResponseMtdxOpt_Err + "\r\n" + ex.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            return (true);
        }

        // PASV送信時にCWDが必要にするおまじない処理
        public static void SetMethodRequiresCWD()
        {
            // Looks up FtpWebRequest's private m_MethodInfo field by reflection; the
            // null-conditional operator gives a null type when the field does not exist.
            Type t = typeof(FtpWebRequest).GetField("m_MethodInfo",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldType;
            // Mono's FtpWebRequest has no such method table to patch.
            if (t == null) return;
            // KnownMethodInfo is a static field, so the table is shared across the process, and
            // changing it affects every FtpWebRequest that consults it afterwards, not just one
            // request.
            Array arr = (Array)t.GetField("KnownMethodInfo",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
            // These lookups are not null-checked; if KnownMethodInfo or Flags is absent, the code
            // throws and the exception propagates to the caller.
            System.Reflection.FieldInfo fi = t.GetField("Flags",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            int MustChangeWorkingDirectoryToPath = 0x100;
            foreach (var o in arr)
            {
                // Each entry's flags are read, the MustChangeWorkingDirectoryToPath bit is ORed in
                // and written back; for example, 0x3 becomes 0x103. ORing is idempotent, so
                // calling this more than once gives the same table as calling it once.
                int flags = Convert.ToInt32(fi.GetValue(o));
                flags |= MustChangeWorkingDirectoryToPath;
                fi.SetValue(o, flags);
            }
        }
    }
}
