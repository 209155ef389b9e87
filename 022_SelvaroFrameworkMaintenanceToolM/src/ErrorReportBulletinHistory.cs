/*
 * Requests the error history from the equipment through ErrorReportIF, turns each entry into
 * display text, and writes a report to a delimited text file. SendSettingMonitor reads the site
 * name and the error log, formats each entry, and looks up its code in an error-code table.
 * InitErrorCodeTable loads that table from a file beside the executing assembly, using a separate
 * file for units whose attribute reports IsG10. It keeps the table in _errorInfoTable until a
 * different file is needed. OutputText writes a model from SendSettingMonitor to a new numbered
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// エラー履歴速報のクラス
    /// </summary>
    public class ErrorReportBulletinHistory
    {
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// The most recently loaded table, named after the file path it came from;
        /// InitErrorCodeTable compares that name to decide whether to reload. It stays null until
        /// the first successful load.
        /// </summary>
        private DataTable _errorInfoTable;

        #region 初期化
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mtNetPack"></param>
        public ErrorReportBulletinHistory(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }
        #endregion

        #region 速報の要求
        /// <summary>
        /// エラー履歴速報要求を送信
        /// </summary>
        /// <returns>エラー履歴速報を格納したクラス/失敗したらnull</returns>
        public ErrorReportBulletinHistoryModel SendSettingMonitor()
        {
            // Any interface failure returns null instead of a partial model; the site name is read
            // first, then the log.
            ErrorReportBulletinHistoryModel model = new ErrorReportBulletinHistoryModel();

            //サイト名
            if (_mtNetPack.ErrorReportIF.MonText(out model.SiteName) == false)
            {
                //サイト名の取得に失敗
                return null;
            }

            //監視情報
            model.MonitorDateTime = DateTime.Now;

            //エラー履歴
            ErrorReportHistoryRecord[] records;
            // The monitoring time set just above comes from the local clock at request time, not
            // from the equipment.
            if (_mtNetPack.ErrorReportIF.MonErrorLog(out records) == false)
            {
                return null;
            }

            //エラー情報
            foreach (var record in records)
            {
                // Factory results become tv.NO_CONNECT. Any other result is written in binary,
                // padded to two digits, between tv.ERROR and tv.ERROR_END; for example, 1 gives 01
                // and 3 gives 11. When the code table cannot be loaded, ErrorContents stays null
                // and the text output leaves it empty.
                ErrorReportBulletinHistoryModel.Record rec = new ErrorReportBulletinHistoryModel.Record();

                //エラーの種類
                if (record.Result == ErrorReportResult.Factory)
                {
                    //工場エラー
                    rec.Result = tv.NO_CONNECT;
                }
                else
                {
                    //アドバンスエラー
                    rec.Result = tv.ERROR + Convert.ToString((int)record.Result, 2).PadLeft(2, '0') + tv.ERROR_END;
                }

                //シリアルNo
                rec.SerialNo = record.SerialNo.ToString(tv.D3);

                //アドレス
                rec.Address = record.Address.ToString(tv.D2);

                //エラーコード
                rec.ErrorCode = record.ErrorCode;

                //エラーコードテーブルを初期化
                if (InitErrorCodeTable(record.Address))
                {
                    //エラー内容を記入する
                    rec.ErrorContents = StringByErrorCode(record.ErrorCode);
                }

                //追加
                model.Records.Add(rec);
            }

            return model;
        }

        /// <summary>
        /// 記録クリア要求を送信
        /// </summary>
        /// <returns>true=成功/false=失敗</returns>
        public bool SendClear()
        {
            // Returns the interface's result directly; no local state is cleared.
            return _mtNetPack.ErrorReportIF.ClearErrorLog();
        }
        #endregion

        #region テキスト出力
        /// <summary>
        /// テキストファイルに出力する
        /// </summary>
        /// <param name="model">出力するエラー履歴速報の内容</param>
        /// <param name="delimiter">区切り文字</param>
        /// <returns>成功したらファイルパスを返す/失敗したらnull</returns>
        public string OutputText(ErrorReportBulletinHistoryModel model, string delimiter)
        {
            // ファイル名を決める
            int fileCount = 0;
            // Tries counter values from 0 upward and keeps the first name with no existing file;
            // if the name for 0 exists, 1 is tried next, and so on.
            string filepath = null;
            do
            {
                filepath = String.Format(tv.OUTPUT_ERROR, model.MonitorDateTime.ToString(tv.D_YYYY_MM_DD_HH_NN_SS), fileCount.ToString(tv.D4));
                fileCount++;
            } while (File.Exists(filepath));

            // ファイルに書き込む
            try
            {
                // The folder is created on first use. The four exception types caught below turn
                // the result into null, and any other exception propagates to the caller.
                Directory.CreateDirectory(Path.GetDirectoryName(filepath));

                using (StreamWriter writer = File.CreateText(filepath))
                {
                    //サイト情報
                    StringBuilder sb1 = new StringBuilder();
                    sb1.Append(tv.SITE).Append(delimiter);
                    sb1.Append(model.SiteName);
                    writer.WriteLine(sb1.ToString());

                    //監視日時
                    StringBuilder sb2 = new StringBuilder();
                    string monitorDateTime = "";
                    // BralefenCommon formats the date and time according to the English setting,
                    // and the two parts are joined by the space constant.
                    monitorDateTime = BralefenCommon.ToDateString(English.IsEnglish, model.MonitorDateTime) + DateString.SPACE + BralefenCommon.ToTimeString(English.IsEnglish, model.MonitorDateTime);
                    sb2.Append(tv.MON_DATE).Append(delimiter);
                    sb2.Append(monitorDateTime);
                    writer.WriteLine(sb2.ToString());
                    
                    //ヘッダ
                    StringBuilder sb3 = new StringBuilder();
                    sb3.Append(tv.KIND).Append(delimiter);
                    sb3.Append(tv.SERIAL_ADDR).Append(delimiter);
                    sb3.Append(tv.ERROR_CD).Append(delimiter);
                    sb3.Append(tv.CONTENTS);
                    writer.WriteLine(sb3.ToString());

                    //記録
                    foreach (var record in model.Records)
                    {
                        StringBuilder sb4 = new StringBuilder();
                        sb4.Append(record.Result).Append(delimiter); //種類
                        sb4.Append(record.SerialNo).Append(delimiter); //シリアル番号
                        sb4.Append(record.Address).Append(delimiter); //アドレス
                        // The error description fills the contents column of the header.
                        sb4.Append(record.ErrorCode).Append(delimiter); //エラーコード
                        sb4.Append(record.ErrorContents); //内容
                        writer.WriteLine(sb4.ToString());
                    }
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                // A failed write returns null instead of the path.
                filepath = null;
            }
            catch (System.IO.PathTooLongException)
            {
                filepath = null;
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                filepath = null;
            }
            catch (System.IO.IOException)
            {
                filepath = null;
            }
            
            return filepath;
        }
        #endregion

        #region エラーコードの参照
        /// <summary>
        /// 指定したアドレスのエラーコードテーブルを初期化する
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <returns>true:成功/false:失敗</returns>
        public bool InitErrorCodeTable(int adr)
        {
            try
            {
                // Any exception from here on, whether from the attribute lookup, the file or the
                // parsing in TableFromFile, returns false.
                UnitAttribute ua = _mtNetPack.UnitAttributeInfo[adr];
                
                // エラーコード参照用のファイル
                string path = Path.Combine(GetAppPath(), tv.ERROR_CD_FILE);

                if (ua.IsG10())
                {
                    path = Path.Combine(GetAppPath(), tv.ERROR_CD_FILE_G10);
                }

                // The table is reloaded only when this unit needs a different file; consecutive
                // units of the same kind reuse the cached table.
                if ((_errorInfoTable == null) || (path != _errorInfoTable.TableName))
                {
                    // ファイルからエラーコードテーブルを読み込む
                    _errorInfoTable = TableFromFile(path);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定したエラーコードに対応する文字列を返します
        /// </summary>
        /// <param name="cd">エラーコード</param>
        /// <returns>文字列</returns>
        private string StringByErrorCode(string cd)
        {
            // Rows are scanned sorted by the first column, and the first pattern that matches
            // returns the second column. Each '*' becomes '.', which matches exactly one
            // character, and the match is not anchored, so '1*0' matches '6100' through '100'. No
            // match gives an empty string.
            foreach (DataRow row in _errorInfoTable.Select("", _errorInfoTable.Columns[0].ColumnName))
            {
                string pattern = row[0].ToString().Replace('*', '.');

                if (Regex.IsMatch(cd, pattern, RegexOptions.Singleline))
                {
                    return row[1].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// ファイルから設定読み込む
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>エラーコードテーブル</returns>
        private DataTable TableFromFile(string path)
        {
            // The table is named after its path, which is what InitErrorCodeTable's cache check
            // compares against.
            DataTable table = new DataTable(path);
            using (FCReader reader = new FCReader(path))
            {
                bool flag = false;
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();

                    // Lines before either begin marker are skipped, and the first end marker of
                    // either kind stops reading, so only the first section of the file is loaded.
                    if (line == tv.EC_CTRL_BGN || line == tv.EC_MAIN_BGN)
                    {
                        flag = true;
                        continue;
                    }

                    if (line == tv.EC_CTRL_END)
                    {
                        break;
                    }

                    if (line == tv.EC_MAIN_END)
                    {
                        break;
                    }

                    if (!flag)
                    {
                        continue;
                    }

                    //「;」からコメント部分を削除
                    int commentIndex = line.IndexOf(tv.SEMICORON);
                    // Text from the first tv.SEMICORON onward is removed only when that marker
                    // sits past the first character.
                    if (commentIndex > 0)
                    {
                        line = line.Substring(0, commentIndex);
                    }

                    //空白行はスキップ
                    if (line.Trim() == "")
                    {
                        continue;
                    }

                    // Fields are split on commas, trimmed, and unwrapped when both ends equal
                    // tv.CTR_QOT; a comma inside such a wrapped field still splits it. Columns are
                    // added as rows get wider, so the table has as many columns as its widest row.
                    string[] str = line.Split(',');
                    for (int i = 0; i < str.Length; i++)
                    {
                        str[i] = str[i].Trim();
                        if (str[i].Substring(0, 1) == tv.CTR_QOT && str[i].Substring(str[i].Length - 1, 1) == tv.CTR_QOT)
                        {
                            str[i] = str[i].Substring(1, str[i].Length - 2);
                        }
                        if (i > table.Columns.Count - 1)
                        {
                            table.Columns.Add();
                        }
                    }
                    table.Rows.Add(str);
                }
            }
            return table;
        }
        #endregion
        #region 共通関数
        /// <summary>
        /// 実行プログラムの置いてあるフォルダを取得するメソッド
        /// </summary>
        /// <returns></returns>
        public string GetAppPath()
        {
            // Error-code files are looked up next to the executing assembly, not in the working
            // directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        #endregion
    }

    /// <summary>
    /// エラー履歴速報のモデル
    /// </summary>
    public class ErrorReportBulletinHistoryModel
    {
        /// <summary>サイト名</summary>
        public string SiteName;
        /// <summary>監視日時</summary>
        public DateTime MonitorDateTime;
        /// <summary>エラー履歴の記録</summary>
        public List<Record> Records = new List<Record>();

        /// <summary>
        /// エラー履歴の記録
        /// </summary>
        public class Record
        {
            /// <summary>シリアルNo</summary>
            public string SerialNo;
            /// <summary>アドレス</summary>
            public string Address;
            /// <summary>エラーコード</summary>
            public string ErrorCode;
            /// <summary>種類</summary>
            public string Result;
            /// <summary>エラーコードに対応する内容</summary>
            public string ErrorContents;
        }
    }
}
