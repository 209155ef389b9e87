using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 室内機機能設定データ提供クラス
    /// </summary>
    public class IndoorUnitFunctionSetting
    {
        private MainteToolNetLibrary _mtNetPack = null;

        /// <summary>
        /// 温度差 参照範囲 ℉ 下限
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_FAHRENHEIT_MIN = 1.8M;

        /// <summary>
        /// 温度差 参照範囲 ℉ 上限
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_FAHRENHEIT_MAX = 9.0M;

        /// <summary>
        /// 温度差 参照範囲 ℉ デフォルト
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_FAHRENHEIT_DEF = 2.7M;

        /// <summary>
        /// 温度差 参照範囲 ℃ 下限
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_CELSIUS_MIN = 1.0M;

        /// <summary>
        /// 温度差 参照範囲 ℃ 上限
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_CELSIUS_MAX = 5.0M;

        /// <summary>
        /// 温度差 参照範囲 ℃ デフォルト
        /// </summary>
        public decimal THERMO_DIFFERENTIAL_RANGE_CELSIUS_DEF = 1.5M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℉ 下限
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_FAHRENHEIT_MIN = 1.7M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℉ 上限
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_FAHRENHEIT_MAX = 9.0M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℉ デフォルト
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_FAHRENHEIT_DEF = 2.7M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℃ 下限
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_CELSIUS_MIN = 0.9M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℃ 上限
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_CELSIUS_MAX = 5.0M;

        /// <summary>
        /// 運転切換温度差 参照範囲 ℃ デフォルト
        /// </summary>
        public decimal DIFFERENTIAL_OF_AUTO_RANGE_CELSIUS_DEF = 1.5M;

        /// <summary>
        /// 機能設定対象機種判定用クラス 機能設定種別情報
        /// </summary>
        public enum eFunctionNumber
        {
            /// <summary>
            /// 温度差設定
            /// </summary>
            ThermoDifferential = 5,
            /// <summary>
            /// 運転切換温度差設定
            /// </summary>
            DifferentialOfAuto = 6,
            // Items MnetCommandsAnalyzer reads no value for (numbers chosen: not in the checkout).
            DifferentialFor2CoolAndHeat = 7,
            DifferentialFor3CoolAndHeat = 8,
            DifferentialFor2Auto = 9,
            DifferentialFor3Auto = 10,
        }

        #region デフォルトコンストラクタ
        /// <summary>
        /// 機能設定コンストラクタ
        /// </summary>
        public IndoorUnitFunctionSetting(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }
        #endregion

        #region 機能設定表示モデルを作成
        /// <summary>
        /// 機能設定（左）のデータモデルを作成する
        /// </summary>
        /// <returns>機能設定（左）：対象機種リスト</returns>
        public IndoorUnitFunctionSettingModel GedDispModel(MainteToolNetLibrary mtNetPack)
        {
            // The mtNetPack parameter is not read; the unit list always comes from the instance
            // passed to the constructor.
            IndoorUnitFunctionSettingModel model = new IndoorUnitFunctionSettingModel();

            // 対象機種リスト取得
            var targetAttrs = _mtNetPack.UnitAttributeInfo;
            // The index into UnitAttributeInfo is what gets stored as the address, so the list
            // holds positions in that array, not attribute codes.
            for (int targetIndex = 0; targetIndex < targetAttrs.Length; targetIndex++)
            {
                // Only attribute code 128 entries that pass IsCorrespondingModel are listed; every
                // other entry is skipped without error.
                var targetAttr = targetAttrs[targetIndex];
                // 室内機
                if (targetAttr.AttributeCode == 128 && IsCorrespondingModel(targetAttr))
                    model.AddressList.Add(targetIndex);
            }

            return model;
        }
        #endregion

        #region 各種送信
        /// <summary>
        /// 機能設定（左）選択モニタ値を送信し、結果を取得する。
        /// </summary>
        /// <param name="address">対象アドレス</param>
        /// <param name="functionNo">機能種別番号</param>
        /// <param name="currentValue">現在値</param>
        /// <returns>true:正常 false:異常</returns>
        public bool SendMonitor(int address, IndoorUnitFunctionSetting.eFunctionNumber functionNo, out string currentValue)
        {
            // 機能設定（左）モニタ要求の結果を取得する。
            string resp = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.IndoorUnitFunctionMonReq(address, functionNo).RequestCommand, address);
            bool isOk = MnetCommandsAnalyzer.IndoorUnitFunctionMonReqRes(resp, functionNo, _mtNetPack.ValueDispType.TempDispType, out currentValue);

            // 華氏表示で
            if (_mtNetPack.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
            {
                // 運転切換温度差設定
                if (functionNo == IndoorUnitFunctionSetting.eFunctionNumber.DifferentialOfAuto)
                {
                    decimal val;

                    // If the text does not parse, TryParse leaves val at 0, which the clamp below
                    // then turns into 1.7.
                    decimal.TryParse(currentValue, out val);

                    // 値が1.7以下の場合は1.7とする。
                    if (val <= 1.7M)
                    {
                        // In Fahrenheit the auto-changeover differential is clamped to 1.7, the
                        // DIFFERENTIAL_OF_AUTO_RANGE_FAHRENHEIT_MIN value, so a reading of 1.6 or
                        // a failed parse shows as "1.7".
                        val = 1.7M;
                        // Only the clamped case is reformatted to one decimal place; values above
                        // 1.7 keep the analyzer's own text.
                        currentValue = val.ToString("F1");
                    }
                }
            }

            // The clamp never changes isOk, so a failed response can still hand back a display
            // value of "1.7".
            return isOk;

        }

        /// <summary>
        /// 機能設定（左）選択セットを送信し、結果を取得する。
        /// </summary>
        /// <param name="address">対象アドレス</param>
        /// <param name="functionNo">機能種別番号</param>
        /// <param name="value">設定値</param>
        /// <returns>true:正常 false:異常</returns>
        public bool SendSetting(int address, IndoorUnitFunctionSetting.eFunctionNumber functionNo, double value)
        {
            // 機能設定（左）セット要求の結果を取得する。
            string resp = _mtNetPack.MonManager.Polling(MnetCommandsGenerator.SetIndoorUnitFunction(address, functionNo, value).RequestCommand, address);
            // The value is passed in the unit currently displayed; this method does no range check
            // against the MIN and MAX fields.
            return MnetCommandsAnalyzer.IndoorUnitFunctionSetRes(resp);

        }
        #endregion

        #region その他の処理

        /// <summary>
        /// 華氏モードかどうかを判定する。
        /// </summary>
        /// <returns>true=華氏モード</returns>
        public bool IsFahrenheitMode()
        {
            if (_mtNetPack.ValueDispType.TempDispType == ValueDisplayTypeModel.TempDisplayType.Fahrenheit)
                return true;

            return false;
        }
        #endregion

        #region プライベート処理

        /// <summary>
        /// 指定した機種が、機能設定（左）対象機種かどうかを判定する。
        /// </summary>
        /// <param name="attr">機種属性</param>
        /// <returns>true=対象機種 false=非対象機種</returns>
        private bool IsCorrespondingModel(UnitAttribute attr)
        {
            // The exclusions are checked in order and any match rejects the model; only a model
            // that clears every check is a function-setting target.
            if (attr.IsMds())
                return false;

            if (attr.KisyuCode >= 33 && attr.KisyuCode <= 36)
                return false;

            if (attr.KisyuCode == 48)
                return false;

            if (attr.KisyuCode == 81 || attr.KisyuCode == 82)
                return false;

            // This range covers kisyu codes 85 through 111 inclusive, so 27 codes are excluded
            // here.
            if (attr.KisyuCode >= 85 && attr.KisyuCode <= 111)
                return false;

            if (attr.KisyuCode == 112)
                return false;

            if (attr.KisyuCode == 135 || attr.KisyuCode == 136)
                return false;

            if (attr.KisyuCode == 160)
                return false;

            if (attr.KisyuCode >= 161 && attr.KisyuCode <= 163)
                return false;

            return true;
        }
        #endregion
    }

    /// <summary>
    /// 機能設定（左）モデルクラス
    /// </summary>
    public class IndoorUnitFunctionSettingModel
    {
        /// <summary>
        /// 対象機種
        /// </summary>
        public System.Collections.Generic.List<int> AddressList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IndoorUnitFunctionSettingModel()
        {
            AddressList = new System.Collections.Generic.List<int>();
        }
    }
}
