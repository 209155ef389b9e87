/*
 * Builds the communication driver for one G50 connection. CreateMnet checks the key string and the
 * exact parameter type, picks mail or HTTP transport from the connect mode, and fills a matching
 * transport parameter. CreateCommunicationManager then loads the factory, sender, receiver and
 * manager types by name through reflection, using only non-public constructors, and decides where
 * the mail object comes from. The manager and mail object are stored back into the G50FamilyParam
 * before the driver is built from it. Reflection and load failures are rethrown as
 * ApplicationException with the original exception as inner exception.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Xml;
using Selvaro.Framework.CommunicationEngine.Kernel.G50Mail;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using System.Reflection;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
    // The table of this assembly part, not Selvaro.Framework.StringTable of the parent namespace.
    using StringTable = Selvaro.Framework.MaintenanceTool.MtNetLibrary.StringTable;

    /// <summary>
    /// G50Factory クラスです。
    /// </summary>
    public class G50Factory : IMnetFactory
    {
        /// <summary>
        /// Holds the parameter of the latest CreateMnet call. The same object is passed by ref to
        /// the driver after its manager and mail fields are filled.
        /// </summary>
        private G50FamilyParam _param;

        //////////////////////////////////////////////////
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private G50Factory(){}

        //////////////////////////////////////////////////
        /// <summary>
        /// Mnetオブジェクトを生成して返します。
        /// </summary>
        //////////////////////////////////////////////////
        public IMnet CreateMnet(ref MnetTypeParam mnetParam, string secretKey)
        {
            // The key is checked first, so a wrong key throws before the parameter is looked at.
            SKManager skManager = new SKManager();
            if (!skManager.Validate(SKType.G50Connect, secretKey))
            {
                throw new ApplicationException(CreateResourceManager.Sentence001);
            }
            // This is an exact type comparison, so a class derived from G50FamilyParam is rejected
            // too. A null mnetParam throws NullReferenceException here, not ApplicationException.
            if (mnetParam.GetType() != typeof(G50FamilyParam))
            {
                throw new ApplicationException(CreateResourceManager.Sentence002);
            }

            //////////////////////////////////////////////////
            /// <summary>
            /// Xml送受信クラス生成
            /// </summary>
            //////////////////////////////////////////////////
            this._param = (G50FamilyParam)mnetParam;

            //接続先の変更を受けてXml送受信クラスで使用するパラメータを変更
            XmlCommType xmlType;
            XmlCommTypeParam commParam;
            // XmlByMail sends XML over SMTP and reads replies over POP, so both server sets and
            // the polling interval go into the mail parameter.
            if(_param.G50Connect == G50ConnectMode.XmlByMail)
            {
                xmlType = CommunicationEngine.Kernel.Mnet.XmlCommType.XmlMailFactory;
                commParam = new CommunicationEngine.Kernel.G50Mail.MailDataParam()
                {
                    SmtpServer = this._param.SmtpServer
                    , Subject = this._param.SmtpSubject
                    , FromName = this._param.SmtpFromName
                    , FromAddress = this._param.SmtpFromAddress
                    , ToAddress = this._param.SmtpToAddress
                    , PopServer = this._param.PopServer
                    , User = this._param.PopUser
                    , Password = this._param.PopPassword
                    , IntervalSec = this._param.IntervalSec
                };
            }
            else if(_param.G50Connect == G50ConnectMode.LAN)
            {
                xmlType = CommunicationEngine.Kernel.Mnet.XmlCommType.XmlHttpFactory;
                commParam = new CommunicationEngine.Kernel.G50Xml.HttpDataParam()
                {
                    HostIPAddress = _param.G50IPAddress
                    , PortNo = _param.PortNo
                    , IsCreateSMTPServer = _param.IsCreateSMTPServer
                };
            }
            else
            {
                // Any mode other than XmlByMail and LAN uses HTTP with the same settings as LAN.
                xmlType = CommunicationEngine.Kernel.Mnet.XmlCommType.XmlHttpFactory;
                commParam = new CommunicationEngine.Kernel.G50Xml.HttpDataParam()
                {
                    HostIPAddress = _param.G50IPAddress
                    , PortNo = _param.PortNo
                    , IsCreateSMTPServer = _param.IsCreateSMTPServer
                };
            }

            IXmlCommManager xmlCommManager;
            IMnetMail mnetMail;
            // The XmlCommType chosen above must match the parameter class, HTTP with HttpDataParam
            // and mail with MailDataParam, because CreateCommunicationManager casts the parameter
            // by type.
            CreateCommunicationManager(xmlType, commParam, out xmlCommManager, out mnetMail );

            // Both are written before the driver is constructed, so the driver receives a fully
            // filled parameter.
            _param.XmlCommManager = xmlCommManager;
            _param.MnetMail = mnetMail;

            return new G50FamilyDriver(_param.G50Connect, ref _param);
        }

        //////////////////////////////////////////////////
        /// <summary>
        /// Driverの生成に必要なクラスの生成
        /// </summary>
        public static bool CreateCommunicationManager(XmlCommType type, XmlCommTypeParam param, out IXmlCommManager xmlCommManager, out IMnetMail mnetMail)
        {
            Type t;
            Type[] paramTypes = null;
            BindingFlags flags;

            IXmlCommManager commMgr;
            IXmlSend send;
            IXmlRecv recv;
            IMnetMail mail;

            // Looking up the factory and creating the sender and receiver share one catch. A null
            // factory from GetXmlCommFactory's default case therefore surfaces here as a
            // NullReferenceException wrapped in the same ApplicationException.
            try
            {
                IXmlCommFactory f = GetXmlCommFactory(type, param);
                send = f.CreateXmlSend();
                recv = f.CreateXmlRecv();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(CreateResourceManager.Sentence003, ex);
            }

            // Only non-public instance constructors match these flags. A public constructor on the
            // loaded type would not be found.
            flags = (BindingFlags.Instance | BindingFlags.NonPublic);

            //CommMgrの生成処理
            try
            {
                // An AssemblyName with only Name set has a FullName equal to that simple name, so
                // Assembly.Load resolves the assembly by simple name.
                AssemblyName name = new AssemblyName() { Name = CreateResourceManager.Sentence004 };
                // If the type is missing, GetType returns null and the next call throws. If no
                // (IXmlSend, IXmlRecv) constructor exists, GetConstructor returns null and Invoke
                // throws. Both cases end in the catch below.
                t = Assembly.Load(name.FullName).GetType(CreateResourceManager.Sentence005);

                paramTypes = new Type[2] { typeof(IXmlSend), typeof(IXmlRecv) };
                object[] paramValues = new object[2] { send, recv };
                commMgr = (IXmlCommManager)t.GetConstructor(flags, null, paramTypes, null).Invoke(paramValues);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(CreateResourceManager.Sentence003, ex);
            }

            // Over HTTP, a separate mail receiver is created and started only when
            // IsCreateSMTPServer is set, and otherwise there is none. Over mail, the receiver
            // itself serves as the IMnetMail.
            if (type == XmlCommType.XmlHttpFactory)
            {
                // This cast is outside any try. Passing a parameter that is not an HttpDataParam
                // together with XmlHttpFactory throws InvalidCastException unwrapped.
                if (((HttpDataParam)param).IsCreateSMTPServer)
                {
                    mail = CreateMnetMail();
                }
                else
                {
                    mail = null;
                }
            }
            else
            {
                // The mail-mode receiver must implement IMnetMail, or this cast throws
                // InvalidCastException unwrapped.
                mail = (IMnetMail)recv;
            }

            xmlCommManager = commMgr;
            mnetMail = mail;

            // Returns true on every path that does not throw. Failures are reported only through
            // exceptions.
            return true;
        }

        /// <summary>
        /// メール受信クラスの作成メソッド
        /// </summary>
        private static IMnetMail CreateMnetMail()
        {
            // Start is called here, so the mail object is already running when it reaches the
            // driver. An exception from Start propagates unwrapped.
            IMnetMail mnetMail = GetMnetMailFactory().CreateMnetMail();
            mnetMail.Start();
            return mnetMail;
        }

        //////////////////////////////////////////////////
        /// <summary>
        /// 送受信用クラスを生成するFactoryクラスの取得
        /// </summary>
        /// <param name="type"></param>
        /// <param name="param"></param>
        private static IXmlCommFactory GetXmlCommFactory(
            XmlCommType type,
            XmlCommTypeParam param
            )
        {
            Type t;
            Type[] paramTypes = null;
            IXmlCommFactory f;
            BindingFlags flags;

            flags = (BindingFlags.Instance | BindingFlags.NonPublic);

            try
            {
                switch (type)
                {
                    case XmlCommType.XmlHttpFactory:
                        {
                            AssemblyName name = new AssemblyName() { Name = CreateResourceManager.Sentence006 };
                            t = Assembly.Load(name.FullName).
                                     GetType(CreateResourceManager.Sentence007);
                            break;
                        }
                    case XmlCommType.XmlMailFactory:
                        {
                            AssemblyName name = new AssemblyName() { Name = CreateResourceManager.Sentence008 };
                            t = Assembly.Load(name.FullName)
                                        .GetType(CreateResourceManager.Sentence009);
                            break;
                        }
                    // An XmlCommType other than the two handled values returns null instead of
                    // throwing, and the caller then fails on the null factory.
                    default:
                        {
                            //　可能性はないが…
                            return null;
                        }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(CreateResourceManager.Sentence010, ex);
            }
            try
            {
                // The lookup uses the declared base type XmlCommTypeParam. The target constructor
                // must therefore take exactly that type, not MailDataParam or HttpDataParam.
                paramTypes = new Type[1] { typeof(XmlCommTypeParam) };
                object[] paramValues = new object[1] { param };

                f = (IXmlCommFactory)t.GetConstructor(flags, null, paramTypes, null).Invoke(paramValues); 
            }
            catch (Exception ex)
            {
                throw new ApplicationException(CreateResourceManager.Sentence010, ex);
            }

            return f;
        }

        //////////////////////////////////////////////////
        /// <summary>
        /// メール受信クラスを生成するFactoryクラスの取得
        /// </summary>
        private static MnetMailFactory GetMnetMailFactory()
        {
            Type t;
            MnetMailFactory factory;
            BindingFlags flags;

            flags = (BindingFlags.Instance | BindingFlags.NonPublic);

            try
            {
                // The assembly and type names come from the local StringTable alias, unlike the
                // other loaders, which read CreateResourceManager.
                AssemblyName name = new AssemblyName() { Name = (string)StringTable.ReadStringAt1696Len26() };
                t = Assembly.Load(name.FullName)
                            .GetType((string)StringTable.ReadStringAt1040Len150());
            }
            catch (Exception ex)
            {
                // Load failures and construction failures carry the same message text.
                throw new ApplicationException((string)StringTable.ReadStringAt1800Len44(), ex);
            }
            try
            {
                // This requires a non-public parameterless constructor, and the result is cast to
                // the concrete MnetMailFactory class rather than to an interface.
                factory = (MnetMailFactory)t.GetConstructor(flags, null, Type.EmptyTypes, null).Invoke(new object[0]);
            }
            catch (Exception ex)
            {
                throw new ApplicationException((string)StringTable.ReadStringAt1800Len44(), ex);
            }

            return factory;
        }
    }
}
