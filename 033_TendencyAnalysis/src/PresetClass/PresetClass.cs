using System.Collections.Generic;
using System.Xml.Serialization;

namespace Tendencyanalysis.PresetClass
{
    #region プレセットクラス

    /// <summary>
    /// プレセット定義
    /// </summary>
    public class UserPresetList
    {
        /// <summary>
        /// プレセット定義
        /// </summary>
        public List<preset> presets;
        /// <summary>
        /// プレセット定義
        /// </summary>
        public UserPresetList()
        {
            // The list is made in the constructor so an empty or missing file section still gives
            // a usable, non-null list.
            presets = new List<preset>();
        }
    }

    /// <summary>
    /// プレセット定義
    /// </summary>
    public class FactoryPresetList
    {
        /// <summary>
        /// プレセット定義
        /// </summary>
        public List<preset> presets;
        /// <summary>
        /// プレセット定義
        /// </summary>
        public FactoryPresetList()
        {
            presets = new List<preset>();
        }
    }

    /// <summary>
    /// プレセット
    /// </summary>
    public class preset
    {
        /// <summary>
        /// プレセット表示名
        /// </summary>
        public string label;

        /// <summary>
        /// 数式リスト
        /// </summary>
        [XmlArrayItem("formula")] //配列化しない場合、クラスのタグ名が要素名になる。
        public List<formula> formulas;

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public preset()
        {
            // Starts empty so SetNewUserPreset can add formulas directly.
            formulas = new List<formula>();
        }
    }

    /// <summary>
    /// 数式
    /// </summary>
    public class formula
    {
        /// <summary>
        /// 数式の順番
        /// </summary>
        public int index;

        /// <summary>
        /// 数式名（日本語表記）
        /// </summary>
        public string function;

        /// <summary>
        /// 値の状態 data 即値 pattern
        /// </summary>
        public string value1Category;

        /// <summary>
        /// 値の内容  データの場合データパス或いはパターン名が入る、即値の場合数値文字列が入る
        /// 値の全角種類は即値の場合intと変換される
        /// </summary>
        public string value1;

        /// <summary>
        /// 値の状態 data 即値
        /// </summary>
        public string value2Category;

        /// <summary>
        /// 値の内容  データの場合データパス或いはパターン名が入る、即値の場合数値文字列が入る
        /// 値の全角種類は即値の場合intと変換される
        /// </summary>
        public string value2;

    }

    #endregion
}
