/*
 * Decides whether a key supplied for a given purpose is valid. It compares the key with a stored
 * word for that purpose followed by the current local time, formatted with a library format
 * string. The five words are loaded from MtNetLibrarySecretKey when the manager is constructed,
 * and OpenDatabaseManager uses the DatabaseAccess kind to decide whether to keep its directories.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 接続KEYを管理するクラス
    /// </summary>
    internal class SKManager
    {
        /// <summary>MaintenanceToolNetLibrary生成KEY</summary>
        private readonly string MtNetLibraryCreateSecretKey;

        /// <summary>MN-Converter接続KEY</summary>
        private readonly string MnConverterConnectSecretKey;

        /// <summary>G50接続KEY</summary>
        private readonly string G50ConnectSecretKey;

        /// <summary>
        /// The word compared for SKType.DataStorageConnect.
        /// </summary>
        private readonly string DataStorageConnectSecretKey;

        /// <summary>
        /// The word compared for SKType.DatabaseAccess.
        /// </summary>
        private readonly string DatabaseAccessSecretKey;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal SKManager()
        {
            // Dllチェック用キー
            MtNetLibraryCreateSecretKey = (string)MtNetLibrarySecretKey.SecretKeyMaintenanceToolNetLibraryCreateSecretKey;
            // MN-Converter接続キー
            MnConverterConnectSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerMnConverterConnectSecretKey;
            // G50接続キー
            G50ConnectSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerG50ConnectSecretKey;
            // データ蓄積サーバ接続キー
            DataStorageConnectSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerDataStorageConnectSecretKey;
            // DB接続キー
            DatabaseAccessSecretKey = (string)MtNetLibrarySecretKey.SecretKeyOpenDbManagerDatabaseAccessSecretKey;
        }

        /// <summary>
        /// キーが正当なものか判断する
        /// </summary>
        /// <param name="secretKeyType">KEY種別</param>
        /// <param name="secretKey">キー</param>
        /// <returns>判断結果</returns>
        internal bool IsSecretKey(SKType secretKeyType, string secretKey)
        {
            bool ret = false;
            string secretWord = "";
            // キーの種別ごとにチェックする文字列を切り替える
            switch (secretKeyType)
            {
                case SKType.MainteToolNetLibraryCreate:
                    secretWord = MtNetLibraryCreateSecretKey;
                    break;
                case SKType.MnConverterConnect:
                    secretWord = MnConverterConnectSecretKey;
                    break;
                case SKType.G50Connect:
                    secretWord = G50ConnectSecretKey;
                    break;
                case SKType.DataStorageConnect:
                    secretWord = DataStorageConnectSecretKey;
                    break;
                case SKType.DatabaseAccess:
                    secretWord = DatabaseAccessSecretKey;
                    break;
                default:
                    break;
            }

            // The expected value is recomputed from DateTime.Now on every call. A caller must
            // therefore build its key from the same formatted time, and a key built just before
            // that formatted text changes stops matching afterwards.
            string dateTime = DateTime.Now.ToString((string)MtNetLibrarySecretKey.DateTimeFormatYYYYMMDDHH);

            // An exact, case-sensitive comparison; a null key never matches.
            if (secretKey == secretWord + dateTime)
            {
                ret = true;
            }

            return ret;
        }
    }
}
