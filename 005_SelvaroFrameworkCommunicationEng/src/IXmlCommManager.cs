namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// CommAgentを管理するクラスに
    /// 実装してほしいインターフェースを宣言します。
    /// </summary>
    public interface IXmlCommManager
    {
        /// <summary>XML送信命令メソッドを定義します。</summary>
        void AsyncSendXmlString(ICommandSet xmlCommandSet);

        /// <summary>
        /// 認証用送信セッション Token を設定するプロパティです。
        /// </summary>
        string SendToken { set; }
    }
}
