using System;

namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// XmlSend通知クラスです。
    /// 通信エージェントからのイベントを受け取るインターフェースを宣言します。
    /// </summary>
    public interface IXmlSend
	{
        /// <summary>
        /// 非同期による送信を行うメソッド
        /// </summary>
        /// <param name="sendDoc">送信する文字列</param>
        /// <param name="identifier">XML文字列のマッチングを行うための識別子</param>
        /// <param name="param">送受信毎にやり取りする情報を含んだオブジェクト</param>
        /// <param name="isAuthSend">認証用送信の場合はtrue、通常の場合はfalseを指定</param>
        /// <param name="sendToken">認証用アクセストークン(ワンタイムトークン)</param>
        /// <remarks>送信命令を受け取り、新しいスレッドを生成し受信までの処理を行います。</remarks>
        /// <returns>送信が成功した場合はtrue、失敗した場合はfalseを返します。</returns>
        bool SendXmlString(string sendDoc, string identifier, object param, bool isAuthSend, string sendToken);

        /// <summary>送信が終了した直後に発生します。</summary>
        event EventHandler<XmlSendCompletedEventArgs> SendCompleted;
    }

    /// <summary>
    /// XmlRecv通知クラスです。
    /// 通信エージェントからのイベントを受け取るインターフェースを宣言します。
    /// </summary>
    public interface IXmlRecv : IDisposable
    {
        /// <summary>メール、XML(HTTPプロトコル)通信の受信を開始するメソッド</summary>
        void Start();

        /// <summary>メール、XML(HTTPプロトコル)通信の受信を開始するメソッド</summary>
        void Start(object param);

        /// <summary>通信の受信を終了させるメソッド</summary>
        void Stop();

        /// <summary>受信終了後に発生するイベント</summary>
        event EventHandler<XmlRecvCompletedEventArgs> RecvCompleted;
    }
}
