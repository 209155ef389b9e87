/*
 * Collects monitor records for a dialog and packs the current log files into an MTLZ archive.
 * GetMonInfo reads the records of one monitor type through the database manager of the injected
 * library and copies four fields from each record into a dialog model. SaveMTLZFile first deletes
 * the oldest archive in the target folder if the count limit is reached. It then copies the
 * current-generation logs into a new temporary folder, zips that folder with the library's
 * encoding, compression level, error action and password settings, and deletes the temporary
 * folder. Both static helpers catch every exception and write it to the shared process log, so a
 * constructor must have run once before they are called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// モニタ終了ダイアログ(MonitorFinishDialog.cs)クラス
    /// WF_10_1_1767_01
    /// チェネジ・リクエスト_サポートツールバグ改修
    /// </summary>
    public class MonitorFinishDialog
    {
        private MainteToolNetLibrary _mtNetPack;                                        // ネット接続ライブラリインスタンス
        /// <summary>
        /// This field is static but is only assigned by the constructor, so the catch blocks in the
        /// static methods depend on an instance having been created first.
        /// </summary>
        private static ILogOutput _processLog;                                          // 処理ログ出力インスタンス

        /// <summary>
        /// モニタの種類列挙体
        /// </summary>
        public enum MonitorTypeEnum
        {
            /// 運転状態モニタリング
            OperationStatusMonitor                      = 0,
            /// 異常発生前履歴
            BeforeErrorOccurred                         = 1,
            /// システム情報
            SystemInformation                           = 2
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MonitorFinishDialog(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
            _processLog = LogManager.GetLogOutputInstance(LogType.Process);
        }

        /// <summary>
        /// モニタ情報を取得する
        /// </summary>
        /// <returns></returns>
        public MonitorFinishDialogModel[] GetMonInfo(MonitorTypeEnum monType)
        {
            List<MonitorFinishDialogModel> monInfo = new List<MonitorFinishDialogModel>();

            // The filter is the enum member's name as text, so SystemInformation is passed as
            // "SystemInformation". The order of the returned models follows GetAll, and when there
            // are no matching records the method returns an empty array.
            foreach (MonitorInfoModel m in _mtNetPack.DBManager.MonitorInfo.GetAll(Enum.GetName(typeof(MonitorTypeEnum), monType)))
            {
                MonitorFinishDialogModel model = new MonitorFinishDialogModel();

                model.RequestID = m.RequestID;
                model.Areaname = m.AreaName;
                model.CustomerName = m.CustomerName;
                model.SystemName = m.AcSystemName;

                monInfo.Add(model);
            }

            return monInfo.ToArray();
        }

        /// <summary>
        /// MTLZ形式でファイルを保存する
        /// </summary>
        /// <param name="dstDir"></param>
        public static string SaveMTLZFile(string dstDir, string monitorName)
        {
            try
            {
                // Pruning happens before the new archive is written, so the folder ends up with at
                // most the limit of matching files once the save succeeds.
                RemoveOldestMtlzFile(dstDir);

                string tmpDirPath = BralefenFile.MakeTemporaryDirectory(MainteToolNetLibraryConst.TEMP_DIR_PATH_FORMAT);

                //ログファイルを取得し、一時ディレクトリに保存する
                foreach (string logFilePath in LogManager.GetCurrentGenerationLogFilePathList())
                {
                    string destFilePath = Path.Combine(tmpDirPath, Path.GetFileName(logFilePath));
                    // Two log paths with the same file name make the second File.Copy throw,
                    // because overwrite is not allowed, and the method then ends in the catch and
                    // returns null.
                    File.Copy(logFilePath, destFilePath);
                }

                //保存先のファイルパス
                string savedpath = Path.Combine(dstDir, string.Format(MainteToolNetLibraryConst.MONITOR_MTLZ_FILE_FORMAT, monitorName));

                // The whole temporary folder is zipped, so it holds only the log copies made just
                // above.
                string filesDirPath = tmpDirPath;
                //圧縮処理
                using (ZipFile zip = new ZipFile())
                {
                    //日本語文字列のファイル名でエラーにならないようにする
                    zip.ProvisionalAlternateEncoding = Encoding.GetEncoding(MainteToolNetLibraryConst.MTLZ_FILE_ENCODE);
                    zip.CompressionLevel = MainteToolNetLibraryConst.COMPRESSION_LEVEL;
                    zip.ZipErrorAction = MainteToolNetLibraryConst.ERROR_ACTION;
                    // Setting the password before AddDirectory makes it apply to every entry that
                    // is added.
                    zip.Password = MainteToolNetLibraryConst.MTLZ_FILE_PASSWORD;

                    //圧縮対象ファイルの追加
                    zip.AddDirectory(filesDirPath);

                    //MTLZファイルの保存
                    zip.Save(savedpath);
                }
                //引数で指定したディレクトリを消す
                Directory.Delete(tmpDirPath, true);

                //作成したMTLZファイルのパスを返す
                return savedpath;
            }
            catch
            {
                _processLog.OutputLog(
                    string.Format(
                        CreateZip_0002.s,
                        new object[] {
                        }
                    )
                );

                // A null return is how the caller learns that some step failed, since the
                // exception itself is only logged.
                return null;
            }
        }

        /// <summary>
        /// 保存対象のディレクトリ内に別名保存でできる上限数を超えるとき、最古の作成日のファイルを削除する
        /// </summary>
        /// <param name="targetDirPath"></param>
        private static void RemoveOldestMtlzFile(string targetDirPath)
        {
            try
            {
                // Only files matching the search pattern are counted, and subfolders are not
                // searched.
                string[] mtlzFileFullPath = Directory.GetFiles(targetDirPath, MainteToolNetLibraryConst.SEARCH_MTLZ_FILE_AFTER_2_LAST_NUM, SearchOption.TopDirectoryOnly);

                //MTLZファイルが上限数に達していないとき何もしない
                if (mtlzFileFullPath.Length < MainteToolNetLibraryConst.MAX_MTLZ_FILE_COUNT)
                {
                    return;
                }

                // The first path is the starting candidate, so the loop only replaces it when a
                // strictly earlier creation time is found.
                string oldestMtlzFile = mtlzFileFullPath[0];

                //最古の作成日のファイルを探索し、探索結果を格納
                foreach (string f in mtlzFileFullPath)
                {
                    DateTime oldestCreationTime = File.GetCreationTime(oldestMtlzFile);
                    DateTime recentCreationTime = File.GetCreationTime(f);

                    //探索中のMTLZファイルの作成日の方が前だったら格納する変数を変更
                    if (DateTime.Compare(oldestCreationTime, recentCreationTime) > 0)
                    {
                        oldestMtlzFile = f;
                    }
                }
                //格納されている最古のMTLZファイルを削除
                File.Delete(oldestMtlzFile);
            }
            catch
            {
                // Failures here are logged and swallowed, so SaveMTLZFile still goes on to create
                // the new archive.
                _processLog.OutputLog(
                    string.Format(
                        RemoveOldestMtlzFile_0002.s,
                        new object[] {
                        }
                    )
                );
            }
        }
    }
}
