/*
 * Downloads a freezer unit's initial settings to a CSV file. Download runs Monitor and then Save,
 * and returns the first result that is not OK, skipping Save when Monitor fails. Monitor checks
 * that the unit is supported, loads its setting table, builds a model, reads every item from the
 * unit and copies the read values into the set values. Save writes the model and confirms that the
 * file is not empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using System.IO;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    public class UnitFunctionDownloader_Freezer : UnitFunctionDownloaderBase
    {
        #region メンバ変数

        /// <summary>
        /// ライブラリ
        /// </summary>
        private FreezerInitializeSetting m_lib;

        #endregion

        #region コンストラクタ

        public UnitFunctionDownloader_Freezer(MainteToolNetLibrary mtLib) : base(mtLib)
        {
            m_lib = new FreezerInitializeSetting(mtLib);
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultCsvName(
            UnitAttribute unitAttr,
            DateTime dt)
        {
            // Forwards to the base so every unit-function downloader names its files the same way.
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
            // The file goes directly into outputDir under the default name for this unit and time.
            string outputFilePath = Path.Combine(outputDir, MakeDefaultCsvName(unitAttr, dt));
            return Download(outputFilePath, unitAttr);
        }

        public eResult Download(
            string outputFilePath,
            UnitAttribute unitAttr)
        {
            SettingDataModel model;
            // 監視
            eResult ret = Monitor(unitAttr, out model);
            if (ret != eResult.OK)
            {
                // An Unsupported or CommError result from Monitor is passed back and nothing is
                // written.
                return ret;
            }

            // 保存
            ret = Save(outputFilePath, model);

            return ret;
        }

        /// <summary>
        /// 設定値確認(監視)
        /// </summary>
        public eResult Monitor(
            UnitAttribute unitAttr,
            out SettingDataModel model)
        {
            model = null;

            //対応機種チェック
            if (!m_lib.CanSetting(unitAttr.Address))
            {
                // An unsupported model and a missing setting table both return Unsupported, so the
                // caller cannot tell them apart.
                return eResult.Unsupported;
            }

            //初期設定設定項目テーブル取得
            if (!m_lib.LoadSettingTableFile(unitAttr.Address))
            {
                return eResult.Unsupported;
            }

            //モデルを生成
            m_lib.CreateModel(out model);

            //監視対象を登録
            model.SetMonitorTarget(tValue => true);

            //監視
            if (!m_lib.Monitor(unitAttr.Address, ref model))
            {
                // The model was already created, so on CommError the out parameter holds whatever
                // the failed read left in it, not necessarily null.
                return eResult.CommError;
            }

            // Runs only after a successful read and before the copy below. As with the monitor
            // targets above, the predicate tValue => true selects every item.
            model.UpdateManualByMonitorValue();

            //監視(読み込み)値を設定(書き込み)値に反映
            model.CopyMonvalueToSetvalue(tValue => true);

            return eResult.OK;
        }

        /// <summary>
        /// 監視、収集結果をファイルに出力
        /// </summary>
        /// <param name="outputFilePath">出力ファイルパス</param>
        /// <param name="model">監視結果格納モデル</param>
        public eResult Save(
            string outputFilePath,
            SettingDataModel model)
        {
            //出力
            m_lib.SaveSettingCSVFile(outputFilePath, model);

            // 出力に成功しているか
            if (IsFileEmpty(outputFilePath))
            {
                // Also returned when SaveSettingCSVFile created no file at all.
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
