/*
 * Loads function-name tables from disk and polls a unit for its function values.
 * LoadfuFuncAllMontable must run first: it fills the two table models that GetFuFuncModel hands
 * out by unit attribute code. Either model can stay null when its file is missing or unreadable;
 * the FU model also stays null when English.IsEnglish is set. MoniterFuFunctionSetting does not
 * use the tables and reads values 1 to 250 in blocks of VALUE_CNT_IN_RES_CMD. Every parsed setting
 * receives the edition release level given to the constructor.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// FU機能モニタのクラス
    /// </summary> 
    public class FuFunctionMonitor
    {
        /// <summary>
        /// 1回の応答コマンドに含まれる機能値の数
        /// </summary> 
        public const int VALUE_CNT_IN_RES_CMD = 12;
        /// <summary>
        /// FU機能モニタのテーブル名
        /// </summary>
        public const string FILENAME_FU_FUNCMON_TBL = "FU_FuncMon.TBL";
        /// <summary>
        /// LC機能モニタのテーブル名
        /// </summary>
        public const string FILENAME_LC_FUNCMON_TBL = "LC_FuncMon.TBL";
        /// <summary>
        /// MainteToolNetLib参照オブジェクト
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// 編集のリリースレベル
        /// </summary>
        private FuFunctionSetting.FuFunctionReleaseLevel _editionReleaseLevel;

        /// <summary>
        /// FCテーブル情報
        /// </summary>
        private FuFunctionModel _dispModel_LC;
        /// <summary>
        /// Stays null until LoadfuFuncAllMontable runs, and again when the English check skips the
        /// FU file.
        /// </summary>
        private FuFunctionModel _dispModel_FU;

        #region Public Method

        /// <summary>
        /// constructor
        /// </summary>
        public FuFunctionMonitor(MainteToolNetLibrary mtNetPack, FuFunctionSetting.FuFunctionReleaseLevel editionReleaseLevel)
        {
            _mtNetPack = mtNetPack;
            _editionReleaseLevel = editionReleaseLevel;
        }

        /// <summary>
        /// FU機能監視ができるか判定する
        /// </summary>
        /// <param name="address">ユニットアドレス</param>
        /// <returns>
        /// 可能か、可能ならtrue, 不能ならfalse
        /// </returns>
        public bool IsEnableFuFunctionMonitor(int address)
        {
            return _mtNetPack.UnitAttributeInfo[address].IUnitEnables.CanFuFunctionMonitor();
        }

        /// <summary>
        /// 画面表示モデルを参照するメソッド
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public FuFunctionModel GetFuFuncModel(int address)
        {
            // Attribute code 129 selects the LC table; every other code gets the FU table, which
            // may be null.
            if (_mtNetPack.UnitAttributeInfo[address].AttributeCode == 129)
            {
                return _dispModel_LC;
            }
            else
            {
                return _dispModel_FU;
            }
        }

        /// <summary>
        /// すべての機能監視テーブル読み込み
        /// </summary>
        public void LoadfuFuncAllMontable()
        {
            // The LC table loads in every language; only the FU table depends on the English
            // check.
            _dispModel_LC = LoadFuFuncMonTable(FILENAME_LC_FUNCMON_TBL);
            if (!English.IsEnglish)
            {
                // 英語版の場合はFUは存在しない
                _dispModel_FU = LoadFuFuncMonTable(FILENAME_FU_FUNCMON_TBL);
            }
            else
            {
                _dispModel_FU = null;
            }
        }

        /// <summary>
        /// 機能監視テーブルを読み込む
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns></returns>
        public FuFunctionModel LoadFuFuncMonTable(string fileName)
        {
            // The file name is joined to the current directory with a path separator.
            string fileNameWithPath = Path.Combine(System.Environment.CurrentDirectory, fileName);

            // A missing file yields null rather than an empty model, so callers must test for
            // null.
            if (!System.IO.File.Exists(fileNameWithPath))
            {
                return null;
            }

            FuFunctionModel model = new FuFunctionModel();
            try
            {
                using (FCReader reader = new FCReader(fileNameWithPath))
                {
                    // Reading stops at the end of the file or once 250 settings are stored.
                    // Duplicate numbers are not merged, and each one counts toward that limit.
                    while ((!reader.EndOfStream) && (model.FuFunctionSettingList.Count < FuFunctionSetting.MAX_SETTING_NUMBER))
                    {
                        // 1行読み込み
                        string line = reader.ReadLine();

                        // コメント削除
                        int commentIndex = line.IndexOf('\'');
                        if (commentIndex != -1)
                        {
                            // Everything from the first apostrophe onward is dropped, including an
                            // apostrophe inside a quoted name.
                            line = line.Remove(commentIndex);
                        }

                        // 余計なスペースを削除して、コンマで分割
                        line.Trim();
                        // RemoveEmptyEntries drops empty fields, so a line with a blank field has
                        // fewer than four parts and is ignored below. A comma inside a name gives
                        // more than four parts and is also ignored.
                        string[] splitStr = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        // (0)TABLE表番号,(1)リリースレベル,(2)国内用機能名称,(3)海外用機能名称
                        int settingNumber;
                        if (4 == splitStr.Length &&
                            int.TryParse(splitStr[0], out settingNumber) &&
                            1 <= settingNumber && settingNumber <= FuFunctionSetting.MAX_SETTING_NUMBER)
                        {
                            // データとして扱う行
                            FuFunctionSetting setting = new FuFunctionSetting(_editionReleaseLevel);
                            setting.FunctionNumber = settingNumber;
                            setting.ReleaseLevel = FuFunctionSetting.ConvertStrToFuFuncReleaseLevel(splitStr[1].Trim().Trim('"'));
                            setting.DomesticFunctionName = splitStr[2].Trim().Trim('"');
                            setting.ForeignFunctionName = splitStr[3].Trim().Trim('"');
                            model.FuFunctionSettingList.Add(setting);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while reading or parsing discards the partial model and returns
                // null, the same result as a missing file.
                return null;
            }
            return model;
        }

        /// <summary>
        /// 機能監視
        /// </summary>
        /// <param name="address">対象アドレス</param>
        /// <param name="monitorResult">監視結果</param>
        /// <returns></returns>
        public MnetCommandAnalyzerResult MoniterFuFunctionSetting(int address, out List<int> monitorResult)
        {
            MnetCommandAnalyzerResult commandAnalyzerresult = MnetCommandAnalyzerResult.NG_BadAnswer;
            monitorResult = new List<int>();
            // i runs 1, 13, 25, ... 241, which gives 21 requests, each asking for the block that
            // starts at i.
            for (int i = 1; i <= FuFunctionSetting.MAX_SETTING_NUMBER; i += VALUE_CNT_IN_RES_CMD)
            {
                string sndCmd = MnetCommandsGenerator.FuFunctionSettingMonReq(address, i).RequestCommand;
                string rcvCmd = _mtNetPack.MonManager.Polling(sndCmd, address);
                List<int> list = new List<int>();
                commandAnalyzerresult = MnetCommandsAnalyzer.FuFunctionSettingMonRes(rcvCmd, i, out list);
                if (commandAnalyzerresult != MnetCommandAnalyzerResult.OK)
                {
                    // The loop stops at the first failing block and returns that result;
                    // monitorResult keeps the values from the blocks that succeeded before it.
                    break;
                }
                monitorResult.AddRange(list);
            }
            // When every block succeeds, this is the OK from the last block.
            return commandAnalyzerresult;
        }
        #endregion
    }
}
