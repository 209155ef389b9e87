/*
 * Manually starts data collection on a logger reached over HTTP at data_logger.cgi.
 * ExecMonitorInput loads settings, asks the logger for its free space (turned into a recordable
 * time) and for its clock, and pushes the PC clock to the logger when the reported time begins
 * with "-". It then shows an input dialog; on OK it sends the request ID, name, comment and
 * mtdx.opt text, and runs the measurement on a second thread while the UI waits. Each exchange
 * follows the same chain: a Make* method builds an XML command, Common.PostXml posts it, and a
 * Response* method checks the reply through Common.CheckResponse. Every command takes its host,
 * port and password from static fields of Common. Failures are shown in message boxes and returned
 * as false or -1 instead of being rethrown.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using StorageServer.My.Resources;

namespace StorageServer
{
    /// <summary>
    /// The class has no fields; each method makes its own Common instances, so the only state the
    /// calls share is Common's static settings.
    /// </summary>
    public class StartDataCollection
    {
        //--功能　　　　：手動でデータ収集を開始
        //--引数　　　　：
        //--　　　　　　 strRequestID　　 …依頼ID
        //--戻り値　　　：
        //--−１：異常終了
        //-- 0：表示の終了
        //-- 3：データ収集の開始（正常終了）
        public int ExecMonitorInput(string strRequestID)
        {
            // Return values as the code sets them: Cancel on the input dialog gives 3, OK gives
            // frmData.m_iRtnCode after the run, any other dialog result gives 0, and any failed
            // step or exception gives -1.
            int functionReturnValue = 0;
            try
            {
                // The settings are read before anything else, because every later helper builds
                // its URL and password from Common's static fields.
                Common objCom = new Common();
                if (!objCom.ReadInitSetting())
                {
                    functionReturnValue = -1;
                    return functionReturnValue;
                }

                string strCollectableTime = "";
                string strPCTime = "";
                string strLoggerTime = "";
                // Both forms are created up front, but frmData is used only on the OK path.
                FrmMonitorInput frmMInput = new FrmMonitorInput();
                FrmTestDataStatus frmData = new FrmTestDataStatus();
                string strBukkenName = "";
                string strComment = "";
                string strBeginTime = "";
                string strFinTime = "";
                string strMtdxOpt = "";

                //計測可能時間を取得
                if (!GetCollectableTime(ref strCollectableTime))
                {
                    functionReturnValue = -1;
                    return functionReturnValue;
                }

                //PC時刻,ロガー時刻の取得
                strPCTime = DateAndTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                // The PC time string is taken before the logger is queried, so the two labels show
                // times taken moments apart.
                if (!GetLoggerTime(ref strLoggerTime))
                {
                    functionReturnValue = -1;
                    return functionReturnValue;
                }
                //ロガーの時刻が取得できない場合、PCの時刻をロガーにセット
                if (strLoggerTime.Substring(0, 1).Equals("-"))
                {
                    if (!SetLoggerTime())
                    {
                        functionReturnValue = -1;
                        return functionReturnValue;
                    }

                    // After a successful clock set, the dialog shows the PC time as the logger
                    // time; the logger is not queried again.
                    strLoggerTime = strPCTime;
                }

                //入力フォーム初期処理
                frmMInput.lblPCTime.Text = strPCTime;
                frmMInput.lblDSTime.Text = strLoggerTime;
                frmMInput.txtRequestID.Text = strRequestID;
                frmMInput.lblCollectableTime.Text = strCollectableTime;
                // ShowDialog blocks until the user closes the input form, so DialogResult is final
                // when it is checked below.
                frmMInput.ShowDialog();

                if (frmMInput.DialogResult == DialogResult.Cancel)
                {
                    // Cancel returns 3 here, before any detail is sent to the logger.
                    functionReturnValue = 3;
                    return functionReturnValue;
                }

                if (frmMInput.DialogResult == DialogResult.OK)
                {
                    strBukkenName = frmMInput.txtBukken.Text;
                    strComment = frmMInput.txtComment.Text;
                    // The begin time is built by late-bound VB concatenation of the six combo
                    // selections as year/month/day hour:minute:second; no padding or validation is
                    // applied, so the items' text appears exactly as stored. The finish time on
                    // the next line is built the same way.
                    strBeginTime = Conversions.ToString(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(frmMInput.cbBeginYear.SelectedItem, "/"), frmMInput.cbBeginMonth.SelectedItem), "/"), frmMInput.cbBeginDay.SelectedItem), " "), frmMInput.cbBeginHour.SelectedItem), ":"), frmMInput.cbBeginMinute.SelectedItem), ":"), frmMInput.cbBeginSecond.SelectedItem));
                    strFinTime = Conversions.ToString(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(Operators.AddObject(frmMInput.cbFinYear.SelectedItem, "/"), frmMInput.cbFinMonth.SelectedItem), "/"), frmMInput.cbFinDay.SelectedItem), " "), frmMInput.cbFinHour.SelectedItem), ":"), frmMInput.cbFinMinute.SelectedItem), ":"), frmMInput.cbFinSecond.SelectedItem));

                    //mtdx.optの取得
                    if (!objCom.GetMtdxOpt(strRequestID, ref strMtdxOpt))
                    {
                        // The mtdx.opt text for this request ID is needed because MakeDetail sends
                        // it as the body of the inform_csv element. If it cannot be read, the
                        // method stops before anything is sent.
                        functionReturnValue = -1;
                        return functionReturnValue;
                    }

                    //詳細設定
                    if (!SetDetail(strRequestID, ref strBukkenName, ref strComment, strMtdxOpt))
                    {
                        // A failed SetDetail stops here with -1, so neither the detail form nor
                        // the measurement is shown.
                        functionReturnValue = -1;
                        return functionReturnValue;
                    }

                    //フォームにパラメータを渡す
                    FrmDetail frmView = new FrmDetail();
                    // FrmDetail only displays what was sent. Its dialog result is never examined,
                    // so closing it in any way goes on to the measurement.
                    frmView.lblRequestId.Text = strRequestID;
                    frmView.lblBukkenName.Text = strBukkenName;
                    frmView.lblComment.Text = strComment;
                    frmView.lblBeginTime.Text = strBeginTime;
                    frmView.lblFinTime.Text = strFinTime;
                    frmView.ShowDialog();

                    //計測フォームの表示
                    frmData.ShowDlg(strRequestID, strBukkenName, strComment, strBeginTime, strFinTime);

                    //計測の実施
                    Thread thrRunner = new Thread(new ThreadStart(frmData.StartTestData));
                    // The thread is a foreground thread and is joined at once. This method
                    // therefore waits until StartTestData returns, and m_iRtnCode is read only
                    // after the run has finished.
                    thrRunner.IsBackground = false;
                    thrRunner.Start();
                    thrRunner.Join();

                    //結果表示の更新
                    if (frmData.m_iRtnCode < 0)
                    {
                        // A negative code is shown raw in a message box before the status label
                        // switches to the NG text.
                        MessageBox.Show("Return: " + frmData.m_iRtnCode.ToString());
                        frmData.lblTestDataStatus.Text = Resources.FrmTestDataStatus_lblNG;
                    }
                    else
                    {
                        frmData.lblTestDataStatus.Text = Resources.FrmTestDataStatus_lblOK;
                    }
                    // The OK button is enabled only after the result label is set, so the user can
                    // acknowledge only a finished run.
                    frmData.btnOK.Enabled = true;

                    //ユーザのボタン押下待ち
                    do
                    {
                        // This busy loop keeps pumping window messages, with no sleep, until
                        // frmData sets m_bEndFlg to true. Only then is the measurement code
                        // returned.
                        Application.DoEvents();
                    }
                    while (frmData.m_bEndFlg == false);
                    //計測開始の戻り値
                    functionReturnValue = frmData.m_iRtnCode;
                }
                else
                {
                    // Reached when the input dialog closed with neither OK nor Cancel.
                    functionReturnValue = 0;
                }
            }
            catch (Exception ex)
            {
                // The ProjectData calls set and then clear the VB Err state around the message.
                // The error never reaches the caller; it becomes -1.
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_ExecMonitorInput_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                functionReturnValue = -1;
                ProjectData.ClearProjectError();
            }
            return functionReturnValue;
        }
        //--機能　　　　：計測可能時間を表示（GetCollectableTime()）
        //--引数　　　　：strCollectableTime　…計測可能時間が格納
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool GetCollectableTime(ref string strCollectableTime)
        {
            // Runs three steps in order: build the request, post it, parse the reply into a text
            // such as "4h10m0s". The first step that fails makes the method return false; an
            // exception shows its own message and also returns false.
            bool functionReturnValue = false;

            //送信XMLを格納する文字列変数
            string strSendTxt = "";
            //受信したXMLを格納する文字列変数
            string strResTxt = "";
            //ロガー情報の取得
            string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
            //ロガー情報取得の失敗時
            string strErrFunction = Resources.StartDataCollection_ResponseCollectableTime_Msg;

            try
            {
                //送信XMLの作成
                if (!MakeCollectableTime(ref strSendTxt))
                {
                    // MakeCollectableTime has already shown its own message when it returns false.
                    return functionReturnValue;
                }
                //XmlHTTPを初期化
                Common objCom = new Common();
                //送信XMLを使用してHTTP通信を開始
                if (!objCom.PostXml(strErrFunction, strURL, strSendTxt, ref strResTxt))
                {
                    return functionReturnValue;
                }

                //受信XMLの解析
                if (!ResponseCollectableTime(strResTxt, ref strCollectableTime))
                {
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_GetCollectableTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：計測開始の情報設定（SetDetail()）
        //--引数　　　　：strRequestId　　　　 …依頼ID
        //--　　　　　　：strBukkenName        …物件名
        //--　　　　　　：strComment           …備考欄
        //--　　　　　　：strMtdxOpt           …mtdx.optに記載されている色々なオプション
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        public bool SetDetail(string strRequestId, ref string strBukkenName, ref string strComment, string strMtdxOpt)
        {
            bool functionReturnValue = false;
            //送信XMLを格納する文字列変数
            string strSendTxt = "";
            //受信したXMLを格納する文字列変数
            string strResTxt = "";
            //ロガー情報の取得
            string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
            //ロガー情報取得の失敗時
            string strErrFunction = Resources.StartDataCollection_SetDetail_Msg;

            //送信XMLの作成
            try
            {
                if (!MakeDetail(strRequestId, strBukkenName, strComment, strMtdxOpt, ref strSendTxt))
                {
                    return functionReturnValue;
                }

                //XmlHTTPを初期化
                Common objCom = new Common();
                //送信XMLを使用してHTTP通信を開始
                if (!objCom.PostXml(strErrFunction, strURL, strSendTxt, ref strResTxt))
                {
                    return functionReturnValue;
                }

                //受信XMLの解析
                if (!ResponseDetail(strResTxt))
                {
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_SetDetail_Err + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：送信XMLの作成（MakeCollectableTime()）
        //--引数　　　　：strTxt(送信XML用の文字列変数)
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool MakeCollectableTime(ref string strTxt)
        {
            // Builds `<command mode="comp_info" passwd=...><comp_info><inform_seq cmdtype="get"
            // num="1" available_size="?"/></comp_info></command>`. The encoding named in the XML
            // declaration comes from the SJISStringWriter's Encoding.
            bool functionReturnValue = false;

            //文字コードをShift-JISに設定
            StringWriter objSw = new SJISStringWriter();

            //XMLを書き込む変数を宣言 
            XmlTextWriter objXmlTW = new XmlTextWriter(objSw);

            try
            {
                //XMLプロセス命令を書き込む
                objXmlTW.WriteStartDocument();

                //要素を書き込む
                objXmlTW.WriteStartElement("command");

                //属性を書き込む
                objXmlTW.WriteAttributeString("mode", "comp_info");
                objXmlTW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                //要素を書き込む
                objXmlTW.WriteStartElement("comp_info");

                //要素を書き込む
                objXmlTW.WriteStartElement("inform_seq");

                //属性を書き込む
                objXmlTW.WriteAttributeString("cmdtype", "get");
                objXmlTW.WriteAttributeString("num", "1");
                // The "?" value asks for available_size, the same attribute that
                // ResponseCollectableTime later reads back from the reply's inform_seq node.
                objXmlTW.WriteAttributeString("available_size", "?");

                // This closes only inform_seq; WriteEndDocument then closes comp_info and command,
                // which are still open.
                objXmlTW.WriteEndElement();

                objXmlTW.WriteEndDocument();

                //XMLをクローズ
                objXmlTW.Close();

                // Close flushes everything into objSw, whose text can still be read after it is
                // closed.
                strTxt = objSw.ToString();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_MakeCollectableTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The writer is closed on the error path as well, and strTxt is left unchanged.
                objXmlTW.Close();
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：計測可能時間表示用の受信XMLの解析（ResponseCollectableTime()）
        //--引数　　　　：strRes(受信XML用の文字列変数) strCollectableTime…計測可能時間が格納
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool ResponseCollectableTime(string strRes, ref string strCollectableTime)
        {
            // Turns the logger's free space into hours, minutes and seconds, using the
            // bytes-per-second and fixed-item counts held in Common. The result is written into
            // strCollectableTime only when the method succeeds.
            bool functionReturnValue = false;
            try
            {
                //受信したXMLを格納する変数
                XmlDocument objXmlDoc = new XmlDocument();
                //空き容量
                string strCanDe = "";
                //秒数
                string strsec = "";
                string strI1 = "";
                string strI2 = "";

                long lngTsec = 0;
                Common objCom = new Common();
                //受信したXMLの解析でエラー発生
                if (!objCom.CheckResponse(strRes, Resources.StartDataCollection_ResponseCollectableTime_Err, ref objXmlDoc))
                {
                    return functionReturnValue;
                }
                // The reply is parsed again into the same document after CheckResponse has
                // accepted it.
                objXmlDoc.LoadXml(strRes);

                //空き容量の取得
                XmlNodeList objList = objXmlDoc.SelectNodes("/response/comment/inform_seq");
                // If several inform_seq nodes match, the last one wins. If none match, strCanDe
                // stays empty, long.Parse throws below, and the method returns false, unless the
                // empty-setting branch is taken.
                foreach (XmlNode node in objList)
                {
                    // A node without available_size makes GetNamedItem return null, and .Value
                    // then throws into the catch.
                    strCanDe = node.Attributes.GetNamedItem("available_size").Value;

                }
                //計測設定情報ファイルの1秒あたりのバイト数と固定項目数が不正(空)の場合
                if (Operators.CompareString(Common.cmn_strByteNum, "", false) == 0)
                {
                    //計測時間をすべて--で表示
                    strI1 = "--";
                    // With no byte count configured, every part of the time shows "--" instead of
                    // a number.
                    strI2 = "--";
                    strsec = "--";
                }
                else
                {
                    //空き容量計算、秒数の取得
                    lngTsec = (long)Math.Round(long.Parse(strCanDe) / (double)(int.Parse(Common.cmn_strByteNum) * int.Parse(Common.cmn_strFixedNum)) * 3600.0);
                    // Conversion.Int floors. Continuing the example: 15000 / 3600 gives 4 hours;
                    // the next line leaves 15000 − 14400 = 600 seconds.
                    strI1 = (Conversion.Int((double)lngTsec / 3600.0)).ToString();
                    lngTsec = (long)Math.Round(lngTsec - (Conversion.Int((double)lngTsec / (double)3600) * 3600));
                    // 600 / 60 gives 10 minutes; the next line leaves 600 − 600 = 0 seconds, so
                    // the result reads 4, 10, 0.
                    strI2 = (Conversion.Int((double)lngTsec / 60.0)).ToString();
                    lngTsec = (long)Math.Round(lngTsec - (Conversion.Int((double)lngTsec / (double)60) * 60));

                    strsec = lngTsec.ToString();
                }
                //計測可能時間の取得
                strCollectableTime = strI1 + Resources.StartDataCollection_Hour + strI2 + Resources.StartDataCollection_Min + strsec + Resources.StartDataCollection_Sec;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_ResponseCollectableTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：ロガーの時刻取得する（GetLoggerTime()）
        //--引数　　　　：strLoggerTime　…ロガーの時刻が格納
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool GetLoggerTime(ref string strLoggerTime)
        {
            // Same three-step chain as GetCollectableTime, but it asks for the logger's clock.
            // strLoggerTime keeps its old value unless a get_config node is found.
            bool functionReturnValue = false;

            //送信XMLを格納する文字列変数
            string strSendTxt = "";
            //受信したXMLを格納する文字列変数
            string strResTxt = "";
            //ロガー情報の取得
            string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
            //ロガー情報取得の失敗時
            string strErrFunction = Resources.StartDataCollection_GetLoggerTime_Msg;

            // Every failure path returns false without touching strLoggerTime, and
            // ExecMonitorInput turns false into -1.
            try
            {
                //送信XMLの作成
                if (!MakeGetLoggerTime(ref strSendTxt))
                {
                    return functionReturnValue;
                }

                //XmlHTTPを初期化
                Common objCom = new Common();
                //送信XMLを使用してHTTP通信を開始
                if (!objCom.PostXml(strErrFunction, strURL, strSendTxt, ref strResTxt))
                {
                    return functionReturnValue;
                }

                //受信XMLの解析
                if (!ResponseGetLoggerTime(strResTxt, ref strLoggerTime))
                {
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_GetLoggerTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：送信XMLの作成
        //--引数　　　　：strTxt(送信XML用の文字列変数)
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool MakeGetLoggerTime(ref string strTxt)
        {
            // Builds `<command mode="comp_info" passwd=...><comp_info><get_config
            // set_time="?"/></comp_info></command>`. The "?" asks for the set_time value that
            // ResponseGetLoggerTime reads.
            bool functionReturnValue = false;

            //文字コードをShift-JISに設定
            StringWriter objSw = new SJISStringWriter();

            //XMLを書き込む変数を宣言 
            XmlTextWriter objXmlTW = new XmlTextWriter(objSw);

            try
            {
                //XMLプロセス命令を書き込む
                objXmlTW.WriteStartDocument();

                //要素を書き込む
                objXmlTW.WriteStartElement("command");

                //属性を書き込む
                objXmlTW.WriteAttributeString("mode", "comp_info");
                objXmlTW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                //要素を書き込む
                objXmlTW.WriteStartElement("comp_info");

                //要素を書き込む
                objXmlTW.WriteStartElement("get_config");

                //属性を書き込む
                objXmlTW.WriteAttributeString("set_time", "?");

                // This closes get_config; WriteEndDocument closes the remaining comp_info and
                // command elements.
                objXmlTW.WriteEndElement();

                objXmlTW.WriteEndDocument();

                //XMLをクローズ
                objXmlTW.Close();

                strTxt = objSw.ToString();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_MakeGetLoggerTime_MakeErr + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The writer is closed on the error path too, before returning false.
                objXmlTW.Close();
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　： ロガーの時刻取得用の受信XMLの解析
        //--引数　　　　：strRes(受信したXMLの変数)　strLoggerTime…ロガーの時刻が格納
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool ResponseGetLoggerTime(string strRes, ref string strLoggerTime)
        {
            // Checks the reply and copies the set_time attribute out unchanged. The text is not
            // reformatted, so ExecMonitorInput's test for a leading "-" sees exactly what the
            // logger sent.
            bool functionReturnValue = false;

            try
            {
                //受信したXMLを格納する変数
                XmlDocument objXmlDoc = new XmlDocument();
                Common objCom = new Common();
                //受信したXMLの解析でエラー発生
                if (!objCom.CheckResponse(strRes, Resources.StartDataCollection_ResponseGetLoggerTime_Err, ref objXmlDoc))
                {
                    return functionReturnValue;
                }

                // The document is loaded again after CheckResponse, and only the get_config path
                // is searched.
                objXmlDoc.LoadXml(strRes);

                //受信XMLの解析
                XmlNodeList objList = objXmlDoc.SelectNodes("/response/comment/get_config");
                // With several get_config nodes the last set_time wins. With none, strLoggerTime
                // stays as the caller passed it, which is empty from ExecMonitorInput.
                foreach (XmlNode node in objList)
                {
                    // A missing set_time attribute gives null here, and .Value throws into the
                    // catch, which returns false.
                    strLoggerTime = node.Attributes.GetNamedItem("set_time").Value;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_ResponseGetLoggerTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：送信XMLの作成
        //--引数　　　　：strRequestId　　　　 …依頼ID
        //--　　　　　　：strBukkenName        …物件名
        //--　　　　　　：strComment           …備考欄
        //--　　　　　　：strMtdxOpt           …mtdx.optに記載されている色々なオプション
        //--　　　　　　：strTxt               …送信XML用の文字列変数
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool MakeDetail(string strRequestId, string strBukkenName, string strComment, string strMtdxOpt, ref string strTxt)
        {
            // Builds the set command that attaches the request's details to the logger's CSV
            // output. The mtdx.opt text is written as element content, not as an attribute.
            bool functionReturnValue = false;

            //文字コードをShift-JISに設定
            StringWriter objSw = new SJISStringWriter();

            //XMLを書き込む変数を宣言 
            XmlTextWriter objXmlTW = new XmlTextWriter(objSw);

            try
            {
                //XMLプロセス命令を書き込む
                objXmlTW.WriteStartDocument();
                //要素を書き込む
                objXmlTW.WriteStartElement("command");
                //属性を書き込む
                objXmlTW.WriteAttributeString("mode", "comp_info");
                objXmlTW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                // comp_info wraps inform_csv in the same way as in the other comp_info commands.
                objXmlTW.WriteStartElement("comp_info");

                //要素を書き込む
                objXmlTW.WriteStartElement("inform_csv");
                //属性を書き込む
                objXmlTW.WriteAttributeString("cmdtype", "set");
                objXmlTW.WriteAttributeString("csv_dir", strRequestId);
                objXmlTW.WriteAttributeString("alias", strBukkenName);
                // The request ID goes into csv_dir, the name into alias and the remark into
                // comment. XmlTextWriter escapes quotes, ampersands and angle brackets in these
                // attributes, and in the mtdx.opt text written below, so user input cannot break
                // the XML structure.
                objXmlTW.WriteAttributeString("comment", strComment);
                //要素の値を書き込む
                objXmlTW.WriteValue(strMtdxOpt);
                //要素を閉じる
                objXmlTW.WriteEndElement();
                //ドキュメントを閉じる
                objXmlTW.WriteEndDocument();
                //XMLをクローズ
                objXmlTW.Close();

                strTxt = objSw.ToString();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_MakeDetail_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On error the writer is closed and strTxt keeps its previous value.
                objXmlTW.Close();
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：計測開始の情報設定の受信XMLの解析
        //--引数　　　　：strRes (受信したXML用の変数)
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool ResponseDetail(string strRes)
        {
            // Only CheckResponse is applied. Apart from what it checks, the reply's content is not
            // inspected, so any reply it accepts counts as success.
            bool functionReturnValue = false;
            try
            {
                //受信したXMLを格納する変数
                XmlDocument objXmlDoc = new XmlDocument();
                Common objCom = new Common();
                //受信したXMLの解析でエラー発生
                if (!objCom.CheckResponse(strRes, Resources.StartDataCollection_ResponseDetail_Err, ref objXmlDoc))
                {
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.StartDataCollection_ResponseDetail_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }

            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }
        //--機能　　　　：ロガーの時刻を設定する（SetLoggerTime()
        //--戻り値　　　：True…正常終了    False…異常終了
        private bool SetLoggerTime()
        {
            // Sends the PC's current time to the logger and shows a success message once the reply
            // passes CheckResponse. Every failure path returns false, and ExecMonitorInput turns
            // that into -1.
            bool functionReturnValue = false;

            try
            {
                Common objCom = new Common();

                //送信XMLを格納する文字列変数
                string strSendTxt = "";
                //受信したXMLを格納する文字列変数
                string strResTxt = "";
                //ロガー情報の取得
                string strURL = "http://" + Common.cmn_strHttpIpAddr + ":" + Common.cmn_strHttpPort + "/data_logger.cgi";
                //ロガー情報取得の失敗時
                string strErrFunction = Resources.FrmMonitorInput_SetLoggerTime_Msg;
                // The time sent is DateTime.Now.ToString() with its first two characters removed.
                // Its layout therefore follows the current culture's default pattern. Under a
                // pattern starting with a four-digit year, the first two year digits are what gets
                // dropped. This differs from the fixed "yyyy/MM/dd HH:mm:ss" format used for the
                // PC-time label.
                string strPCTime = "";

                //PCの現在時刻を取得
                strPCTime = DateTime.Now.ToString().Substring(2);

                //送信XMLの作成
                if (MakeSetLoggerTime(strPCTime, ref strSendTxt) == false)
                {
                    return functionReturnValue;
                }

                //送信XMLを使用してHTTP通信を開始
                if (objCom.PostXml(strErrFunction, strURL, strSendTxt, ref strResTxt) == false)
                {
                    return functionReturnValue;
                }

                //受信XMLの解析
                if (ResponseSetLoggerTime(strResTxt) == false)
                {
                    return functionReturnValue;
                }
                // The success message appears only after the build, post and reply check have all
                // succeeded.
                MessageBox.Show(Resources.FrmMonitorInput_SetTimeSuccess, Resources.FrmMonitorInput_Title, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.FrmMonitorInput_SetLoggerTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }

            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：送信XMLの作成（MakeSetLoggerTime()）
        //--引数　　　　：　strPCTime　…PCの時刻
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool MakeSetLoggerTime(string strPCTime, ref string strTxt)
        {
            // Unlike the other commands, this one uses mode="config" and places a config element
            // directly under command, with no comp_info wrapper: `<command mode="config"
            // passwd=...><config set_time=.../></command>`.
            bool functionReturnValue = false;

            //文字コードをShift-JISに設定
            StringWriter objSw = new SJISStringWriter();

            //XMLを書き込む変数を宣言 
            XmlTextWriter objXmlTW = new XmlTextWriter(objSw);

            try
            {
                //XMLプロセス命令を書き込む
                objXmlTW.WriteStartDocument();

                //要素を書き込む
                objXmlTW.WriteStartElement("command");

                //属性を書き込む
                objXmlTW.WriteAttributeString("mode", "config");
                objXmlTW.WriteAttributeString("passwd", Common.cmn_strXmlPasswd);

                //要素を書き込む
                objXmlTW.WriteStartElement("config");
                // The time string goes in as given; no format check is done here.
                objXmlTW.WriteAttributeString("set_time", strPCTime);

                // This closes config; WriteEndDocument then closes command.
                objXmlTW.WriteEndElement();
                objXmlTW.WriteEndDocument();

                //XMLをクローズ
                objXmlTW.Close();

                strTxt = objSw.ToString();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.FrmMonitorInput_MakeSetLoggerTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The writer is closed on failure, and strTxt is left unchanged.
                objXmlTW.Close();
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }
            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }

        //--機能　　　　：時刻設定用の受信XMLの解析（ResponseSetLoggerTime()）
        //--引数　　　　：strRes…受信したXML
        //--戻り値　　　：True…正常終了
        //--　　　　　　：False…異常終了
        private bool ResponseSetLoggerTime(string strRes)
        {
            // Only checks the clock-set reply with CheckResponse; no value is read back from it.
            bool functionReturnValue = false;

            try
            {
                //受信したXMLを格納する変数
                XmlDocument objXmlDoc = new XmlDocument();
                // A rejected reply returns false here, so SetLoggerTime shows no success message.
                Common objCom = new Common();
                //受信したXMLの解析でエラーが発生
                if (!objCom.CheckResponse(strRes, Resources.FrmMonitorInput_ResponseSetLoggerTime_Err, ref objXmlDoc))
                {
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception e = ex;
                MessageBox.Show(Resources.FrmMonitorInput_ResponseSetLoggerTime_Err + "\r\n" + e.Message, Resources.ErrTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ProjectData.ClearProjectError();
                return functionReturnValue;
            }

            //この関数をTrueで終了
            functionReturnValue = true;
            return functionReturnValue;
        }
    }
}
