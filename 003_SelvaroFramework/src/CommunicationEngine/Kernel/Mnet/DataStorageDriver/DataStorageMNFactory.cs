using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.DataStorageDriver
{
    /// <summary>
    /// MNドライバを生成するクラス
    /// </summary>
    public class DataStorageMNFactory : IMnetFactory
    {
        #region Constructor

        /// <summary>
        /// Mn通信クラス生成クラスの生成を行います。
        /// </summary>
        private DataStorageMNFactory()
        {
            /// 何もしない
        }

        #endregion

        #region IMnetFactory実装

        /// <summary>
        /// MNドライバを生成します。
        /// </summary>
        /// <param name="mnetParam">複写したDataStorageParamクラス</param>
        /// <param name="secretKey">シークレットキー</param>
        /// <returns>IMnetインスタンス</returns>
        public IMnet CreateMnet(ref MnetTypeParam mnetParam, string secretKey)
        {
            // The key is checked before the parameter type, so a wrong key fails even when the
            // parameter is valid.
            SKManager skManager = new SKManager();
            if (!skManager.ValidateKey(SKType.DataStorageConnect, secretKey))
            {
                // A rejected key raises ApplicationException, not MnetException.
                throw new ApplicationException((string)TextResources.DecodeAccessDeniedText());
            }

            // The type must match exactly, so a subclass of DataStorageParam is rejected.
            if (mnetParam.GetType() != typeof(DataStorageParam))
            {
                throw new ApplicationException((string)TextResources.DecodeTextAt0Length76());
            }
            DataStorageParam dataStorageParam = (DataStorageParam)mnetParam;

            // The driver is returned without a communication object, so callers must call Connect
            // before Transmit or Poll.
            IMnet dsMNDriver = new DataStorageMNDriver();

            return dsMNDriver;
        }

        #endregion
    }
}
