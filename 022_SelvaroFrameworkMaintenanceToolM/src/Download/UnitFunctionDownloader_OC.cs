/*
 * Downloads an OC's STEP2.5 function settings to a CSV file through SettingStep25, which is
 * created with the FuncReleaseLevel given to the constructor. Download runs Monitor and then Save,
 * and returns Monitor's result unchanged if it is not OK. Monitor asks the unit whether the
 * function is available, reads the setting table chosen for this unit and fills the table's value
 * list from the unit. Save writes the text output for the unit and confirms that the file is not
 * empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using System.IO;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    public class UnitFunctionDownloader_OC : UnitFunctionDownloaderBase
    {
        #region メンバ変数

        /// <summary>
        /// ライブラリ
        /// </summary>
        private SettingStep25 m_lib;

        #endregion

        #region コンストラクタ

        public UnitFunctionDownloader_OC(MainteToolNetLibrary mtLib, FuncReleaseLevel level) : base(mtLib)
        {
            // The release level is passed only to SettingStep25; this class keeps no other use of
            // it.
            m_lib = new SettingStep25(mtLib, level);
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultCsvName(
            UnitAttribute unitAttr,
            DateTime dt)
        {
            return UnitFunctionDownloaderBase.MakeDefaultCsvName(unitAttr, dt);
        }

        /// <param name="outputDir">ダウンロードCSVファイルの出力先フォルダ</param>
        /// <param name="dt">Download実行日時</param>
        /// <param name="unitAttr">対象ユニット</param>
        public eResult Download(
            string outputDir,
            DateTime dt,
            UnitAttribute unitAttr)
        {
            string outputFilePath = Path.Combine(outputDir, MakeDefaultCsvName(unitAttr, dt));
            return Download(outputFilePath, unitAttr);
        }

        public eResult Download(
            string outputFilePath,
            UnitAttribute unitAttr)
        {
            SettingStep25Model model;
            // 監視
            eResult ret = Monitor(unitAttr, out model);
            if (ret != eResult.OK)
            {
                return ret;
            }

            // 保存
            ret = Save(outputFilePath, unitAttr, model);

            return ret;
        }

        /// <summary>
        /// 設定値確認(監視)
        /// </summary>
        public eResult Monitor(
            UnitAttribute unitAttr,
            out SettingStep25Model model)
        {
            model = null;

            // STEP2.5設定機能可能か確認
            bool enableStep25;
            // A failed query is a communication error, while an answer that the function is off
            // means the unit is unsupported.
            if (!m_lib.MonUnitFunc(unitAttr.Address, out enableStep25))
            {
                return eResult.CommError;
            }
            if (!enableStep25)
            {
                return eResult.Unsupported;
            }

            //STEP2.5設定項目情報取得
            var fileName = m_lib.GetFuncSetFileName(unitAttr);
            // The table file is chosen from the unit attributes, and a null result from reading it
            // is treated as unsupported.
            model = m_lib.ReadFuncSetTable(fileName);
            if (model == null)
            {
                return eResult.Unsupported;
            }
            //監視日時を設定
            model.MonitorDateTime = DateTime.Now;

            //制御状態監視コマンドの対応可否を確認
            bool canUseNewCommand = m_lib.CheckCanUseNewCommand(unitAttr.Address);
            // MonitorDateTime is set just before this read, so it records when reading began. The
            // value list is a field passed by ref and filled in place. The CheckCanUseNewCommand
            // result is handed to the read. On CommError the out parameter is the loaded model,
            // not null.
            if (!m_lib.MonFuncSetValue(unitAttr.Address, ref model.FuncSetValueList, canUseNewCommand))
            {
                return eResult.CommError;
            }

            return eResult.OK;
        }

        /// <summary>
        /// 監視、収集結果をファイルに出力
        /// </summary>
        /// <param name="outputFilePath">出力ファイルパス</param>
        /// <param name="unitAttr">指定接続機器情報</param>
        /// <param name="model">監視結果格納モデル</param>
        public eResult Save(
            string outputFilePath,
            UnitAttribute unitAttr,
            SettingStep25Model model)
        {
            //出力
            m_lib.OutputText(outputFilePath, unitAttr.Address, unitAttr, model, true);

            // 出力に成功しているか
            if (IsFileEmpty(outputFilePath))
            {
                // Unlike the other unit downloaders, Save also needs unitAttr, whose address and
                // attributes both go to OutputText.
                return eResult.FileEmpty;
            }
            else
            {
                return eResult.OK;
            }
        }

        #endregion
    }
}
