namespace Selvaro.Framework.CommunicationEngine
{
    /// <summary>
    /// XmlSendおよびXmlRecvを生成するファクトリインターフェースです。
    /// </summary>
    public interface IXmlCommFactory
	{
        /// <summary>XmlSend生成メソッド</summary>
		IXmlSend CreateXmlSend();

        /// <summary>XmlRecv生成メソッド</summary>
		IXmlRecv CreateXmlRecv();
	}
}
