/*
 * Builds the communication object for an MNConvert link from a parameter set. CreateMnet first
 * checks the secret key and the exact parameter type, and throws ApplicationException if either
 * check fails. It then chooses one converter class from the USB flag, the model and the connection
 * type. The chosen converter is wrapped in an MnetConnector together with the parameter. For some
 * combinations the converter is also exposed back through the parameter's ModemIF or
 * ErrorReportIF.
 */
using System;
using System.IO.Ports;
using System.Reflection.Emit;
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using MnetConnection;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// Factoryクラスの実装クラス
    /// </summary>
    public class MNFactory : IMnetFactory
    {
        /// <summary>
        /// The constructor is private: CommunicationEngineKernel creates the factory by reflection
        /// (Activator.CreateInstance with nonPublic true), as it does the other factories.
        /// </summary>
        private MNFactory() { }
        /// <summary>
        /// Mnetクラスを返す
        /// The class that returns Mnet
        /// </summary>
        /// <param name="mnetParam">MNConverter用のパラメータ　parameters for MNConverter</param>
        /// <param name="secretKey">秘密鍵　Secret key</param>
        /// <returns>Mnetイメージ The image of Mnet</returns>
        public IMnet CreateMnet(ref MnetTypeParam mnetParam, string secretKey)
        {
            // 秘密鍵の検証を行う。
            if (new SKManager().ValidateKey(SKType.MnConverterConnect, secretKey) == false)
            {
                throw new ApplicationException((string)ResourceStrings.DecodeText4124Len74());
            }
            // The comparison is exact, so a type derived from MNConverterParam is rejected as
            // well.
            if (mnetParam.GetType() != typeof(MNConverterParam))
            {
                throw new ApplicationException((string)ResourceStrings.DecodeText5490Len76());
            }
            IMnet rtnMnet = null;
            IMNConverter mnConverter = null;
            MNConverterParam param = (MNConverterParam)mnetParam;
            // Both interface slots are cleared first, so after this point they hold either null or
            // the converter built in this call.
            param.ModemIF = null;
            param.ErrorReportIF = null;

            // USB接続 USB connection
            if (param.IsUsbSerialConversion == true)
            {
                // シリアル通信処理クラス Serial processing class
                mnConverter = new UsbSerialConverter(param.ConnectType);
            }
            else
            {
                // Reached only when IsUsbSerialConversion is false; with it true, the model and
                // port number are ignored and UsbSerialConverter is built from the connection type
                // alone.
                switch (param.Model)
                {
                    // MNConvert型 MNConvert type
                    case MNConverterModel.MNConvert:
                        // シリアル通信処理クラス Serial processing class
                        mnConverter = new BasicConverter(param.ConnectType, param.CommPortNo);
                        break;
                    // ExMNConvert型 ExMNConvert type
                    case MNConverterModel.ExMNConvert:
                        // シリアル通信処理クラス Serial processing class
                        if (param.ConnectType == MNConverterConnect.MNConverterConnect_Modem)
                        {
                            mnConverter = new MnetConverter(param.ConnectType, param.CommPortNo, param.ModemTelNo, param.ModemTone);
                            // Modem connections expose the converter as the parameter's modem
                            // interface; the cast throws if the class does not implement IModem.
                            param.ModemIF = (IModem)mnConverter;
                        }
                        else
                        {
                            mnConverter = new MnetConverter(param.ConnectType, param.CommPortNo);

                        }
                        break;
                    // FT_MNConvert型 FT_MNConvert Type
                    case MNConverterModel.FT_MNConvert:
                        if (param.ConnectType == MNConverterConnect.MNConverterConnect_Modem)
                        {
                            // The last argument passes false as the fast-connect flag whatever
                            // param.FastConnect holds.
                            mnConverter = new MnetConverterDriver(param.ConnectType, param.CommPortNo, param.ModemTelNo, param.ModemTone, false);
                            param.ModemIF = (IModem)mnConverter;
                        }
                        else
                        {
                            mnConverter = new MnetConverterDriver(param.ConnectType, param.CommPortNo, false);
                        }
                        // Only this model fills ErrorReportIF, and it does so for both modem and
                        // direct connections.
                        param.ErrorReportIF = (IErrorReport)mnConverter;
                        break;
                    // ExMNConvert_485型 ExMNConvert_485 Type
                    case MNConverterModel.ExMNConvert_485:
                        if (param.ConnectType == MNConverterConnect.MNConverterConnect_Modem)
                        {
                            // A modem connection is not offered for this model, so the caller gets
                            // null and no MnetConnector is built.
                            return null;
                        }
                        else
                        {
                            // Here param.FastConnect is forwarded, and FastConnectConverter sets
                            // the device calendar during its one-time initialization.
                            mnConverter = new FastConnectConverter(param.ConnectType, param.CommPortNo, param.FastConnect);
                        }
                        break;
                    default:
                        // An unlisted model yields null rather than an exception, unlike the key
                        // and type checks above.
                        return null;
                }
            }

            // Mnetインスタンスを作る　Create a Mnet instance
            if (mnConverter != null)
            {
                // The connector receives the local param by reference, carrying the interface
                // slots set above.
                rtnMnet = new MnetConnector(mnConverter, ref param);
            }

            return rtnMnet;
        }
    }
}
