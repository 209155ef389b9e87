/*
 * Carries a communication failure and, when asked, sorts its inner exception into a coarse status
 * plus a numeric detail. Reading EventStatus rethrows InnerException inside a try block and lets
 * the catch clauses pick the category. As a side effect it stores the HTTP status code or socket
 * error code in status_detail, so EventStatusDetail is only filled after EventStatus has been
 * read. XmlRecvCompletedEventArgs.ErrorData reads EventStatus to decide whether a response body
 * counts as error data.
 */
using System;
using System.Runtime.Serialization;
using System.Net.Sockets;
using System.Net;
using System.IO;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// 通信エンジンが発行する
    /// 例外情報を保持するための例外クラスです。
    /// </summary>
    public class G50CommunicationException : System.ApplicationException
    {
        #region メンバ変数
        /// <summary>
        /// 通信での発生例外ステータス各種詳細
        /// </summary>
        private int status_detail;
		#endregion
        //----------------------------------------------
        #region 列挙
        /// <summary>
        /// 通信での発生例外ステータスを列挙します。
        /// </summary>
        public enum G50CommunicationStatus
		{
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_NORMAL = 0,     //異常なし
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_CONNECTERR = 1,  //接続エラー
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_TIMEOUT = 2,      //タイムアウト
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_SOCKERR = 3,      //ソケットエラー
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_PROTOCOL = 4,     //アプリケーションプロトコルエラー
            /// <summary></summary>
            G50COMMUNICATIONSTATUS_APPLICATION = 5   //アプリケーションエラー
		};
        #endregion
        //----------------------------------------------
        #region コンストラクタ
        /// <summary>
        /// 標準のコンストラクタ
        /// </summary>
        public G50CommunicationException() : base() { }
        /// <summary>
        /// エラーメッセージを指定するコンストラクタ
        /// </summary>
        /// <param name="message">エラー メッセージ文字列</param>
        public G50CommunicationException(string message) : base(message) { }
        /// <summary>
        /// シリアライズ情報とストリームコンテキストを指定するコンストラクタ
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">ストリーム コンテキスト</param>
        public G50CommunicationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// エラーメッセージと、この例外の原因となった内部例外を指定するコンストラクタ
        /// </summary>
        /// <param name="message">エラー メッセージ文字列</param>
        /// <param name="innerException">内部例外</param>
        public G50CommunicationException(string message, Exception innerException) : base(message,innerException) { }
		#endregion
        //----------------------------------------------
        #region プロパティ
        /// <summary>
        /// 通信での発生例外ステータス各種詳細
        /// </summary>
        public int EventStatusDetail
        {
            get { return status_detail; }
        }
        /// <summary>
        /// 通信での発生例外ステータス
        /// 例外クラスの近似情報から推測できる例外原因を返します。
        /// </summary>
        public G50CommunicationStatus EventStatus
        {
            get
            {
                G50CommunicationStatus rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_NORMAL;

                try
                {
                    // Rethrowing the stored inner exception makes the catch clauses below act as a
                    // type switch; if InnerException is null, throw null raises
                    // NullReferenceException, which falls to the last clause and yields
                    // CONNECTERR.
                    throw InnerException;
                }
                catch (WebException wx)
                {
                    if (wx.Status == WebExceptionStatus.ProtocolError)
                    {
                        rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_PROTOCOL;

                        // For an HTTP error reply the server's status code becomes the detail, so
                        // for example a 404 reply gives PROTOCOL with detail 404.
                        HttpWebResponse response = (HttpWebResponse)wx.Response;
                        status_detail = (int)response.StatusCode;
                    }
                    else if (wx.Status == WebExceptionStatus.Timeout)
                    {
                        rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_TIMEOUT;
                    }
                    else
                    {
                        // Any other WebException status, such as a failed name lookup or a refused
                        // connection, counts as a connection error.
                        rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_CONNECTERR;
                    }
                }
                catch (IOException ioex)
                {
                    // Socket failures during stream I/O arrive wrapped in an IOException; the
                    // finer SOCKERR category and its ErrorCode are used only when the wrapped
                    // exception is a SocketException.
                    SocketException sokex = ioex.InnerException as SocketException;
                    if (sokex != null)
                    {
                        rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_SOCKERR;
                        status_detail = sokex.ErrorCode;
                    }
                    else
                    {
                        rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_CONNECTERR;
                    }
                }
                catch (ApplicationException)
                {
                    // This clause comes after the WebException and IOException clauses, so it
                    // catches ApplicationException types, including a nested
                    // G50CommunicationException.
                    rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_APPLICATION;
                }
                catch (Exception)
                {
                    // Every remaining exception type, including the null inner exception case
                    // above, is reported as a connection error.
                    rslt = G50CommunicationStatus.G50COMMUNICATIONSTATUS_CONNECTERR;
                }

                return rslt;
            }
        }
        #endregion
    }
}
