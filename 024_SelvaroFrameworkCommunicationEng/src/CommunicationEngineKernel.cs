using System;
using System.Reflection;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
    /// <summary>
    /// 通信エンジンの窓口。パラメータの型で M-NET 接続のファクトリを選び、G50 との XML 送受信クラスを作る。
    /// </summary>
    public static class CommunicationEngineKernel
    {
        /// <summary>MNConverterParam, G50FamilyParam, DataStorageParam の順に対応するファクトリ</summary>
        private static readonly string MNFactoryName = "Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver.MNFactory";
        private static readonly string G50FactoryName = "Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.G50Factory";
        private static readonly string DataStorageFactoryName = "Selvaro.Framework.CommunicationEngine.Kernel.Mnet.DataStorageDriver.DataStorageMNFactory";

        /// <summary>
        /// パラメータの型に合ったファクトリで M-NET 接続を作る。鍵の検査はファクトリが行う。
        /// </summary>
        /// <param name="mnetParam">接続パラメータ(MNConverterParam / G50FamilyParam / DataStorageParam)</param>
        /// <param name="secretKey">シークレットキー</param>
        /// <returns>IMnet。対応するファクトリのない型なら null</returns>
        public static IMnet CreateMnet(ref MnetTypeParam mnetParam, string secretKey)
        {
            string factoryName;
            // The match is on the exact type, so subclasses of these parameter types get null. A
            // null mnetParam throws NullReferenceException.
            if (mnetParam.GetType() == typeof(MNConverterParam))
            {
                factoryName = MNFactoryName;
            }
            else if (mnetParam.GetType() == typeof(G50FamilyParam))
            {
                factoryName = G50FactoryName;
            }
            else if (mnetParam.GetType() == typeof(DataStorageParam))
            {
                factoryName = DataStorageFactoryName;
            }
            else
            {
                return null;
            }

            // The factories have private constructors and are made here only.
            IMnetFactory factory = (IMnetFactory)Activator.CreateInstance(GetEngineType(factoryName), true);
            // Because mnetParam is passed by ref, the factory may replace it, and the caller then
            // sees the replacement.
            return factory.CreateMnet(ref mnetParam, secretKey);
        }

        /// <summary>
        /// G50 との XML 送受信を管理するクラスを作る(G50Factory.CreateCommunicationManager)。
        /// </summary>
        /// <param name="type">HTTP / メール</param>
        /// <param name="param">HttpDataParam / MailDataParam</param>
        public static IXmlCommManager CreateCommunicationManager(XmlCommType type, XmlCommTypeParam param)
        {
            // Invoke writes out and ref results back into this array. Slot 2 is read afterwards as
            // the manager.
            object[] args = new object[] { type, param, null, null };
            try
            {
                GetEngineType(G50FactoryName).GetMethod("CreateCommunicationManager", BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
            }
            catch (TargetInvocationException ex)
            {
                // Callers get the factory's own exception instead of TargetInvocationException.
                throw ex.InnerException;
            }
            return (IXmlCommManager)args[2];
        }

        private static Type GetEngineType(string name)
        {
            // With throwOnError true, a name missing from this assembly throws TypeLoadException
            // rather than returning null.
            return typeof(CommunicationEngineKernel).Assembly.GetType(name, true);
        }
    }
}
