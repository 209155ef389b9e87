/*
 * Converts temperatures and capacities for display according to the package's ValueDispType
 * settings, which are read on every call instead of being stored here. Under Celius a temperature
 * passes through unchanged. Otherwise it goes through SearchFTempMethod, or through
 * SearchTempMethodHW for BUWH values. Capacities map between capacity codes and UL model numbers
 * through a fixed table that the constructor fills once.
 */
using System.Collections.Generic;
using static Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValueDisplayTypeModel;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 各データに対する温度／圧力／能力の表示変換処理を公開するクラスです
    /// </summary>
    public class ValueDisplayType
    {
        /// <summary>
        /// 各データに対する温度／圧力／能力の表示変換処理を公開するクラスを初期化します
        /// </summary>
        public ValueDisplayType(MainteToolNetLibrary mtNetPackage)
        {
            _mtNetPackage = mtNetPackage;
            _capaConvTable = new List<CapacityConvertTable>();

            // The table has to be filled before any lookup, and the constructor is the only place
            // that writes it.
            CreateCapacityConvTable();
        }

        /// <summary>
        /// One row of the capacity lookup. A value with no row converts to itself in both
        /// directions.
        /// </summary>
        class CapacityConvertTable
        {
            public int Capacity;
            public int ULModel;

            public CapacityConvertTable(int capacity, int ulModelValue)
            {
                this.Capacity = capacity;
                this.ULModel = ulModelValue;
            }
        }

        /// <summary>
        /// 現在保持している表示設定に従って温度値を表示用に変換します。
        /// 内部で半ステップ温度対応するか単ステップを温度対応するかを処理分岐します。
        /// </summary>
        /// <param name="temp">Celius温度(単位: ℃) または BUWH温度 (単位: Raw Value) [値域: -30.0 ~ 99.5]</param>
        /// <param name="isHalfStep">対象項目が半ステップ項目か</param>
        /// <returns>表示用変換済みの温度値　単位: default設定時[℃] Fahrenheit設定時[°F]</returns>
        public double ConvertTempValueCurrentSetting(double temp, bool isHalfStep)
        {
            double ret = temp;

            // Any setting other than Celius takes the conversion path; Fahrenheit is the only
            // other value.
            if (this._mtNetPackage.ValueDispType.TempDispType != TempDisplayType.Celius) {
                ret = this.ConvertTempValueCtoF(temp, isHalfStep);
            }
            return ret;
        }

        /// <summary>
        /// Celius温度をFahrenheit温度に変換します
        /// </summary>
        /// <param name="temp">Celius温度</param>
        /// <param name="isHalfStep">temp の温度が半ステップ有りかを指定</param>
        /// <returns>Fahrenheit温度</returns>
        public double ConvertTempValueCtoF(double temp, bool isHalfStep)
        {
            double ret = temp;
            // SearchFTemp receives the flag as 1 or 0.
            var halfStep = isHalfStep ? 1 : 0;

            ret = SearchFTempMethod.SearchFTemp(ret, halfStep);
            return ret;
        }

        /// <summary>
        /// 現在保持している表示設定に従ってBUWH温度値を表示用に変換します。
        /// </summary>
        /// <param name="temp">Celius温度(単位: ℃) または BUWH温度 (単位: Raw Value) [値域: -30.0 ~ 99.5]</param>
        /// <returns>表示用変換済みの温度値　単位: default設定時[℃] Fahrenheit設定時[°F]</returns>
        public double ConvertTempValueCurrentSettingForBUWH(double temp)
        {
            double ret = temp;

            if (this._mtNetPackage.ValueDispType.TempDispType != TempDisplayType.Celius) {
                ret = SearchTempMethodHW.SearchFTemp(ret);
            }
            return ret;
        }

        /// <summary>
        /// UL Model番号をもちいる場合の変換に対応
        /// </summary>
        public int ConvertCapaToULModelIfNeeded(int attrCode, int capacity)
        {
            // Both conditions must hold. Under UL_ModelNumber, a capacity with any attribute code
            // other than 128 is returned as given.
            if (this._mtNetPackage.ValueDispType.CapacityDispType == CapacityDisplayType.UL_ModelNumber && 
                attrCode == 128) {
                return this.ConvertCapacityValueCapaToULModel(capacity);
            } else {
                return capacity;
            }
        }

        /// <summary>
        /// 容量コードの値をULモデル表示用に変換した値を返します
        /// </summary>
        /// <param name="capacity">容量コード</param>
        /// <returns>変換後の値</returns>
        /// <remarks>Standardの場合、単に同じ値を返すだけで何も変更しません</remarks>
        public int ConvertCapacityValueCapaToULModel(int capacity)
        {
            int ret = capacity;

            // A linear scan where the first match wins: 25 gives 48, and 7, which has no row,
            // comes back as 7.
            foreach(var item in this._capaConvTable) {
                if (item.Capacity == capacity) {
                    ret = item.ULModel;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// ULモデル名称から変換した容量の値を返します
        /// </summary>
        /// <param name="ulModelValue">容量コード</param>
        /// <returns>変換後の値</returns>
        /// <remarks>Standardの場合、単に同じ値を返すだけで何も変更しません</remarks>
        public int ConvertCapacityValueULModelToCapa(int ulModelValue)
        {
            int ret = ulModelValue;

            // The reverse scan also takes the first match, so 6 gives 3 because codes 3 and 4 both
            // map to 6. A round trip from 4 therefore ends at 3.
            foreach(var item in this._capaConvTable) {
                if (item.ULModel == ulModelValue) {
                    ret = item.Capacity;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 容量コードからULModel番号への変換テーブルを生成
        /// </summary>
        private void CreateCapacityConvTable()
        {
            // Each row holds a capacity code and then a UL model number. Row order matters only
            // for UL values shared by several codes.
            this._capaConvTable.Add(new CapacityConvertTable(2,3));
            this._capaConvTable.Add(new CapacityConvertTable(3,6));
            this._capaConvTable.Add(new CapacityConvertTable(4,6));
            this._capaConvTable.Add(new CapacityConvertTable(5,8));
            this._capaConvTable.Add(new CapacityConvertTable(6,12));
            this._capaConvTable.Add(new CapacityConvertTable(8,15));
            this._capaConvTable.Add(new CapacityConvertTable(10,18));
            this._capaConvTable.Add(new CapacityConvertTable(13,24));
            this._capaConvTable.Add(new CapacityConvertTable(14,27));
            this._capaConvTable.Add(new CapacityConvertTable(16,30));
            this._capaConvTable.Add(new CapacityConvertTable(20,36));
            this._capaConvTable.Add(new CapacityConvertTable(25,48));
            this._capaConvTable.Add(new CapacityConvertTable(28,54));
            this._capaConvTable.Add(new CapacityConvertTable(30,60));
            this._capaConvTable.Add(new CapacityConvertTable(40,72));
            this._capaConvTable.Add(new CapacityConvertTable(50,96));
            this._capaConvTable.Add(new CapacityConvertTable(60,120));
            this._capaConvTable.Add(new CapacityConvertTable(80,144));
            this._capaConvTable.Add(new CapacityConvertTable(90,168));
            this._capaConvTable.Add(new CapacityConvertTable(100,192));
            this._capaConvTable.Add(new CapacityConvertTable(110,216));
            this._capaConvTable.Add(new CapacityConvertTable(120,240));
        }

        /// <summary>
        /// Both fields are set once in the constructor and never replaced.
        /// </summary>
        private MainteToolNetLibrary _mtNetPackage;
        private List<CapacityConvertTable> _capaConvTable;
    }
}
