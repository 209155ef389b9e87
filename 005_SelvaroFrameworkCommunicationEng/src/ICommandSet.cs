namespace Selvaro.Framework.CommunicationEngine
{
	/// <summary>
	/// 送信する命令のコマンドセットクラスに、
	/// 実装してほしいインターフェースを宣言します。
	/// </summary>
	public interface ICommandSet
	{
        /// <summary>通信で送信するXMLを組み立てるプロパティ</summary>
        string SendXmlCommand{ get; }
        /// <summary>送信したコマンドの数を返すプロパティ</summary>
        int XmlCommandCount{ get; }
        /// <summary>送信データ有無を判定するプロパティ</summary>
        bool ExistSendCommand{ get; }
        /// <summary>受信タイムアウトを設定または返すプロパティ</summary>
        int RecvTimeout{ get; set; }
        /// <summary>コマンドセットが認証用か判定するプロパティ</summary>
        bool IsAuthCommand{ get; }

        /// <summary>各メソッドからのコールバック用受け口</summary>
		void OnReceiveCompleted(XmlCommManagerEventArgs eventArgs);

        /// <summary>XMLの文字列によるValueObjectを作成するメソッド</summary>
        void AppendXmlResponse(string recvString);
	}
}
