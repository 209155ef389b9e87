/*
 * Downloads one unit's error history and writes it to CSV through an ErrorReportHistoryLibrary.
 * That library is built once in the constructor and shared by every call. Download creates an
 * empty model, fills it in Monitor and exports it in Save, stopping at the first result other than
 * OK. Save expects a model that Monitor has already filled.
 */
using System;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.ErrorReportHistory;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    /// <summary>
    /// エラー履歴のダウンローダクラス
    /// </summary>
    public class ErrorHistoryDownloader : Downloader
    {
        private ErrorReportHistoryLibrary m_lib;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtLib"></param>
        public ErrorHistoryDownloader(MainteToolNetLibrary mtLib)
            : base(mtLib)
        {
            m_lib = new ErrorReportHistoryLibrary(mtLib);
        }

        /// <summary>
        /// Make the Default CSV File Name.
        /// </summary>
        /// <param name="address">CSVで出力する対象の室内機のアドレス</param>
        /// <param name="dt">CSVダウンロードを行った日時。</param>
        /// <returns>CSVファイル名</returns>
        public static string MakeDefaultCsvName(int address, DateTime dt)
        {
            // Same pattern as the other downloaders but with no suffix; for example, address 12
            // gives ErrorHistory_<timestamp>_(IC012).csv.
            return string.Format("ErrorHistory_{0}_(IC{1:000}).csv", dt.ToString("yyyyMMdd_HHmm"), address);
        }

        public eResult Download(string outputDir, DateTime dt, UnitAttribute unitAttr)
        {
            string outputFilePath = Path.Combine(outputDir, MakeDefaultCsvName(unitAttr.Address, dt));
            return this.Download(outputFilePath, unitAttr);
        }

        /// <summary>
        /// エラー履歴のダウンロード
        /// </summary>
        /// <param name="outputFilePath"></param>
        /// <param name="unitAttr"></param>
        /// <returns></returns>
        public eResult Download(string outputFilePath, UnitAttribute unitAttr)
        {
            // The model starts empty, and Monitor fills this same instance in place.
            var model = new ErrorReportHistoryModel();

            var ret = Monitor(unitAttr, ref model);
            if (ret != eResult.OK)
                return ret;

            ret = Save(outputFilePath, unitAttr, model);
            if (ret != eResult.OK)
                return ret;

            return eResult.OK;
        }

        /// <summary>
        /// エラー履歴を一連の処理の中でのみ監視したい場合に使用する
        /// DBへの保存は行わない
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public eResult Monitor(UnitAttribute unitAttr, ref ErrorReportHistoryModel model)
        {
            // An empty handler is subscribed to ProgressChanged, so progress reports from the
            // library are discarded here.
            m_lib.ProgressChanged += (js) => { };
            // Status is set for the address before the history is read, and both calls work on the
            // same model object. A unit that did not answer is detected afterwards through
            // model.NoAnswer.
            m_lib.SetErrorHistryStatus(unitAttr.Address, model);
            m_lib.MonitorErrorHistory(unitAttr.Address, model);
            if (model.NoAnswer) 
                return eResult.CommError;
            return eResult.OK;
        }

        /// <summary>
        /// エラー履歴を一連の処理の中でのみ保存したい場合に使用する
        /// DBへの保存は行わない
        /// このメソッドで監視したくない場合はMonitorメソッドを使用可能
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="model"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public eResult Save(string outputFilePath, UnitAttribute unitAttr, ErrorReportHistoryModel model)
        {
            // 保存
            m_lib.OutputCsv(outputFilePath, unitAttr.Address, model);
            // Only an empty output file is treated as failure here; OutputCsv returns nothing that
            // is checked.
            if (IsFileEmpty(outputFilePath))
                return eResult.FileEmpty;
            return eResult.OK;
        }
    }
}
