/*
 * Downloads an HWHP unit's initial settings to a CSV file through HWHPInitializeSetting. Download
 * runs Monitor and then Save, and returns Monitor's result unchanged if it is not OK. Monitor
 * checks support, loads the setting table and builds a model, then reads it one setting group at a
 * time before copying every read value into the set values. Save writes the CSV and confirms that
 * the file is not empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using System.IO;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    public class UnitFunctionDownloader_HWHP : UnitFunctionDownloaderBase
    {
        #region メンバ変数

        /// <summary>
        /// ライブラリ
        /// </summary>
        private HWHPInitializeSetting m_lib;

        #endregion

        #region コンストラクタ

        public UnitFunctionDownloader_HWHP(MainteToolNetLibrary mtLib) : base(mtLib)
        {
            m_lib = new HWHPInitializeSetting(mtLib);
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultCsvName(
            UnitAttribute unitAttr,
            DateTime dt)
        {
            // Forwards to the base so this downloader shares the same file naming.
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
            HWHPInitializeSettingDataModel model;
            // 監視
            eResult ret = Monitor(unitAttr, out model);
            if (ret != eResult.OK)
            {
                // No file is written when Monitor fails.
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
            out HWHPInitializeSettingDataModel model)
        {
            model = null;

            //対応機種チェック
            if (!m_lib.CanHWHPInitializeSetting(unitAttr.Address))
            {
                // The unit's model does not support this setting, so nothing is read from the
                // unit.
                return eResult.Unsupported;
            }

            //初期設定設定項目テーブル取得
            if (!m_lib.LoadHWHPInitializeSettingTableFile(unitAttr.Address))
            {
                // Failing to load the setting table is also reported as Unsupported.
                return eResult.Unsupported;
            }

            //モデルを生成
            m_lib.CreateModel(out model);

            //監視対象を登録
            model.SetMonitorTarget(tValue => true);

            //監視
            foreach (var group in (HWHPInitialSettingGroups[])Enum.GetValues(typeof(HWHPInitialSettingGroups)))
            {
                // Every value of HWHPInitialSettingGroups is read, in the order Enum.GetValues
                // returns them. The first group whose read fails ends the loop with CommError, so
                // the remaining groups stay unread and the out parameter holds a partly filled
                // model.
                if (!m_lib.MonitorHWHPSetting(unitAttr.Address, group, ref model))
                {
                    return eResult.CommError;
                }
            }

            //監視(読み込み)値を設定(書き込み)値に反映
            model.CopyMonvalueToSetvalue(tValue => true);

            // Reached only after every group was read and the values were copied.
            return eResult.OK;
        }

        /// <summary>
        /// 監視、収集結果をファイルに出力
        /// </summary>
        /// <param name="outputFilePath">出力ファイルパス</param>
        /// <param name="model">監視結果格納モデル</param>
        public eResult Save(
            string outputFilePath,
            HWHPInitializeSettingDataModel model)
        {
            //出力
            m_lib.SaveHWHPInitializeSettingCSVFile(outputFilePath, model);

            // 出力に成功しているか
            if (IsFileEmpty(outputFilePath))
            {
                // Also returned when SaveHWHPInitializeSettingCSVFile created no file at all.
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
