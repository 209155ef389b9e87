/*
 * Collects a list of request numbers from a data server over HTTP and turns each into a six-column
 * row of comment, detail time and collection begin/finish times. It then shows the rows in a
 * result dialog and returns the file names the dialog holds when the user confirms. ExecCollection
 * drives the sequence: it reads the initial settings, calls CollectList, shows the dialog and
 * calls RemoveTempFiles. CollectList calls GetRequestIdList once, then GetDetail and GetTime for
 * each request number. GetTime chains MakeTime, PostXml and ResponseTime. Every failure becomes a
 * message box plus false or an empty ArrayList, so callers only ever see an empty or a non-empty
 * result. The server address, port and password come from static fields on Common.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace StorageServer
{
    /// <summary>
    /// データ収集に関するクラスです。
    /// </summary>
    public class DataCollection
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public DataCollection()
        {
        }


        /// <summary>
        /// データ収集を行うプロシージャです。
        /// </summary>
        /// <param name="bCollectionKind">true:手動収集、false:完了通知による自動収集</param>
        /// <returns>収集したファイル名の配列：成功、空の配列：失敗</returns>
        public ArrayList ExecCollection(bool bCollectionKind)
        {
            // Any exception in the whole sequence lands in the catch below, so the caller never
            // receives an exception, only an empty list.
            try
            {
                Common objCommon = new Common();

                // 初期設定情報を読み込む
                if (!objCommon.ReadInitSetting())
                {
                    // Returns before any collection starts, so no temp-file cleanup is done on
                    // this path.
                    return new ArrayList();
                }

                // キャプチャリスト作成処理
                ArrayList arrCollectList = new ArrayList();
                // The dialog object is created up front but is only shown if CollectList succeeds.
                FrmCollectionResult objFrmCollectionResult = new FrmCollectionResult();

                if (!CollectList(ref arrCollectList))
                {
                    // A failed list build returns without deleting temp files, unlike the dialog
                    // paths below.
                    return new ArrayList();
                }
                else
                {
                    // 結果画面表示
                    objFrmCollectionResult.ShowDlg(bCollectionKind, arrCollectList);

                    // 結果画面がキャンセルだったら
                    if (objFrmCollectionResult.DialogResult == DialogResult.Cancel)
                    {
                        // TEMPファイルを削除
                        this.RemoveTempFiles();
                        // The result of RemoveTempFiles is ignored here; the collection is failed
                        // either way because the user cancelled.
                        return new ArrayList();
                    }
                    // 結果画面がOKだったら
                    else if (objFrmCollectionResult.DialogResult == DialogResult.OK)
                    {
                        // TEMPファイルの削除に失敗したら
                        if (!this.RemoveTempFiles())
                        {
                            // On OK, a failed cleanup turns the whole collection into a failure,
                            // even though the dialog already produced file names.
                            return new ArrayList();
                        }

                        // Hands back the dialog's own list field rather than building a new list.
                        return objFrmCollectionResult.m_lstMtdxFileName;
                    }

                    // TEMPファイルを削除
                    this.RemoveTempFiles();
                    // Any DialogResult other than OK or Cancel is treated like a cancel: temp
                    // files are removed and the result is empty.
                    return new ArrayList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_ExecCollection_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // TEMPファイルを削除
                this.RemoveTempFiles();
                // If cleanup also fails, RemoveTempFiles shows its own message box, so the user
                // can see two in a row.
                return new ArrayList();
            }
        }

        /// <summary>
        /// データサーバからリクエスト番号情報（コメント付き）を作成するプロシージャです。
        /// </summary>
        /// <param name="arrCollectList">情報取得結果を返すパラメータ配列</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool CollectList(ref ArrayList arrCollectList)
        {
            try
            {
                Common objCommon = new Common();
                ArrayList arrRequestList = new ArrayList();	// リクエスト番号リストコレクション
                string strComment = "";     // コメント
                string strDetailTime = "";  // 詳細情報の日時
                string strBeginTime = "";   // 収集開始日時
                string strFinTime = "";     // 収集終了日時
                string strCotange = "";     // 収集期間
                // This first allocation is replaced on every loop pass; it only matters if the
                // list is empty.
                string[] strRow = new string[6];

                // リクエスト番号リストをセット
                if (!GetRequestIdList(ref arrRequestList))
                {
                    return false;
                }
                // The first failure aborts the whole build and returns false, even though rows
                // added so far stay in arrCollectList; ExecCollection then discards the list.
                for (int iCnt = 0; iCnt <= arrRequestList.Count - 1; iCnt++)
                {
                    // コメントをセット
                    if (!objCommon.GetDetail(arrRequestList[iCnt].ToString(), ref strComment, ref strDetailTime))
                    {
                        return false;
                    }

                    // 収集開始日時、収集終了日時をセット
                    if (!GetTime(arrRequestList[iCnt].ToString(), ref strBeginTime, ref strFinTime))
                    {
                        return false;
                    }

                    // リクエスト番号情報を１行分追加
                    strRow = new string[6];
                    // With both times unknown this gives "? --> ?", since ResponseTime substitutes
                    // "?" for missing values.
                    strCotange = strBeginTime + " --> " + strFinTime;
                    // Column order is 0 request number, 1 comment, 2 begin-to-finish range, 3
                    // detail time, 4 begin time, 5 finish time. Array.SetValue on a string[]
                    // throws if the list element is not a string, which the catch turns into
                    // false.
                    strRow.SetValue(arrRequestList[iCnt], 0);
                    strRow.SetValue(strComment, 1);
                    strRow.SetValue(strCotange, 2);
                    strRow.SetValue(strDetailTime, 3);
                    strRow.SetValue(strBeginTime, 4);
                    strRow.SetValue(strFinTime, 5);

                    arrCollectList.Add(strRow);
                }
                // An empty request list still succeeds, producing zero rows.
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_CollectList_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
        }

        /// <summary>
        /// データサーバに問い合わせてリクエスト番号一覧を作成するプロシージャです。
        /// </summary>
        /// <param name="arrRequestList">収集済みリクエスト番号を返すパラメータ配列</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool GetRequestIdList(ref ArrayList arrRequestList)
        {
            try
            {
                Common objCommon = new Common();

                string strRequestXML = "";  // リクエストXML
                string strResponseXML = ""; // レスポンスXML
                string strPostUrl = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strHttpMsg = My.Resources.Resources.Common_GetRequestIdList_Msg; // HTTP通信時表示用メッセージ

                // リクエストXML作成
                if (!objCommon.MakeRequestIdList(ref strRequestXML))
                {
                    return false;
                }

                // HTTP通信
                if (!objCommon.PostXml(strHttpMsg, strPostUrl, strRequestXML, ref strResponseXML))
                {
                    return false;
                }

                // 通信成功
                if (!objCommon.ResponseRequestList(strResponseXML, ref arrRequestList))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.Common_GetRequestIdList_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
        }

        /// <summary>
        /// データサーバに問い合わせて収集開始日時、収集終了日時を取得するプロシージャです。
        /// </summary>
        /// <param name="strRequestID">リクエスト番号</param>
        /// <param name="strBeginTime">取得した収集開始日時を返すパラメータ</param>
        /// <param name="strFinTime">取得した収集終了日時を返すパラメータ</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool GetTime(string strRequestID, ref string strBeginTime, ref string strFinTime)
        {
            try
            {
                Common objCommon = new Common();
                string strRequestXML = "";  // リクエストXML
                string strResponseXML = ""; // レスポンスXML
                string strPostUrl = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                string strHttpMsg = My.Resources.Resources.DataCollection_GetTime_Msg;	// HTTP通信時表示用メッセージ

                // リクエストXML作成
                if (!this.MakeTime(strRequestID, ref strRequestXML))
                {
                    return false;
                }

                // HTTP通信
                if (!objCommon.PostXml(strHttpMsg, strPostUrl, strRequestXML, ref strResponseXML))
                {
                    return false;
                }

                // 通信成功
                if (!this.ResponseTime(strResponseXML, strRequestID, ref strBeginTime, ref strFinTime))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_GetTime_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
        }

        /// <summary>
        /// 収集開始日時、収集終了日時取得アクセス用のXMLを作成するプロシージャです。
        /// </summary>
        /// <param name="strRequestID">リクエスト番号</param>
        /// <param name="strTimeXml">XMLを返すパラメータ</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool MakeTime(string strRequestID, ref string strTimeXml)
        {
            // Created outside the try so that the catch can still close the XML writer.
            StringWriter objXmlString = new SJISStringWriter();
            XmlTextWriter objXmlSw = new XmlTextWriter(objXmlString);

            try
            {
                objXmlSw.WriteStartDocument();
                // Builds command(mode=comp_info, passwd) > comp_info > inform_seq, with cmdtype
                // "get", num "1", the request number as csv_dir, and "?" for begin_time and
                // fin_time.
                objXmlSw.WriteStartElement("command");
                objXmlSw.WriteAttributeString("mode", "comp_info");
                objXmlSw.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);
                objXmlSw.WriteStartElement("comp_info");
                objXmlSw.WriteStartElement("inform_seq");
                objXmlSw.WriteAttributeString("cmdtype", "get");
                objXmlSw.WriteAttributeString("num", "1");
                objXmlSw.WriteAttributeString("csv_dir", strRequestID);
                objXmlSw.WriteAttributeString("begin_time", "?");
                objXmlSw.WriteAttributeString("fin_time", "?");
                // Only inform_seq is closed explicitly; WriteEndDocument closes the still-open
                // comp_info and command elements.
                objXmlSw.WriteEndElement();
                objXmlSw.WriteEndDocument();

                // Closing flushes the writer, so ToString below sees the complete document.
                objXmlSw.Close();

                strTimeXml = objXmlString.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_MakeTime_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // On failure strTimeXml keeps whatever value the caller passed in.
                objXmlSw.Close();

                return false;
            }

            return true;
        }

        /// <summary>
        /// 収集開始日時、収集終了日時取得アクセスの結果を解析するプロシージャです。
        /// </summary>
        /// <param name="strRes">通信結果XML</param>
        /// <param name="strRequestID">リクエスト番号</param>
        /// <param name="strBeginTime">取得した収集開始日時を返すパラメータ</param>
        /// <param name="strFinTime">取得した収集終了日時を返すパラメータ</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool ResponseTime(string strRes, string strRequestID, ref string strBeginTime, ref string strFinTime)
        {
            try
            {
                Common objCommon = new Common();
                XmlDocument objXmlDoc = new XmlDocument();


                // PostResultが成功かどうか
                if (!objCommon.CheckResponse(strRes, My.Resources.Resources.DataCollection_ResponseTime_Err, ref objXmlDoc))
                {
                    return false;
                }

                // 通信結果XMLパース
                objXmlDoc.LoadXml(strRes);

                // 通信結果XMLのcommentを解析
                XmlNodeList xnLis = objXmlDoc.SelectNodes("/response/comment/inform_seq");
                // Reset first so the caller's previous values cannot survive a response with no
                // matching nodes.
                strBeginTime = "";
                strFinTime = "";
                // If several inform_seq nodes match, the last one wins; if none match, both stay
                // empty and become "?" below.
                foreach (XmlNode xnListCommentInformSeq in xnLis)
                {
                    // GetNamedItem returns null when an attribute is absent, so reading Value
                    // throws; the catch then reports the error and returns false.
                    strBeginTime = xnListCommentInformSeq.Attributes.GetNamedItem("begin_time").Value;
                    strFinTime = xnListCommentInformSeq.Attributes.GetNamedItem("fin_time").Value;
                }

                // 該当情報が無い場合、「?」をセット。
                if (string.IsNullOrEmpty(strBeginTime))
                {
                    strBeginTime = "?";
                }
                if (string.IsNullOrEmpty(strFinTime))
                {
                    strFinTime = "?";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_ResponseTime_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// TEMPファイルを削除するプロシージャです。
        /// </summary>
        /// <returns>true：成功、false：失敗</returns>
        private bool RemoveTempFiles()
        {
            try
            {
                // Only files directly under csv_tmp in the application folder are listed; a
                // missing folder throws and yields false.
                string[] strFiles = Directory.GetFiles(Application.StartupPath + @"\csv_tmp\");

                // tempファイルを削除
                for (int i = 0; i < strFiles.Length; i++)
                {
                    // The first delete that throws stops the loop; files deleted before it stay
                    // deleted.
                    File.Delete(strFiles[i]);
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(My.Resources.Resources.DataCollection_RemoveTempFiles_Err + "\r\n" + ex.Message, My.Resources.Resources.ErrTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
        }
    }
}
