/*
 * Fetches compressor data for one unit and writes it to a CSV file. Download runs Monitor first,
 * which polls the unit through the monitor library that NormalCompDataReceiver picks for the
 * unit's attributes. It then runs Save, which stores the returned model to the database and
 * exports a CSV using the model's request ID. Each step returns an eResult, and the first result
 * that is not OK ends the sequence. Monitor and Save are also public, so a caller can run them
 * separately, passing a model from Monitor into Save.
 */
using System;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    /// <summary>
    /// 圧縮機データのダウンローダクラス
    /// </summary>
    public class CompDataDownloader : Downloader
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CompDataDownloader(MainteToolNetLibrary mtLib) : base(mtLib) { }

        /// <summary>
        /// 圧縮機データのダウンロードの対象機であるか、コントローラ種類やバージョンを考慮して判定する。
        /// </summary>
        /// <param name="unitAttr">確認したいユニット属性</param>
        /// <returns></returns>
        public bool IsTargetUnit(UnitAttribute unitAttr)
        {
            // Eligibility is decided entirely by whichever monitor library
            // CompMonitor.GetMonitorLibrary returns for these attributes.
            return NormalCompDataReceiver(unitAttr).IsTargetUnit(unitAttr);
        }

        /// <summary>
        /// IsTargetUnit, Monitor and Save each look the library up through here rather than keeping
        /// it in a field.
        /// </summary>
        AbstractCompMonitor NormalCompDataReceiver(UnitAttribute a)
        {
            return CompMonitor.GetMonitorLibrary(m_mtLib, a);
        }
        static bool IsChiller(UnitAttribute a)
        {
            return ChillerCompMonitor.IsTargetUnit(a.AttributeCode);
        }

        /// <summary>
        /// Make the Default CSV File Name.
        /// </summary>
        /// <param name="unitAttr">CSVで出力する対象の室内機のアドレス</param>
        /// <param name="dt">CSVダウンロードを行った日時。</param>
        /// <returns>CSVファイル名</returns>
        public static string MakeDefaultCsvName(UnitAttribute unitAttr, DateTime dt)
        {
            // Example: address 5 renders as (IC005) because of the 000 format. A unit whose
            // attribute code ChillerCompMonitor.IsTargetUnit accepts gets the extra _なし suffix
            // just before .csv.
            return string.Format("CompData_{0}_(IC{1:000}){2}.csv", dt.ToString("yyyyMMdd_HHmm"), unitAttr.Address, IsChiller(unitAttr) ? "_なし" : "");
        }
        /// <summary>
        /// 圧縮機データをダウンロードする
        /// 引数のunitがシリーズかマルチか或いは過去の機種か、ということはメソッド内で判定しています
        /// </summary>
        /// <param name="outputDir"></param>
        /// <param name="dt"></param>
        /// <param name="unitAttr"></param>
        /// <returns></returns>
        public eResult Download(string outputDir, DateTime dt, UnitAttribute unitAttr)
        {
            string outputFilePath = Path.Combine(outputDir, MakeDefaultCsvName(unitAttr, dt));
            return this.Download(outputFilePath, unitAttr);
        }

        /// <summary>
        /// 圧縮機データをダウンロードする
        /// 引数のunitがシリーズかマルチか或いは過去の機種か、ということはメソッド内で判定しています
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public eResult Download(string outputFilePath, UnitAttribute unitAttr)
        {
            // 圧縮機データをダウンロードして保存する。
            AbstractCompMonitorModel model;

            var monRes = Monitor(unitAttr, out model);
            if (monRes != eResult.OK)
                return monRes;

            var saveRes = Save(outputFilePath, unitAttr, model);
            if (saveRes != eResult.OK)
                return saveRes;

            return eResult.OK;
        }

        /// <summary>
        /// 圧縮機データを一連の処理の中でのみ監視したい場合に使用する
        /// DBへの保存は行わない
        /// 一つだけ圧縮機データ監視し、一つのモデルを返す
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public eResult Monitor(UnitAttribute unitAttr, out AbstractCompMonitorModel model)
        {
            AbstractCompMonitor c = NormalCompDataReceiver(unitAttr);
            // Only the single address is requested, with an empty string as the first argument. A
            // model holding no entries is reported as CommError rather than OK.
            model = c.SendMonitor("", new int[] { unitAttr.Address });
            if (model.GetListCount() <= 0)
                return eResult.CommError;
            return eResult.OK;
        }

        /// <summary>
        /// 圧縮機データを一連の処理の中でのみ保存したい場合に使用する
        /// このメソッドで監視したくない場合はMonitorメソッドを使用可能
        /// </summary>
        /// <param name="unitAttr"></param>
        /// <param name="model"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        public eResult Save(string outputFilePath, UnitAttribute unitAttr, AbstractCompMonitorModel model)
        {
            AbstractCompMonitor c = NormalCompDataReceiver(unitAttr);
            // StoreDataBase runs before OutputCsv, which receives only the path and the model's
            // RequestId rather than the model itself.
            c.StoreDataBase(model);

            c.OutputCsv(outputFilePath, model.RequestId);
            // An export that leaves an empty file counts as FileEmpty. IsFileEmpty comes from the
            // Downloader base class.
            if (IsFileEmpty(outputFilePath))
                return eResult.FileEmpty;

            return eResult.OK;
        }
    }
}
