/*
 * Loads two lists of formula presets from XML files and converts between their stored form and
 * Controller.FormulaList. The constructor picks a path from the pressure and temperature units and
 * passes it to GetPreset as the factory file. It passes the XmlReaderFactoryPreset resource path
 * as the user file, which later saves also target. Stored data values hold a placeholder token in
 * place of the formula header, and display pattern values are stored by name. GetPresetFormula
 * reverses both using the header string and the controller's pattern lists, and SetNewUserPreset
 * applies them. GetPresetList returns labels in list order, matching the indexes the other methods
 * take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using TendencyAnalysis.Properties;
using System.Text.RegularExpressions;
using Tendencyanalysis.PresetClass;

namespace TendencyAnalysis
{
    /// <summary>
    /// プレセット読込読込クラス定義
    /// </summary>
    public class PresetXmlReader
    {
        #region メンバ変数

        /// <summary>
        /// ファクトリ用プレセット定義ファイル格納用
        /// </summary>
        private FactoryPresetList factoryPresetList;

        /// <summary>
        /// ユーザ-用プレセット定義ファイル格納用
        /// </summary>

        private UserPresetList userPresetList;

        /// <summary>
        /// ユーザ用プレセット定義ファイルレンダリング用格納場所
        /// </summary>
        private string userPresetPath;

        /// <summary>
        /// 数式辞書
        /// </summary>
        private FormulaControlUtil formulaControl;

        /// <summary>
        /// Controllerクラス
        /// </summary>
        private Controller controller;
        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ(プレセット読込)
        /// </summary>
        public PresetXmlReader(Constants.MeasureOfPressure pressure, Constants.MeasureOfTemperature temperature, Controller pController)
        {
            //コントローラクラス
            controller = pController;

            // メンバ変数初期化
            string XmlFilePath = Resource_PresetXmlReader.XmlReaderFactoryPreset;
            // Stays empty when no unit pair below matches. Opening the factory file then fails,
            // and GetPreset leaves an empty factory list.
            string XmlFilePath2 = "";

            //数式辞書インスタンス化
            formulaControl = new FormulaControlUtil();

            //上限下限数値用定数リンク
            if (pressure == Constants.MeasureOfPressure.kg && temperature == Constants.MeasureOfTemperature.C)
            {
                // Each of the four pressure and temperature pairs selects its own resource path.
                XmlFilePath2 = Resource_PresetXmlReader.XmlReaderPressKgAndTempC;
            }
            else if (pressure == Constants.MeasureOfPressure.kg && temperature == Constants.MeasureOfTemperature.F)
            {
                XmlFilePath2 = Resource_PresetXmlReader.XmlReaderPressKgAndTempF;
            }
            else if (pressure == Constants.MeasureOfPressure.Pound && temperature == Constants.MeasureOfTemperature.C)
            {
                XmlFilePath2 = Resource_PresetXmlReader.XmlReaderPressPondAndTempC;
            }
            else if (pressure == Constants.MeasureOfPressure.Pound && temperature == Constants.MeasureOfTemperature.F)
            {
                XmlFilePath2 = Resource_PresetXmlReader.XmlReaderPressPondAndTempF;
            }

            //プレセットファイル読み込み
            GetPreset(XmlFilePath2, XmlFilePath);
        }

        /// <summary>
        /// Returns null for a missing list or an index at or past the end. Otherwise it converts
        /// the chosen factory preset, filling formulaHeaderString into its data paths.
        /// </summary>
        public Controller.FormulaList GetFactoryPresetFormula(int selectedIndex, string formulaHeaderString)
        {

            Controller.FormulaList formulaTemp;

            if (factoryPresetList == null || factoryPresetList.presets == null || selectedIndex >= factoryPresetList.presets.Count)
            {
                return null;
            }

            formulaTemp = GetPresetFormula(factoryPresetList.presets[selectedIndex], formulaHeaderString);


            return formulaTemp;
        }

        /// <summary>
        /// Works like the factory variant but over the user list, whose indexes match GetPresetList
        /// for UserPreset and DeleteUserPreset.
        /// </summary>
        public Controller.FormulaList GetUserPresetFormula(int selectedIndex, string formulaHeaderString)
        {

            Controller.FormulaList formulaTemp;

            if (userPresetList == null || userPresetList.presets == null || selectedIndex >= userPresetList.presets.Count)
            {
                return null;
            }

            formulaTemp = GetPresetFormula(userPresetList.presets[selectedIndex], formulaHeaderString);


            return formulaTemp;
        }

        /// <summary>
        /// Builds a FormulaList from one stored preset. Any formula with a null function or value,
        /// or with a function code unknown to ConvertCodeToFunc, makes the whole result null
        /// instead of a partial list.
        /// </summary>
        private Controller.FormulaList GetPresetFormula(preset preSetList, string formulaHeaderString)
        {
            Controller.FormulaList formulaList = new Controller.FormulaList();
            List<Controller.DispPatternName> tempList = new List<Controller.DispPatternName>();
            Boolean retSuccess;
            decimal tempVal1;
            decimal tempVal2;

            formulaList.label = preSetList.label;

            if (preSetList.formulas == null)
            {
                return null;
            }

            // Formulas are taken in list order, and the stored index field is not read.
            for (int i = 0; i < preSetList.formulas.Count; i++)
            {
                Controller.Formula formula = new Controller.Formula();

                if (preSetList.formulas[i].function == null || preSetList.formulas[i].value1 == null || preSetList.formulas[i].value2 == null)
                {
                    return null;
                }

                //数式の取得
                retSuccess = formulaControl.ConvertCodeToFunc.TryGetValue(preSetList.formulas[i].function, out formula.function);
                if (retSuccess == false)
                {
                    return null;
                }

                //値1取得
                if (decimal.TryParse(preSetList.formulas[i].value1, out tempVal1) == true)
                {
                    //即値の場合
                    formula.immediate_value1 = tempVal1;
                    // A value that parses as a decimal, such as "1.5", is an immediate value, and
                    // data1 is left null.
                    formula.data1 = null;
                }
                else
                {
                    //データの場合
                    formula.data1 = preSetList.formulas[i].value1.Replace(Resource_PresetXmlReader.XmlReaderAxisDecision, formulaHeaderString);
                    // tempList is refilled from the display patterns of data1 so that a
                    // non-numeric value2 can be matched by name against value1's patterns below.
                    tempList.Clear();
                    controller.GetDispPatternInfoList(formula.data1, out int wkTabIndex, ref tempList);
                }

                //値2取得
                if (decimal.TryParse(preSetList.formulas[i].value2, out tempVal2) == true)
                {
                    //即値の場合
                    formula.immediate_value2 = tempVal2;
                    formula.data2 = null;
                }
                else
                {
                    //表示パターン情報一覧(値1出処理と組み合わせ)
                    int tabIndex = tempList.FindIndex(testClass => testClass.name == preSetList.formulas[i].value2);
                    // value2 is first tried as a pattern name of value1. A matching pattern with
                    // value 3 gives immediate_value2 = 3. With no match, value2 is kept as a data
                    // path with the placeholder replaced by the header string.
                    if (tabIndex >= 0)
                    {
                        formula.immediate_value2 = (decimal)tempList[tabIndex].value;
                        formula.data2 = null;
                    }
                    else
                    {
                        //データの場合
                        formula.data2 = preSetList.formulas[i].value2.Replace(Resource_PresetXmlReader.XmlReaderAxisDecision, formulaHeaderString);
                    }
                }
                formulaList.list.Add(formula);
            }
            return formulaList;
        }


        /// <summary>
        /// プレセット状態取得
        /// プレセットファイルをクラス変数に溜めこむ
        /// </summary>
        /// <returns>成否</returns>
        public void GetPreset(string FactoryPresetPath, string UserPresetPath)
        {

            //ユーザ用プレセットファイルパス格納
            userPresetPath = UserPresetPath;

            // Each file is read in its own try, so a failure with one file does not affect the
            // other list.
            try
            {
                using (FileStream FactoryFile = new FileStream(FactoryPresetPath, FileMode.Open))
                {
                    XmlSerializer FactorySerializer = new XmlSerializer(typeof(FactoryPresetList));
                    factoryPresetList = (FactoryPresetList)FactorySerializer.Deserialize(FactoryFile);
                }
            }
            catch
            {
                // Any failure, such as a missing file or malformed XML, is only logged. An empty
                // list replaces a null one so later calls always see a list, and a list loaded by
                // an earlier call is kept.
                LogManager.ERROR(Resource_PresetXmlReader.XmlReaderErrXmlSerialize);

                if (factoryPresetList == null)
                {
                    factoryPresetList = new FactoryPresetList();
                }
            }

            try
            {
                using (FileStream UserFile = new FileStream(UserPresetPath, FileMode.Open))
                {
                    XmlSerializer UseerSerializer = new XmlSerializer(typeof(UserPresetList));
                    userPresetList = (UserPresetList)UseerSerializer.Deserialize(UserFile);
                }
            }
            catch
            {
                LogManager.ERROR(Resource_PresetXmlReader.XmlReaderErrXmlSerialize);
                // The user list gets the same fallback: log the failure, then keep any earlier
                // list or start an empty one.
                if (userPresetList == null)
                {
                    userPresetList = new UserPresetList();
                }
            }
        }

        /// <summary>
        /// ユーザプレセット登録処理
        /// </summary>
        /// <param name="inputFormulaList">登録するユーザプレセット数式情報</param>
        /// <returns></returns>
        public Constants.Result SetNewUserPreset(Controller.FormulaList inputFormulaList)
        {

            // Converts a FormulaList into the stored form and appends it to the user list and
            // file. It returns NG for null input, for an immediate value2 with no matching display
            // pattern, or for a failed write.
            Tendencyanalysis.PresetClass.preset newPreset = new Tendencyanalysis.PresetClass.preset();


            if (inputFormulaList == null)
            {
                return Constants.Result.NG;
            }

            if (userPresetList == null)
            {
                userPresetList = new UserPresetList();
            }

            newPreset.label = inputFormulaList.label;

            //解析用正規表現
            Regex regex = new Regex(Resource_PresetXmlReader.XmlReaderAxisDecisionRegex);

            //プレセットファイル用数式列に転詰
            for (int i = 0; i < inputFormulaList.list.Count; i++)
            {
                // index is 1-based, so the first formula is stored as 1. function is stored as the
                // code from ConvertFuncToCode, the inverse of the lookup used when loading.
                Tendencyanalysis.PresetClass.formula formula = new Tendencyanalysis.PresetClass.formula();

                //数式
                formula.function = formulaControl.ConvertFuncToCode[inputFormulaList.list[i].function];

                //現在登録している数式順番
                formula.index = i + 1;

                // A non-null data1 is a data reference. It is classed as a data path when the
                // resource regex matches it and as a data pattern otherwise.
                if (inputFormulaList.list[i].data1 != null) //データパターンだった場合
                {
                    //状態判別－データパス
                    if (regex.IsMatch(inputFormulaList.list[i].data1))
                    {
                        formula.value1Category = Resource_PresetXmlReader.XmlReaderCategoryDataPass;
                    }
                    else
                    {
                        formula.value1Category = Resource_PresetXmlReader.XmlReaderCategoryDataPatten;

                    }

                    //値(文字列)
                    string value1 = regex.Replace(inputFormulaList.list[i].data1, Resource_PresetXmlReader.XmlReaderAxisDecision);
                    // Regex matches are replaced by the placeholder token, the reverse of the
                    // Replace in GetPresetFormula, so the preset can later be loaded under another
                    // header string.
                    formula.value1 = value1;

                }
                else
                {
                    //値(数値)
                    formula.value1 = inputFormulaList.list[i].immediate_value1.ToString();
                    //状態判別－即値
                    formula.value1Category = Resource_PresetXmlReader.XmlReaderCategoryImmediate;
                }




                if (inputFormulaList.list[i].data2 != null) //データパターンだった場合
                {
                    //状態判別－データパス
                    if (inputFormulaList.list[i].data2 == "")
                    {
                        // An empty data2 is stored with an empty category and an empty value. On
                        // loading, that value does not parse as a number and goes down the
                        // non-numeric path.
                        formula.value2Category = "";
                    }
                    else if (regex.IsMatch(inputFormulaList.list[i].data2))
                    {
                        formula.value2Category = Resource_PresetXmlReader.XmlReaderCategoryDataPass;
                    }
                    else
                    {
                        formula.value2Category = Resource_PresetXmlReader.XmlReaderCategoryDataPatten;

                    }

                    string value2 = regex.Replace(inputFormulaList.list[i].data2, Resource_PresetXmlReader.XmlReaderAxisDecision);
                    //値(文字列)
                    formula.value2 = value2;

                }
                else //即値の場合
                {
                    //値1から表示パターン一覧を取得する
                    List<Controller.DispPatternName> nameList = new List<Controller.DispPatternName>();
                    // Display patterns are looked up from the stored value1, either its
                    // placeholder form or its number text. wkTabIndex is appended to the category
                    // when a match is found.
                    controller.GetDispPatternInfoList(formula.value1, out int wkTabIndex, ref nameList);

                    //表示パターン状態判定
                    if (nameList.Count == 0)
                    {
                        //即値
                        formula.value2 = inputFormulaList.list[i].immediate_value2.ToString();
                        formula.value2Category = Resource_PresetXmlReader.XmlReaderCategoryImmediate;
                    }
                    else
                    {
                        //表示パターン情報一覧(値1出処理と組み合わせ)
                        int tabIndex = nameList.FindIndex(testClass => (decimal)testClass.value == inputFormulaList.list[i].immediate_value2);
                        // The immediate value2 must equal one of the patterns' values. With
                        // patterns valued 0 and 1, an immediate 1 is stored as the name of the
                        // pattern valued 1. An immediate 2 makes the method return NG before
                        // anything is added.
                        if (tabIndex >= 0)
                        {
                            //値2表示パターン名
                            formula.value2 = nameList[tabIndex].name;
                            //状態判別－パターン名
                            formula.value2Category = Resource_PresetXmlReader.XmlReaderCategoryMetric + wkTabIndex;
                        }
                        else
                        {
                            return Constants.Result.NG;
                        }
                    }

                }
         
          
                newPreset.formulas.Add(formula);
            }

            // The preset joins the in-memory list before the write, so it stays listed even if
            // saving fails and NG is returned.
            userPresetList.presets.Add(newPreset);



            //ユーザプレセットファイル保存
            XmlSerializer serializer = new XmlSerializer(typeof(Tendencyanalysis.PresetClass.UserPresetList));

            try
            {
                //フォルダチェック
                if (!Directory.Exists(Resource_PresetXmlReader.XmlReaderDirectorysPath))
                {
                    // The directory named by the resource is created when absent, before the file
                    // is written.
                    Directory.CreateDirectory(Resource_PresetXmlReader.XmlReaderDirectorysPath);
                }


                // FileMode.Create replaces the whole file with the full list, so every earlier
                // preset is written again.
                using (FileStream file = new FileStream(userPresetPath, FileMode.Create))
                {

                    serializer.Serialize(file, userPresetList);
                }


            }
            catch
            {
                //失敗
                return Constants.Result.NG;
            }

            return Constants.Result.OK;

        }


        /// <summary>
        /// ユーザプレセット削除処理
        /// </summary>
        /// <param name="index">削除対象index</param>
        /// <returns>成否</returns>
        public Constants.Result DeleteUserPreset(int index)
        {
            //数値範囲チェック
            if (index < 0 || index >= userPresetList.presets.Count)
            {
                // Indexes outside 0 to Count-1 return NG without touching the list or the file.
                return Constants.Result.NG;
            }

            //プレセットリスト削除
            userPresetList.presets.RemoveAt(index);

            //プレセットファイル上書き
            XmlSerializer serializer = new XmlSerializer(typeof(Tendencyanalysis.PresetClass.UserPresetList));

            // The entry is already removed from memory. If rewriting the file fails, NG is
            // returned but the removal stays in effect.
            try
            {
                using (FileStream file = new FileStream(userPresetPath, FileMode.Create))
                {
                    serializer.Serialize(file, userPresetList);
                }
            }
            catch
            {
                //失敗
                return Constants.Result.NG;
            }
            return Constants.Result.OK;
        }

        /// <summary>
        /// プレセットリスト返却
        /// </summary>
        /// <param name="preset">取得指定プレセット列種別</param>
        /// <param name="PresetList">コンボボックス初期化用格納用リスト</param>
        public void GetPresetList(Constants.PresetType preset, ref List<string> PresetList)
        {

            // Labels are appended in presets order without clearing PresetList, so position n in a
            // fresh list matches index n for the preset formula getters and DeleteUserPreset. A
            // null list is ignored.
            if (PresetList == null)
            {
                return;
            }

            // Any other preset type adds nothing.
            if (preset == Constants.PresetType.FactoryPreset)
            {
                for (int i = 0; i < factoryPresetList.presets.Count; i++)
                {
                    PresetList.Add(factoryPresetList.presets[i].label);
                }
            }
            else if (preset == Constants.PresetType.UserPreset)
            {
                for (int i = 0; i < userPresetList.presets.Count; i++)
                {
                    PresetList.Add(userPresetList.presets[i].label);
                }
            }
        }

        #endregion

    }
}
