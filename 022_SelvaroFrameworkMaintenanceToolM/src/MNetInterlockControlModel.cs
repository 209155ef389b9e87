using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MNetインターロック運転設定モデル
    /// </summary>
    [Serializable]
    public class MNetInterlockControlModel
    {
        /// <summary>
        /// インターロック運転設置
        /// </summary>
        public MNetInterlockOperationModel InterlockOperation = new MNetInterlockOperationModel();

        /// <summary>
        /// インターロック運転コマンド
        /// </summary>
        public MNetInterlockOperationCmdModel InterlockOperationCmd = new MNetInterlockOperationCmdModel();
    }
}
