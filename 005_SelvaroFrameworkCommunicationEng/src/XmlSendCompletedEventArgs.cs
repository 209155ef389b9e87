/*
 * Event data for a finished send, holding the text that was sent, any exception raised while
 * sending and the caller's state object. All three come from the constructor and can be replaced
 * afterwards through their setters.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// XmlSendイベントクラス
    /// </summary>
    public sealed class XmlSendCompletedEventArgs : EventArgs
    {
        #region メンバ変数
        /// <summary>送信イベント生存期間中の送信データ</summary>
        private string _sendData = string.Empty;
        /// <summary>送信イベント生存期間中の例外キャッシュ</summary>
        private Exception _sendException;
        /// <summary>キャンセルされたことを通知するか、イベントに関する情報（使用するユーザ他）</summary>
        private object _userState;
        #endregion
        //----------------------------------------------
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sendData">送信データ</param>
        /// <param name="sendException">発生した例外</param>
        /// <param name="state">キャンセルされたことを通知するか、イベントに関する情報</param>
        public XmlSendCompletedEventArgs(string sendData, Exception sendException, object state)
        {
            // The constructor argument overrides the empty-string initializer, so SendData is null
            // when null is passed.
            _sendData = sendData;
            // Stored as given; SendException returns this same object, and no member here inspects
            // or rethrows it.
            _sendException = sendException;
            // The state object is kept by reference and returned unchanged through State.
            _userState = state;
        }
        #endregion
        //----------------------------------------------
        #region プロパティ
        /// <summary>
        /// 送信データ
        /// </summary>
        public string SendData
        {
            get { return _sendData; }
            set { _sendData = value; }
        }
        /// <summary>
        /// 通信発生例外
        /// </summary>
        public Exception SendException
        {
            get { return _sendException; }
            set { _sendException = value; }
        }
        /// <summary>
        /// キャンセルされたことを通知するか、または、イベントに関する情報
        /// </summary>
        public object State
        {
            get { return _userState; }
            set { _userState = value; }
        }
        #endregion
        //----------------------------------------------
    }
}
