/*
 * Event data that pairs a communication status with the command set it concerns. The status is
 * fixed at construction and exposed read-only, while the command set is assigned afterwards
 * through CommandSet. Count forwards to that command set's XmlCommandCount.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// XmlCommManager送信開始イベントで使用するイベント引数クラス
    /// </summary>
    public sealed class XmlCommManagerEventArgs : EventArgs
    {
        #region メンバ変数
        /// <summary>通信時発生例外</summary>
        private Exception _exception;
        /// <summary>送信するXMLのコマンドセットクラス</summary>
        private ICommandSet _commandSet;
        /// <summary>通信イベント発生時の結果</summary>
        private G50CommunicationException.G50CommunicationStatus _eventStatus;
        #endregion
        //----------------------------------------------
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlCommManagerEventArgs()
        {
            // The parameterless form reports NORMAL, which means no error occurred.
            _eventStatus = G50CommunicationException.G50CommunicationStatus.G50COMMUNICATIONSTATUS_NORMAL;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus status)
        {
            _eventStatus = status;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="status">通信状態</param>
        /// <param name="exception">例外クラス</param>
        public XmlCommManagerEventArgs(G50CommunicationException.G50CommunicationStatus status, Exception exception)
            : this(status)
        {
            _exception = exception;
        }
        #endregion
        //----------------------------------------------
        #region プロパティ
        /// <summary>
        /// コマンドセット数を返します。
        /// </summary>
        internal int Count
        {
            // CommandSet must be assigned before Count is read; if it is still null, reading Count
            // throws NullReferenceException.
            get { return _commandSet.XmlCommandCount; }
        }

        /// <summary>
        /// ICommandSetインスタンスを設定または返します。
        /// </summary>
        public ICommandSet CommandSet
        {
            get { return _commandSet; }
            // Can be replaced at any time, so Count always reflects the command set assigned most
            // recently.
            set { _commandSet = value; }
        }

        /// <summary>
        /// Commイベント発生時の結果を示す列挙型を返します。
        /// </summary>
        public G50CommunicationException.G50CommunicationStatus EventStatus
        {
            // There is no setter, so the value chosen by the constructor stays for the lifetime of
            // the instance.
            get { return _eventStatus; }
        }
		#endregion
    }
}
