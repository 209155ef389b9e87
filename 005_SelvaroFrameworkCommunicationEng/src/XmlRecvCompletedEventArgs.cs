/*
 * Event data for a finished receive, carrying the response text, an optional failure and either an
 * identifier or a caller state object. Data rethrows a stored failure instead of returning text,
 * so handlers check IsError first and then read either Data or ErrorData. ErrorData asks the
 * G50CommunicationException for its EventStatus and returns the response text only for a
 * protocol-level error.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// XmlRecvイベントクラス
    /// </summary>
    public sealed class XmlRecvCompletedEventArgs : EventArgs
	{
        #region メンバ変数
        /// <summary>受信イベント生存期間中の例外キャッシュ</summary>
        private Exception _exception;
        /// <summary>キャンセルされたことを通知するか、イベントに関する情報（使用するユーザ他）</summary>
        private object _userState;
        /// <summary>受信イベント生存期間中にやり取りする文字列データ</summary>
        private string _concreteResponse = string.Empty;
        /// <summary>コマンドセットの種類名</summary>
        private string _identifier;
		#endregion
        //----------------------------------------------
        #region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>        
		public XmlRecvCompletedEventArgs(string identifier)
		{
            _exception  = null;
            _identifier = identifier;
		}

        /// <summary>
		/// コンストラクタ
		/// </summary>        
		public XmlRecvCompletedEventArgs(string identifier, G50CommunicationException exception)
		{
            _exception  = exception;
            _identifier = identifier;
        }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public XmlRecvCompletedEventArgs(object param, G50CommunicationException exception)
		{
            _exception  = exception;
            // This form sets the state object but leaves Identifier null.
            _userState  = param;
        }

        #endregion
        //----------------------------------------------
        #region プロパティ
        /// <summary>
        /// 受信データを返します。
        /// </summary>
        public string Data
        {
            get
            {
                if (_exception != null)
                {
                    // A failed receive throws its stored exception from here, so reading Data
                    // after an error never returns text.
                    throw _exception;
                }
                return _concreteResponse;
            }
            set
            {
                // Assigning null here makes DataReceive throw when it reads Length, so an empty
                // string is the value to use for no data.
                _concreteResponse = value;
            }
        }
        /// <summary>
        /// 通信エラー発生時のエラーデータを返します。
        /// </summary>
        public string ErrorData
        {
            get
            {
                string rslt = string.Empty;
                if (_exception != null)
                {
                    G50CommunicationException ce = _exception as G50CommunicationException;
                    // Reading EventStatus classifies the exception's inner exception: for example,
                    // an HTTP error reply gives PROTOCOL and the stored body is returned, while a
                    // timeout gives an empty string.
                    if ((ce != null) &&
                        (ce.EventStatus == G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_PROTOCOL))
                    {
                        rslt = _concreteResponse;
                    }
                }
                return rslt;
            }
        }
        /// <summary>
        /// データを受信したかを判定するフラグを返します。
        /// </summary>
        public bool DataReceive
        {
            get
            {
                // Returns true as soon as any text, even a single character, has been stored; the
                // initial empty string reports false.
                return (_concreteResponse.Length > 0 ? true : false);
            }
        }
        /// <summary>
        /// エラー判定フラグを返します。
        /// </summary>
        public bool IsError
        {
            get
            {
                return (_exception != null);
            }
        }
        /// <summary>
        /// コマンドセットの種類名を返します。
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
        }
        /// <summary>
        /// キャンセルされたことを通知するか、イベントに関する情報を設定または返します。
        /// </summary>
        public object State
        {
            get { return _userState; }
            set { _userState = value; }
        }
        #endregion
    }
}
