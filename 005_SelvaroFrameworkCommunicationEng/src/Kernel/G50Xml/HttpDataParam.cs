/*
 * Holds the host address, port and SMTP-server flag for the XML-over-HTTP transport as plain
 * read/write properties without validation.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Xml
{
    /// <summary>
    /// XML-HTTP通信プロトコルの
    /// 通信パラメータを保持するクラスです。
    /// </summary>
    public sealed class HttpDataParam : XmlCommTypeParam
    {
        #region メンバー変数
        private string _ipAddress;
        /// <summary>
        /// Defaults to false until set; this class only stores it and attaches no behavior to it.
        /// </summary>
        private bool   _isCreateSMTPServer;
        /// <summary>
        /// Defaults to 0 and accepts any integer; the setter does not limit it to the 1–65535 TCP
        /// port range.
        /// </summary>
        private int    _portNo;
		#endregion
        //----------------------------------------------
        #region プロパティ
        /// <summary>
        ///  IPアドレスのプロパティです。
        /// </summary>
        public string HostIPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        /// <summary>
        ///  ポート番号のプロパティです。
        /// </summary>
        public int PortNo
        {
            get { return _portNo; }
            set { _portNo = value; }
        }
        /// <summary>
        ///  SMTPサーバ起動指定を返すのプロパティです。
        /// </summary>
        public bool IsCreateSMTPServer
        {
            get { return _isCreateSMTPServer; }
            set { _isCreateSMTPServer = value; }
        }
        #endregion
    }
}
