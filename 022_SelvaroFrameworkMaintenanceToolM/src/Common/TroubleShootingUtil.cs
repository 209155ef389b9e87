/*
 * Finds and opens PDF troubleshooting help for a unit's error code. GetHelpFilePath loads the
 * unit's troubleshooting list through TroubleshootingListLoader and picks the first entry that
 * maps the code to a page number and whose PDF exists. ShowHelp then starts a PDF viewer at that
 * page. The viewer path is looked up once by GetPdfLauncher and kept in a static field shared by
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Microsoft.Win32;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common
{
    public class TroubleShootingUtil
    {
        /// <summary>
        /// Win32 call that returns the program associated with a file; a return value above 32
        /// means success.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern int FindExecutable(string lpFile, string lpDirectory,
           StringBuilder lpResult);

        private readonly IEnumerable<TroubleshootingListLoader.Item> _troubleshootingListItems;

        /// <summary>
        /// Null until the first ShowHelp; a failed lookup leaves it as an empty string, so the
        /// search is not repeated and later calls open the PDF by path instead.
        /// </summary>
        private static string _pdfLauncher;

        /// <summary>
        /// Any exception from loading or reading the list returns false with modelList left empty;
        /// entries without an identification model name are filtered out.
        /// </summary>
        public bool GetIdentificationModelList(UnitAttribute refAttr, out List<string> modelList)
        {
            modelList = new List<string>();

            try
            {
                // 個別テーブルから識別用単体名を取得
                var troubleshootingListItemsOfTargetModelName
                    = (new TroubleshootingListLoader().Load(refAttr))
                    .Where(item => !string.IsNullOrEmpty(item.IdentificationModelName));

                if (troubleshootingListItemsOfTargetModelName != null)
                {
                    // 識別用単体名のフォルダを取得
                    modelList = troubleshootingListItemsOfTargetModelName
                        .Select(item => item.IdentificationModelName).ToList();
                }
            }
            catch (Exception ex)
            {
                // 失敗
                return false;
            }
            // 成功
            return true;
        }

        /// <summary>
        /// Tries four sources in order and returns the first candidate that is a non-empty path to
        /// an existing file: two registry default values, an install path value cut after
        /// MtLibTerms.regPdfLaucherFileName, and the file association of pdfFilePath. On failure
        /// pdfLauncher is an empty string, not null.
        /// </summary>
        public bool GetPdfLauncher(string pdfFilePath,out string pdfLauncher)
        {
            pdfLauncher = "";
            string tempPdfLauncher = "";

            try
            {
                // GetValue("") reads the key's default value, and Trim strips only the quotes at
                // both ends of it.
                tempPdfLauncher =
                    (Registry.LocalMachine //レジストリの場所へ移動
                    .OpenSubKey(MtLibTerms.wow6432Node)
                    .OpenSubKey(MtLibTerms.adobe) 
                    .OpenSubKey(MtLibTerms.acrobatReader) 
                    .OpenSubKey(MtLibTerms.acrobat)
                    .OpenSubKey(MtLibTerms.fildHandlers)
                    .OpenSubKey(MtLibTerms.acroRdrDOpen)
                    .GetValue("") as string)
                    .Trim('"'); // クオートを削除

                if (!string.IsNullOrEmpty(tempPdfLauncher)
                    && System.IO.File.Exists(tempPdfLauncher))
                {
                    pdfLauncher = tempPdfLauncher;

                    // レジストリの取得に成功したら終了する
                    return true;
                }
            }
            catch
            {
                // レジストリが取得できない場合はスルーする 
                // レジストリキーがないためnullエラーが発生する
            }

            try
            {
                tempPdfLauncher =
                    (Registry.ClassesRoot //レジストリの場所へ移動
                    .OpenSubKey(MtLibTerms.wow6432Node)
                    .OpenSubKey(MtLibTerms.acroRdrFile)
                    .OpenSubKey(MtLibTerms.shell)
                    .OpenSubKey(MtLibTerms.command)
                    .GetValue("") as string)
                    .Trim('"'); // クオートを削除

                if (!string.IsNullOrEmpty(tempPdfLauncher)
                    && System.IO.File.Exists(tempPdfLauncher))
                {
                    pdfLauncher = tempPdfLauncher;

                    // レジストリの取得に成功したら終了する
                    return true;
                }
            }
            catch
            {
                // レジストリが取得できない場合はスルーする 
                // レジストリキーがないためnullエラーが発生する
            }

            try
            {
                tempPdfLauncher =
                 Registry.LocalMachine.OpenSubKey(MtLibTerms.wow6432Node).OpenSubKey(MtLibTerms.adobe)
                .OpenSubKey(MtLibTerms.acrobat).OpenSubKey(MtLibTerms.a10).OpenSubKey(MtLibTerms.installPath)
                .OpenSubKey(MtLibTerms.mainFileName).GetValue("") as string;

                // Keeps the text up to and including MtLibTerms.regPdfLaucherFileName and drops
                // whatever follows it.
                tempPdfLauncher = tempPdfLauncher
                    .Substring(0, tempPdfLauncher.IndexOf(MtLibTerms.regPdfLaucherFileName)
                    + MtLibTerms.regPdfLaucherFileName.Length);

                tempPdfLauncher = tempPdfLauncher.Trim('"');

                if (!string.IsNullOrEmpty(tempPdfLauncher)
                    && System.IO.File.Exists(tempPdfLauncher))
                {
                    pdfLauncher = tempPdfLauncher;

                    // レジストリの取得に成功したら終了する
                    return true;
                }
            }
            catch
            {
                // レジストリが取得できない場合はスルーする 
                // レジストリキーがないためnullエラーが発生する
            }

            try
            {
                // 1024-character buffer that FindExecutable fills with the program path.
                var result = new StringBuilder(1024);
                if (FindExecutable(pdfFilePath, string.Empty, result) > 32)
                {
                    tempPdfLauncher = result.ToString();

                    if (!string.IsNullOrEmpty(tempPdfLauncher)
                        && System.IO.File.Exists(tempPdfLauncher))
                    {
                        pdfLauncher = tempPdfLauncher;

                        // レジストリの取得に成功したら終了する
                        return true;
                    }
                }
            }
            catch
            {
                // 例外が発生した場合はスルーする。
            }



            // 取得失敗
            return false;
        }

        public bool HelpFileExists(UnitAttribute unitAtr, string code,
            out string filePath, out int pageNo)
        {
            return GetHelpFilePath(unitAtr, code, out filePath, out pageNo);
        }

        public bool GetHelpFilePath(UnitAttribute unitAtr, string code,
            out string filePath, out int pageNo)
        {
            filePath = "";
            pageNo = 0;

            // nullの場合はfalseを返す
            if (unitAtr == null || string.IsNullOrEmpty(code))
            {
                return false;
            }

            // For these units the help lookup only proceeds when the identification model list
            // loads and has at least one name.
            if (unitAtr.IsTypeNameLessPumyUnit())
            {
                // リストが取得できない場合はfalseを返す
                if (!GetIdentificationModelList(unitAtr, out var modelList)
                 || modelList.Count == 0)
                {
                    return false;
                }
            }

            // 個別テーブル
            var troubleshootingListItems = new TroubleshootingListLoader().Load(unitAtr);

            // 個別テーブルの内容を検索
            foreach (var item in troubleshootingListItems)
            {
                // The first entry passing all three checks wins. int.TryParse writes pageNo on
                // every attempt, so after a false return pageNo can hold the page of an entry
                // whose PDF file was missing.
                if (
                    (item.ErrorPageMap.ContainsKey(code)
                    && int.TryParse(item.ErrorPageMap[code], out pageNo))
                    && File.Exists(item.PdfFilePath)
                    )
                {
                    filePath = item.PdfFilePath;
                    return true;
                }
            }
            return false;
        }

        public void ShowHelp(string path, int pageNo)
        {
            // A missing file returns silently, before any launcher lookup.
            if (!File.Exists(path))
            {
                return;
            }

            if (_pdfLauncher == null)
            {
                GetPdfLauncher(path, out _pdfLauncher);
            }

            if (!string.IsNullOrEmpty(_pdfLauncher))
            {
                // Page 0 is sent as page 1; the MtLibTerms.PDFfilePath format receives the page
                // first and the path second.
                System.Diagnostics.Process.Start(_pdfLauncher,
                        string.Format(MtLibTerms.PDFfilePath, pageNo == 0 ? 1 : pageNo, path));
            }
            else
            {
                // With no launcher found the PDF path itself goes to Process.Start.
                System.Diagnostics.Process.Start(path);
            }
        }
    }
}
