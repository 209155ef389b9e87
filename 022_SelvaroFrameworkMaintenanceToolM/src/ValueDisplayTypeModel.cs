namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユーザーの判断で表示切替が可能な値情報を保持するモデルです
    /// </summary>
    public class ValueDisplayTypeModel
    {
        /// <summary>
        /// ユーザーの判断で表示切替が可能な値情報を保持するモデルを初期化します
        /// </summary>
        /// <param name="tempType">温度表示種類</param>
        /// <param name="pressureType">圧力表示種類</param>
        /// <param name="capacityType">容量表示種類</param>
        public ValueDisplayTypeModel(TempDisplayType tempType, PressureDisplayType pressureType, CapacityDisplayType capacityType, ProductBrandDisplayType productBrandType = ProductBrandDisplayType.MelvirixElectric)
        {
            // The settings are fixed at construction; there are no setters, so changing the
            // display type needs a new model.
            this._temp = tempType;
            this._pressure = pressureType;
            this._capacity = capacityType;
            // When omitted, the brand defaults to the first member of ProductBrandDisplayType.
            this._productBrand = productBrandType;
        }

        /// <summary>
        /// 温度表示種類
        /// </summary>
        public TempDisplayType TempDispType
        {
            get
            {
                return this._temp;
            }
        }

        /// <summary>
        /// 圧力表示種類
        /// </summary>
        public PressureDisplayType PressureDispType
        {
            get
            {
                return this._pressure;
            }
        }

        /// <summary>
        /// 容量特記種類
        /// </summary>
        public CapacityDisplayType CapacityDispType
        {
            get
            {
                return this._capacity;
            }
        }

        /// <summary>
        /// ブランド表示種類
        /// </summary>
        public ProductBrandDisplayType ProductBrandDispType
        {
            get
            {
                return this._productBrand;
            }
        }

        /// <summary>
        /// 温度種類
        /// </summary>
        public enum TempDisplayType
        {
            /// <summary>
            /// 摂氏
            /// </summary>
            Celius,

            /// <summary>
            /// 華氏
            /// </summary>
            Fahrenheit
        }


        /// <summary>
        /// 圧力種類
        /// </summary>
        public enum PressureDisplayType
        {
            /// <summary>
            /// kgf/cm²
            /// </summary>
            KgfPerCm2,

            /// <summary>
            /// PSI
            /// </summary>
            PSI,

            /// <summary>
            /// MPa
            /// </summary>
            MPa
        }

        /// <summary>
        /// 容量特記表示種を表します。
        /// </summary>
        public enum CapacityDisplayType
        {
            /// <summary>
            /// 容量コード　※容量コード =実能力表示値　※初期値
            /// </summary>
            CapacityCode,

            /// <summary>
            /// UL Model番号
            /// </summary>
            UL_ModelNumber
        }

        /// <summary>
        /// ブランド表示種別
        /// </summary>
        public enum ProductBrandDisplayType
        {
            /// <summary>
            /// 自社ブランド(初期値)
            /// </summary>
            MelvirixElectric,

            /// <summary>
            /// 提携ブランド
            /// </summary>
            QuavarixRand
        }

        private TempDisplayType _temp;
        private PressureDisplayType _pressure;
        private CapacityDisplayType _capacity;
        private ProductBrandDisplayType _productBrand;
    }
}
