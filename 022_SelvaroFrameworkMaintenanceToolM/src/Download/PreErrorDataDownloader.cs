/*
 * Reads the pre-error data records a unit retains and writes each one to its own CSV file. A
 * PreErrorDataMonitor, created in the constructor with the edition and online flag, holds the unit
 * address between calls. Download therefore sets that address before checking whether the unit
 * supports the function and asking how many records it holds. Each record is then read by
 * MonitorModelSingle and exported by Save, in order from 1. The first failure ends the run.
 */
using System;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    /// <summary>
    /// 事前ダウンロードのダウンローダクラス
    /// </summary>
    public class PreErrorDataDownloader : Downloader
    {
        private PreErrorDataMonitor m_lib;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtLib"></param>
        public PreErrorDataDownloader(MainteToolNetLibrary mtLib, int edition, bool isOnline = true) : base(mtLib)
        {
            m_lib = new PreErrorDataMonitor(mtLib, edition, isOnline);
        }

        /// <summary>
        /// Make the Default CSV File Name.
        /// </summary>
        /// <param name="address">CSVで出力する対象の室内機のアドレス</param>
        /// <param name="dt">CSVダウンロードを行った日時。</param>
        /// <param name="dataNo">事前エラーデータのNo。</param>
        /// <returns>CSVファイル名</returns>
        public static string MakeDefaultCsvName(int address, DateTime dt, int dataNo = 0)
        {
            // A data number is appended only when it is positive. For example, address 3 with
            // dataNo 2 gives PreErrorData_<timestamp>_(IC003)_2.csv, while dataNo 0 leaves the
            // number out.
            if(dataNo > 0)
                return string.Format("PreErrorData_{0}_(IC{1:000})_{2}.csv", dt.ToString("yyyyMMdd_HHmm"), address, dataNo);
            else
                return string.Format("PreErrorData_{0}_(IC{1:000}).csv", dt.ToString("yyyyMMdd_HHmm"), address);
        }

        /// <summary>
        /// 事前ダウンロードをダウンロードする
        /// 引数のunitがシリーズかマルチか或いは過去の機種か、ということはメソッド内で判定しています
        /// </summary>
        /// <param name="outputDir">出力先のディレクトリです</param>
        /// <param name="dt">CSVダウンロードを行った日時。</param>
        /// <param name="unitAttr"></param>
        /// <returns></returns>
        public eResult Download(string outputDir, DateTime dt, UnitAttribute unitAttr)
        {

            // 先に、機器情報管理パックに対して保守対象機の情報を設定しておく。
            m_lib.UnitAddress = unitAttr.Address;

            // 事前ダウンロードに対応している事を確認
            // 機種シリーズの確認（事前ダウンロードが可能な機種か）
            if (m_lib.GetFuncitonIdentify() == false)
            {
                // A unit that fails the function check is reported as CommError, the same code
                // used for a communication failure.
                return eResult.CommError;
            }

            // If the count is 0 the loop never runs, and Download returns OK without writing any
            // file.
            int dataSum = m_lib.GetPreErrorDataRetentionSum(unitAttr.Address);

            for (int i = 1; i <= dataSum; i++)
            {
                PreErrorDataMonitorModel model;
                eResult ret = MonitorModelSingle(unitAttr, out model, i, dataSum);
                // A failure part-way through returns at once, and files already written for
                // earlier records stay in place.
                if (ret != eResult.OK)
                    return ret;

                // Numbers appear only when there are several records. With 3 records the files end
                // in _1, _2 and _3, while a single record is saved under the plain name.
                string outputFilePath = Path.Combine(outputDir, MakeDefaultCsvName(unitAttr.Address, dt, dataSum > 1 ? i : 0));
                ret = Save(outputFilePath, model);
                if (ret != eResult.OK)
                    return ret;
            }

            return eResult.OK;
        }

        private eResult MonitorModelSingle(UnitAttribute unitAttr, out PreErrorDataMonitorModel model, int no, int dataSum)
        {
            // Maps the monitor's result onto eResult: NG_InvalidType becomes Unsupported, and
            // every other non-OK result becomes CommError.
            switch (m_lib.MonitorPreErrorData(unitAttr.Address, no, out model))
            {
                case PreErrorDataMonitor.GetPreErrorDataResult.OK:
                    return eResult.OK;
                case PreErrorDataMonitor.GetPreErrorDataResult.NG_InvalidType:
                    return eResult.Unsupported;
                default:
                    return eResult.CommError;
            }
        }

        /// <summary>
        /// 事前エラーデータを一連の処理の中でのみ保存したい場合に使用する
        /// </summary>
        /// <param name="model"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public eResult Save(string outputFilePath, PreErrorDataMonitorModel model)
        {
            // 保存
            m_lib.OutputCsv(outputFilePath, model);
            if (IsFileEmpty(outputFilePath))
                return eResult.FileEmpty;
            return eResult.OK;
        }
    }
}
