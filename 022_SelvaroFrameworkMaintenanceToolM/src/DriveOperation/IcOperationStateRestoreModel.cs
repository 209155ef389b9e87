using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation
{
    /// <summary>
    /// IC運転状態復元用モデルクラス
    /// </summary>
    [Serializable]
    public class IcOperationStateRestoreModel
    {
        /// <summary>
        /// 復元ファイル作成日時
        /// </summary>
        public DateTime StoreDateTime { get; set; }

        /// <summary>
        /// 親ユニットアドレス
        /// </summary>
        public int ParentAddress { get; set; }

        /// <summary>
        /// アドレス
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// 属性コード
        /// </summary>
        public AttributeCodes Attribute { get; set; }

        /// <summary>
        /// 機種コード
        /// </summary>
        public string Kisyu { get; set; }

        /// <summary>
        /// 機種名
        /// </summary>
        public string KisyuName { get; set; }

        /// <summary>
        /// 表示用機種名
        /// </summary>
        public string DispKisyuName { get; set; }

        /// <summary>
        /// IC 運転状態設定情報
        /// </summary>
        public SettingValue<int> OperationState { get; set; }

        /// <summary>
        /// IC 運転モード設定情報
        /// </summary>
        public SettingValue<int> OperationMode { get; set; }

        /// <summary>
        /// IC 設定温度設定情報
        /// </summary>
        public SettingValue<double> Temp { get; set; }

        /// <summary>
        /// 湿度操作情報
        /// </summary>
        public SettingValue<int> ClutchOperate { get; set; }

        /// <summary>
        /// IC 個別運転／オール運転設定情報
        /// </summary>
        public SettingValue<int> SettingIndividual { get; set; }

        /// <summary>
        /// IC オート2設定情報
        /// </summary>
        public SettingValue<int> Automatic2 { get; set; }

        /// <summary>
        /// IC 設定温度設定情報１
        /// </summary>
        public SettingValue<double> Temp1 { get; set; }

        /// <summary>
        /// IC 設定温度設定情報２
        /// </summary>
        public SettingValue<double> Temp2 { get; set; }

        /// <summary>
        /// IC 設定温度設定情報３
        /// </summary>
        public SettingValue<double> Temp3 { get; set; }

        /// <summary>
        /// IC 設定温度設定情報４
        /// </summary>
        public SettingValue<double> Temp4 { get; set; }

        /// <summary>
        /// IC 設定温度設定情報５
        /// </summary>
        public SettingValue<double> Temp5 { get; set; }


        /// <summary>
        /// 初期化処理
        /// </summary>
        public IcOperationStateRestoreModel()
        {
            // Every setting starts at -1, which doubles as the "not read" marker; assigning -1
            // later through Value clears IsSuccess again, while any other value sets it.
            OperationState = new SettingValue<int>(-1);
            OperationMode = new SettingValue<int>(-1);
            Temp = new SettingValue<double>(-1);
            ClutchOperate = new SettingValue<int>(-1);
            SettingIndividual = new SettingValue<int>(-1);
            Automatic2 = new SettingValue<int>(-1);
            Temp1 = new SettingValue<double>(-1);
            Temp2 = new SettingValue<double>(-1);
            Temp3 = new SettingValue<double>(-1);
            Temp4 = new SettingValue<double>(-1);
            Temp5 = new SettingValue<double>(-1);
        }

        /// <summary>
        /// 取得成功情報初期化処理
        /// </summary>
        public void SetInitializeSuccess()
        {
            // Only the success flags are reset; Value keeps whatever was last stored, so a later
            // assignment of that same non-default value still sets IsSuccess to true.
            OperationState.IsSuccess = false;
            OperationMode.IsSuccess = false;
            Temp.IsSuccess = false;
            ClutchOperate.IsSuccess = false;
            SettingIndividual.IsSuccess = false;
            Automatic2.IsSuccess = false;
            Temp1.IsSuccess = false;
            Temp2.IsSuccess = false;
            Temp3.IsSuccess = false;
            Temp4.IsSuccess = false;
            Temp5.IsSuccess = false;
        }

        /// <summary>
        /// 機種名を取得する
        /// </summary>
        /// <param name="unit">条件</param>
        /// <param name="isDisplay">表示用機種名表示フラグ</param>
        /// <returns>機種名</returns>
        private string GetKisyuName(UnitAttribute unit, bool isDisplay)
        {
            switch ((AttributeCodes)unit.AttributeCode)
            {
                // Indoor units are named from the model code and factory place, so isDisplay makes
                // no difference for them.
                case AttributeCodes.IC:
                    return GetIcKisyuName(unit.KisyuCode, unit.FactoryPlaceCode);

                case AttributeCodes.OC:
                    // Only outdoor units use isDisplay, asking the unit itself for either its
                    // plain or display label.
                    return unit.GetKisyuLabel(isDisplay);

                // Any other attribute leaves both name fields empty.
                default: return string.Empty;
            }

        }

        /// <summary>
        /// IC機種名を取得する
        /// </summary>
        /// <param name="kisyu_code">機種コード</param>
        /// <param name="factory_place_code">工場</param>
        /// <returns>IC機種名</returns>
        private string GetIcKisyuName(int kisyu_code, int factory_place_code)
        {
            switch (kisyu_code)
            {
                case (int)KisyuList.KC0x21: return DriveOperationResource.KisyuName_KC0x21;
                case (int)KisyuList.KC0x22: return DriveOperationResource.KisyuName_KC0x22;
                case (int)KisyuList.KC0x23: return DriveOperationResource.KisyuName_KC0x23;
                case (int)KisyuList.KC0x24:
                    // Model code KC0x24 built at factory place 0x02 has its own name; every other
                    // factory place for that model falls back to the plain KC0x24 name.
                    if (factory_place_code == 0x02)
                        return DriveOperationResource.KisyuName_KC0x24_PC0x02;
                    else
                        return DriveOperationResource.KisyuName_KC0x24;
                // Unknown indoor model codes give an empty name rather than an exception, so the
                // snapshot can still be saved.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// ユニット情報設定
        /// </summary>
        /// <param name="unit">ユニット</param>
        public void SetUnitInfo(UnitAttribute unit)
        {
            // ParentAddress and StoreDateTime are not set here and must be filled in separately.
            this.Address = unit.Address;
            this.Attribute = (AttributeCodes)unit.AttributeCode;
            // The model code as text (UnitAttribute declares no Y(); KisyuName beside it holds the label).
            this.Kisyu = unit.KisyuCode.ToString();
            // Called twice so KisyuName holds the plain label and DispKisyuName the display label;
            // for indoor units both come out identical.
            this.KisyuName = GetKisyuName(unit, false);
            this.DispKisyuName = GetKisyuName(unit, true);
        }

        /// <summary>
        /// 取得済み情報を持つクラス
        /// </summary>
        [Serializable]
        public class SettingValue<T>
        {
            /// <summary>
            /// デフォルト値を取得する
            /// </summary>
            public T DefaultValue { get; private set; }

            /// <summary>
            /// 値
            /// 値設定時に内部判断により取得成功情報を更新する。
            /// </summary>
            private T _value;

            /// <summary>
            /// 値
            /// </summary>
            public T Value
            {
                get { return _value; }
                set
                {
                    // The value is stored before the comparison, so IsSuccess always reflects the
                    // value just assigned.
                    _value = value;

                    // 取得成功か判定
                    IsSuccess = (!DefaultValue.Equals(_value));
                }
            }

            /// <summary>
            /// 取得成功状態を返す
            /// </summary>
            public bool IsSuccess { get; set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="defaultValue">設定値（値の初期化用）</param>
            public SettingValue(T defaultValue)
            {
                DefaultValue = defaultValue;
                // Writes the backing field directly so construction leaves IsSuccess at its
                // default of false, rather than evaluating it through the Value setter.
                _value = defaultValue;
            }
        }
    }
}
