/*
 * Checks tokens presented for several uses. The constructor fills one key per SKType from calls on
 * tv, and ChkSecretKey accepts a token only when it equals the chosen key followed by the current
 * local time, formatted through DateTime.ToString with tv.ffr() as the format.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal class SKManager
    {
        /// <summary>
        /// Filled once in the constructor and read only by ChkSecretKey.
        /// </summary>
        readonly string MainteToolNetLibrarySecretKey;
        readonly string MnConverterSecretKey;
        readonly string G50SecretKey;
        readonly string DataStorageSecretKey;
        readonly string DatabaseSecretKey;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal SKManager()
        {
            MainteToolNetLibrarySecretKey = Selvaro.Framework.CommunicationEngine.Mnet.tv.ffq();
            MnConverterSecretKey          = Selvaro.Framework.CommunicationEngine.Mnet.tv.gqr();
            G50SecretKey                  = Selvaro.Framework.CommunicationEngine.Mnet.tv.gqs();
            DataStorageSecretKey          = Selvaro.Framework.CommunicationEngine.Mnet.tv.gqt();
            DatabaseSecretKey             = Selvaro.Framework.CommunicationEngine.Mnet.tv.gqu();
        }

        /// <summary>
        /// SKをチェックする
        /// </summary>
        /// <param name="skType">SKの用途</param>
        /// <param name="token">チェック文字列</param>
        /// <returns>true(OK) / false(NG)</returns>
        internal bool ChkSecretKey(SKType skType, string token)
        {
            bool ret = false;

            string secretKey = "";
            // The switch chooses the key for the requested use; the comparison below is an exact,
            // case-sensitive string match.
            switch (skType)
            {
                case SKType.MainteToolNetLibraryCreate:
                    secretKey = MainteToolNetLibrarySecretKey;
                    break;
                case SKType.MnConverterConnect:
                    secretKey = MnConverterSecretKey;
                    break;
                case SKType.G50Connect:
                    secretKey = G50SecretKey;
                    break;
                case SKType.DataStorageConnect:
                    secretKey = DataStorageSecretKey;
                    break;
                case SKType.DatabaseAccess:
                    secretKey = DatabaseSecretKey;
                    break;
                default:
                    break;
            }
            // The time text is computed at check time, so a token matches only while this
            // formatted text is the same as when the token was built.
            string dateStr = DateTime.Now.ToString(Selvaro.Framework.CommunicationEngine.Mnet.tv.ffr());
            if (token == secretKey + dateStr)
            {
                ret = true;
            }

            return ret;
        }
    }
}
