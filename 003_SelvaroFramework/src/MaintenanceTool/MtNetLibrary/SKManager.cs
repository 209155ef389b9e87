using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary

{
    // シークレットキー検査
    internal class SKManager
    {
        /// <summary>
        /// Each key is decoded once per instance; ValidateKey compares against these fields and
        /// never decodes them again.
        /// </summary>
        private readonly string MainteToolNetLibraryCreateKey;
        private readonly string MnConverterConnectKey;
        private readonly string G50ConnectKey;
        private readonly string DataStorageConnectKey;
        private readonly string DatabaseAccessKey;

        /// <summary>
        /// シークレットキー定数を初期化
        /// </summary>
        internal SKManager()
        {
            MainteToolNetLibraryCreateKey = (string)TextResources.DecodeTextAt1698Length40();
            MnConverterConnectKey = (string)TextResources.DecodeTextAt1052Length40();
            G50ConnectKey = (string)TextResources.DecodeTextAt1410Length40();
            DataStorageConnectKey = (string)TextResources.DecodeTextAt1156Length40();
            DatabaseAccessKey = (string)TextResources.DecodeTextAt1250Length40();
        }

        /// <summary>
        /// 検査する
        /// </summary>
        /// <param name="skType">シークレットキー種別</param>
        /// <param name="skInput">入力シークレットキー</param>
        /// <returns>比較結果</returns>
        internal bool ValidateKey(SKType skType, string skInput)
        {
            bool ret = false;

            string sk = "";
            // Selects the stored key for the requested type, which ValidateKey then compares with
            // the current time appended.
            switch (skType)
            {
                case SKType.MainteToolNetLibraryCreate:
                    sk = MainteToolNetLibraryCreateKey;
                    break;
                case SKType.MnConverterConnect:
                    sk = MnConverterConnectKey;
                    break;
                case SKType.G50Connect:
                    sk = G50ConnectKey;
                    break;
                case SKType.DataStorageConnect:
                    sk = DataStorageConnectKey;
                    break;
                case SKType.DatabaseAccess:
                    sk = DatabaseAccessKey;
                    break;
            }
            // The expected input is the stored key followed by the local time in this format. The
            // caller must build its key with the same format. If the clock crosses a formatting
            // boundary between building and checking, the keys no longer match.
            string time = DateTime.Now.ToString((string)TextResources.DecodeTextAt1024Length20());
            // This is an exact ordinal string comparison, so case, padding or extra characters
            // make validation fail.
            if (skInput == sk + time)
            {
                ret = true;
            }

            return ret;
        }

        // The same check under the names the callers in 010, 022, 002 and 028 use (each of those
        // folders had its own copy of this class; this one stands for them all).

        /// <summary>検査する(G50Factory)</summary>
        internal bool Validate(SKType skType, string skInput) => ValidateKey(skType, skInput);

        /// <summary>検査する</summary>
        internal bool ChkSecretKey(SKType skType, string skInput) => ValidateKey(skType, skInput);

        /// <summary>検査する(MainteToolNetLibrary)</summary>
        internal bool AuthorizeSignature(SKType skType, string skInput) => ValidateKey(skType, skInput);

        /// <summary>検査する(OperationMonitorLibrary)</summary>
        internal bool ValidateSK(SKType skType, string skInput) => ValidateKey(skType, skInput);

        /// <summary>検査する(DatabaseManager)</summary>
        internal bool CheckSecretKey(SKType skType, string skInput) => ValidateKey(skType, skInput);

        /// <summary>検査する(OpenDatabaseManager)</summary>
        internal bool IsSecretKey(SKType skType, string skInput) => ValidateKey(skType, skInput);
    }
}
