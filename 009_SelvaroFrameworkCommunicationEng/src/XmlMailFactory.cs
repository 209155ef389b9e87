/*
 * Builds one SMTP sender and one POP receiver from a MailDataParam and hands them out through the
 * IXmlCommFactory methods. The constructor creates both through their non-public constructors by
 * reflection, copies the mail settings into them and starts the receiver. CreateXmlSend and
 * CreateXmlRecv then return those same instances on every call.
 */
namespace Selvaro.Framework.CommunicationEngine.Kernel.G50Mail
{
    using System;

    internal sealed class XmlMailFactory : IXmlCommFactory
    {
        private MailDataParam mailDataParam;
        private IXmlSend xmlSend = null;
        private IXmlRecv xmlRecv = null;
        #region ユーザー定義コンストラクター

        internal XmlMailFactory(XmlCommTypeParam commTypeParam)
        {
            Type type;
            Type[] parameterTypes = null;

            // Exact type test, so a subclass of MailDataParam is rejected as well.
            if (ReferenceEquals(commTypeParam.GetType(), typeof(MailDataParam)) == false)
            {
                throw new ApplicationException();
            }
            this.mailDataParam = (MailDataParam)commTypeParam;

            const System.Reflection.BindingFlags bindingFlags =
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

            XmlSmtp smtp;
            try
            {
                type = typeof(XmlSmtp);
                parameterTypes = new Type[0];
                // If no matching constructor exists, GetConstructor returns null and Invoke
                // throws; that and any setter failure become the ApplicationException below, with
                // the original exception dropped.
                smtp = (XmlSmtp)type.GetConstructor(bindingFlags, null, parameterTypes, null).Invoke(new object[0]);
                smtp.Server = this.mailDataParam.SmtpServer;	// SMTPサーバ
                smtp.FromName = this.mailDataParam.FromName;	// 送主名
                smtp.FromAddress = this.mailDataParam.FromAddress;	// 送主アドレス
                smtp.ToAddress = this.mailDataParam.ToAddress;	// 宛先アドレス
                smtp.Subject = this.mailDataParam.Subject;

                this.xmlSend = smtp;
            }
            catch (Exception)
            {
                throw new ApplicationException((string)StringDecryptor.GetSecondString());
            }
            Pop pop;
            try
            {
                type = typeof(Pop);
                // Order and types must match Pop's non-public constructor exactly, or no
                // constructor is found and construction fails.
                parameterTypes = new Type[4]
                {
                    typeof(System.String), typeof(System.String),    // Server,User
                    typeof(System.String), typeof(System.Int32)   // Password,IntervalSec
                };
                pop = (Pop)type.GetConstructor(bindingFlags, null, parameterTypes, null).Invoke(
                    new object[4] { this.mailDataParam.PopServer, this.mailDataParam.User, this.mailDataParam.Password, this.mailDataParam.IntervalSec });

                /// 受信用スレッドの作成と開始
                pop.Start();
                this.xmlRecv = pop;
            }
            catch (Exception)
            {
                throw new ApplicationException((string)StringDecryptor.GetSecondString());
            }
        }

        #endregion
        #region // IXMLCommFactory メンバ

        /// 情報通信エンジンの受信用オブジェクトを作成する
        public IXmlRecv CreateXmlRecv()
        {
            // Returns the Pop started in the constructor, the same object each call.
            if (this.xmlRecv == null)
            {
                throw new InvalidOperationException((string)StringDecryptor.GetFirstString());
            }
            return this.xmlRecv;
        }

        /// 情報通信エンジンの送信用オブジェクトを作成する。
        public IXmlSend CreateXmlSend()
        {
            // Returns the XmlSmtp configured in the constructor, the same object each call.
            if (this.xmlSend == null)
            {
                throw new InvalidOperationException((string)StringDecryptor.GetFirstString());
            }
            return this.xmlSend;
        }

        #endregion
    }
}
