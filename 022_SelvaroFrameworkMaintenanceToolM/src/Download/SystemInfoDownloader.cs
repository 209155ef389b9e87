/*
 * Collects system information for a set of unit addresses and exports it as CSV into a folder.
 * Save records the caller's details in a fresh SystemInfo. An Export keyed by that SystemInfo's
 * request ID then writes the files, and the result depends on whether the file Export reports back
 * has any content. DownloadSysInfoParams carries the application and OS details that Save writes.
 * The order matters: the request ID must exist before Save stores the details and before the
 * Export is built from it.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Selvaro.Framework.CommunicationEngine.Mnet;

    public class SystemInfoDownloader : Downloader
    {
        #region メンバ変数

        /// <summary>
        /// ライブラリ
        /// </summary>
        private SystemInfo m_lib;

        #endregion

        #region コンストラクタ

        public SystemInfoDownloader(MainteToolNetLibrary mtLib) : base(mtLib)
        {
            m_lib = new SystemInfo(mtLib);
        }

        #endregion

        #region publicメソッド

        public static string MakeDefaultMonitorName(DateTime dt)
        {
            // Delegates to SystemInfo so this default name matches the one SystemInfo itself
            // produces.
            return SystemInfo.MakeDefaultMonitorName(dt);
        }

        /// <summary>
        /// 監視、収集結果をファイルに出力
        /// </summary>
        /// <param name="outputDir">出力先ディレクトリ</param>
        /// <param name="dt">開始日時</param>
        /// <param name="targetAddresses">対象ユニットアドレス</param>
        /// <param name="param">出力に必要な各種情報</param>
        public eResult Save(
            string outputDir,
            DateTime dt,
            IEnumerable<int> targetAddresses,
            DownloadSysInfoParams param)
        {
            // Uses the default monitor name built from dt, then does the same work as the overload
            // below.
            return Save(outputDir, MakeDefaultMonitorName(dt), dt, targetAddresses, param);
        }

        /// <summary>
        /// 監視、収集結果をファイルに出力
        /// </summary>
        /// <param name="outputDir">出力先ディレクトリ</param>
        /// <param name="monitorName">監視名</param>
        /// <param name="dt">開始日時</param>
        /// <param name="targetAddresses">対象ユニットアドレス</param>
        /// <param name="param">出力に必要な各種情報</param>
        public eResult Save(
            string outputDir,
            string monitorName,
            DateTime dt,
            IEnumerable<int> targetAddresses,
            DownloadSysInfoParams param)
        {
            // ファイル出力を行うのは、出力のために集めた情報のみ
            SystemInfo info = new SystemInfo(m_mtLib);

            //操作モニタのRequestIDを生成し、MTNetLibrary情報をログファイル保存
            info.CreateRequestID();

            //収集情報を呼び出し側から渡された各種情報で上書き保存
            info.Save(monitorName, "", "", "", "",
                string.Format(tv.ewf(), param.AppVersion, param.AppDispVersion),
                param.OSVersion, param.AppOperateMode, targetAddresses);

            //出力ファイル名(返答用)
            string outputFile = "";

            // 上位部門、下位部門、ビル建物名、カテゴリは監視対象ユニット上記設定にかかわらず「すべて」で絞り込まない。
            // AddressOrderはすでに昇順のリストをもっているので、「0:接続している機器のアドレス順」
            // 対象ユニットのデータを出力先フォルダにCSVで出力
            Export exp = new Export(info.RequestID, m_mtLib, null);
            // Progress reports from the export are received and dropped.
            exp.ProgressChanged += delegate { };
            // ExportStart gets the same tv.ewg date as both start and end, and returns the written
            // file name through outputFile. If outputFile stays empty, the path checked below is
            // the folder itself, which IsFileEmpty counts as empty.
            exp.ExportStart(outputDir, monitorName, 0, DateTime.Parse(tv.ewg()), DateTime.Parse(tv.ewg()), ref outputFile);

            //ファイル出力に成功しているか
            if (IsFileEmpty(
                Path.Combine(
                outputDir, outputFile)))
            {
                // Returned both for a zero-length export and for one that produced no readable
                // file.
                return eResult.FileEmpty;
            }
            else
            {
                return eResult.OK;
            }
        }

        #endregion
    }

    /// <summary>
    /// システム情報のダウンロードで使用するパラメータ
    /// </summary>
    public class DownloadSysInfoParams
    {
        /// <summary>アプリケーション バージョン</summary>
        public string AppVersion { get; set; }
        /// <summary>アプリケーション 表示用バージョン</summary>
        public string AppDispVersion { get; set; }
        /// <summary>OSバージョン</summary>
        public string OSVersion { get; set; }
        /// <summary>動作状態</summary>
        public string AppOperateMode { get; set; }

        /// <summary>コンストラクタ</summary>
        public DownloadSysInfoParams(
            string appVer,
            string appDspVer,
            string osVer,
            string appOpeMode)
        {
            // Each value is stored exactly as given; nothing here checks for null or empty
            // strings.
            AppVersion = appVer;
            AppDispVersion = appDspVer;
            OSVersion = osVer;
            AppOperateMode = appOpeMode;
        }
    }
}
