/*
 * Reads and sets the on/off state of one unit's water supply system through the polling channel of
 * the MainteToolNetLibrary passed to the constructor. Each call builds a request with
 * MnetCommandsGenerator and sends it with the unit address through MonManager.Polling, which
 * returns the reply as a string. The read path parses that reply into a
 * WaterSupplySysOperationModel with MnetCommandsAnalyzer. The write path only checks that some
 * reply came back.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// 運転操作（COOLINGのみ）情報
    /// </summary>
    public class DriveOperationCe
    {
        #region プロパティ
        /// <summary>
        /// MainteToolNetLibraryインスタンス
        /// </summary>
        private MainteToolNetLibrary MtNetPack { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The reference is stored without a null check, and both methods dereference it on every
        /// call.
        /// </summary>
        public DriveOperationCe(MainteToolNetLibrary mtNetPack)
        {
            MtNetPack = mtNetPack;
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// 水供給システムの発停を取得する
        /// </summary>
        /// <param name="adr">ユニット番号</param>
        /// <param name="model">取得した運転操作のモデル</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool GetWaterSupplySysOperation(int adr, out WaterSupplySysOperationModel model)
        {
            // An out parameter needs a value on every path. The analyzer's own out argument
            // replaces this object, so on a false return the caller gets whatever the analyzer
            // left there.
            model = new WaterSupplySysOperationModel();

            var command = MnetCommandsGenerator.WaterSupplySysOpeMonReq(adr);
            string dr = MtNetPack.MonManager.Polling(command.RequestCommand, adr);

            // A reply that the analyzer rejects, including an empty one if it rejects those, makes
            // the method return false.
            if (!MnetCommandsAnalyzer.WaterSupplySysOpeMonReqRes(dr, out model)) return false;

            return true;
        }

        /// <summary>
        /// 水供給システムの発停を設定する
        /// </summary>
        /// <param name="adr">ユニット番号</param>
        /// <param name="model">設定する水供給システムの発停モデル</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool SetWaterSupplySysOperation(int adr, WaterSupplySysOperationModel model)
        {
            var command = MnetCommandsGenerator.SetWaterSupplySysOpeSet(adr, model);
            string dr = MtNetPack.MonManager.Polling(command.RequestCommand, adr);

            // Only the presence of a reply is checked. Its content is not parsed, so any non-empty
            // answer counts as success.
            if (string.IsNullOrEmpty(dr)) return false;

            return true;
        }
        #endregion

        #region 情報操作クラス

        /// <summary>
        /// 水供給システムの運転情報モデル
        /// </summary>
        public class WaterSupplySysOperationModel
        {
            #region プロパティ
            /// <summary>
            /// 発停モード
            /// </summary>
            public DriveOperationDisplayModel.OnOff OperationMode { get; set; }
            #endregion

            #region コンストラクタ
            public WaterSupplySysOperationModel()
            {
                // OnOff.None marks a model that has not yet been filled from a reply.
                OperationMode = DriveOperationDisplayModel.OnOff.None;
            }
            #endregion
        }
        #endregion
    }
}
