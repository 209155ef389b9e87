/*
 * Attribute class for LC units. It implements IOperationStatus and IIndoorSeries with
 * auto-properties that have private setters, so values change only through the Set methods.
 * Besides the indoor fields it shares with IMB, it carries ventilation-unit flags: whether the
 * function monitor is shown, damper and auto-damper presence, and humidifier presence.
 * SetVentilationUnitStatus sets all of these together, and HasVentilationUnitFunctionModel exposes
 * the first one. The parameterless constructor leaves every member at its type default, while the
 * two-argument constructor applies the 999 sentinels.
 */
using System;
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LCユニット属性クラス
    /// </summary>
    public class UnitAttributeLC : UnitAttribute, IOperationStatus, IIndoorSeries
    {
        #region プロパティ

        /// <summary>
        /// 機器の通信名を取得する。
        /// </summary>
        public override string AttributeName
        {
            get
            {
                return (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.gcn();
            }
        }

        /// <summary>
        /// エラー履歴取得数。
        /// </summary>
        public int ErrorHistoryNum
        {
            // Only one error history entry is reported, against 10 for IMB and IU.
            get { return 1; }
        }

        /// <summary>
        /// 定格容量を取得する。
        /// </summary>
        public int Capacity { get; private set; }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を取得する。
        /// </summary>
        public int PreErrorDataNum { get; private set; }

        /// <summary>
        /// 運転状態を取得する。
        /// </summary>
        public UpdateOperationStatus.OperationStatus OperationStatus { get; private set; }

        /// <summary>
        /// エラー履歴を取得する。
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// 分岐番号を取得する。
        /// </summary>
        public int BranchNo { get; private set; }

        /// <summary>
        /// グループ番号を取得する。
        /// </summary>
        public int GroupNo { get; private set; }

        /// <summary>
        /// 吸込温度情報を取得する。
        /// </summary>
        public double TempAirIntake { get; private set; }

        /// <summary>
        /// 設定温度情報を取得する。
        /// </summary>
        public double TempAirSet { get; private set; }

        /// <summary>
        /// 0.5度刻みの設定がされているかを取得する。
        /// </summary>
        public bool IsHalfStepEnabled { get; private set; }

        /// <summary>
        /// スリムリバイタイプを取得する。
        /// </summary>
        public int SlimReibaiType { get; private set; }

        /// <summary>
        /// 運転ON･OFF情報を取得する。
        /// </summary>
        public int OnOff { get; private set; }

        /// <summary>
        /// 運転モード情報を取得する。
        /// </summary>
        public int Mode { get; private set; }

        /// <summary>
        /// GHP換気ユニット機能モニター画面の表示可否
        /// </summary>
        public bool CanVentilationUnitFunctionMonitor { get; private set; }

        /// <summary>
        /// GHP換気ユニットダンパー機能モニター画面の表示可否
        /// </summary>
        public bool HasDamperFunction { get; private set; }
        /// <summary>
        /// GHP換気ユニット自動ダンパー装置の有無
        /// </summary>
        public bool HasAutoDamper { get; private set; }

        /// <summary>
        /// GHP換気ユニット加湿機能の有無
        /// </summary>
        public bool HasHumidifierFunction { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ユニット属性クラスのコンストラクタ。
        /// </summary>
        public UnitAttributeLC()
        {
        }

        /// <summary>
        /// ユニット属性クラスのコンストラクタ。
        /// </summary>
        public UnitAttributeLC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // The inherited fields get the same defaults as in the other unit attribute classes.
            this._address = adr;

            this._attributeCode = 999;

            this._kisyuCode = 999;

            this._typeCode = 999;

            this._factoryPlaceCode = 999;

            this._connectInfo = new ConnectInfo();

            this._monitorCommGeneration = 0;

            this._mSpec = 999;

            this._softwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._subSoftwareVersion = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitType = (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.dak();

            this._unitTypeName = "";

            this._mtNetPackage = mtNetPackage;

            // These defaults go through the private setters. IsHalfStepEnabled, SlimReibaiType,
            // ErrorCode and the four ventilation flags are not set here, so they stay false, 0,
            // null and false.
            Capacity = 999;

            PreErrorDataNum = 0;

            // Starts as Stop until SetOperationStatus is called.
            OperationStatus = UpdateOperationStatus.OperationStatus.Stop;

            // BranchNo gets a 999 default even though HasBunkiNo reports false for LC.
            BranchNo = 999;

            GroupNo = 999;

            TempAirIntake = 999;

            TempAirSet = 999;

            OnOff = 999;

            Mode = 999;
        }
        #endregion

        #region SetTカテゴリ

        /// <summary>
        /// 運転状態を設定する。
        /// </summary>
        /// <param name="operationStatus">運転状態情報</param>
        public void SetOperationStatus(UpdateOperationStatus.OperationStatus operationStatus)
        {
            // Each Set method stores its argument as given, with no range check.
            this.OperationStatus = operationStatus;
        }

        /// <summary>
        /// 定格容量を設定する。
        /// </summary>
        /// <param name="capacity">定格容量</param>
        public void SetCapacity(int capacity)
        {
            this.Capacity = capacity;
        }

        /// <summary>
        /// 空調機ユニットS/Wエラーメモリ記憶数を設定する。
        /// </summary>
        /// <param name="preErrorDataNum">空調機ユニットS/Wエラーメモリ記憶数</param>
        public void SetPreErrorDataNum(int preErrorDataNum)
        {
            this.PreErrorDataNum = preErrorDataNum;
        }

        /// <summary>
        /// エラー履歴情報を設定する。
        /// </summary>
        /// <param name="errorCode">エラーコード情報</param>
        public void SetErrorCode(string errorCode)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// 分岐番号を設定する。
        /// </summary>
        /// <param name="branchNo">分岐番号情報</param>
        public void SetBranchNo(int branchNo)
        {
            this.BranchNo = branchNo;
        }

        /// <summary>
        /// グループ番号を設定する。
        /// </summary>
        /// <param name="groupNo">グループ番号情報</param>
        public void SetGroupNo(int groupNo)
        {
            GroupNo = groupNo;
        }

        /// <summary>
        /// 吸込温度情報を設定する。
        /// </summary>
        /// <param name="tempAirIntake">吸込温度情報</param>
        public void SetTempAirIntake(double tempAirIntake)
        {
            this.TempAirIntake = tempAirIntake;
        }

        /// <summary>
        /// 設定温度情報を設定する。
        /// </summary>
        /// <param name="tempAirSet">設定温度情報</param>
        public void SetTempAirSet(double tempAirSet)
        {
            this.TempAirSet = tempAirSet;
        }

        /// <summary>
        /// 0.5度刻みの設定がされているかを設定する。
        /// </summary>
        /// <param name="isHalfStepEnabled">0.5度刻みの設定がされているか</param>
        public void SetIsHalfStepEnabled(bool isHalfStepEnabled)
        {
            IsHalfStepEnabled = isHalfStepEnabled;
        }
        /// <summary>
        /// ユニットスリムリバイユニットタイプを設定する。
        /// </summary>
        /// <param name="slimReibaiType">ユニットスリムリバイユニットタイプ</param>
        public void SetSlimReibaiType(int slimReibaiType)
        {
            SlimReibaiType = slimReibaiType;
        }
        #endregion

        #region HasTカテゴリ

        /// <summary>
        /// 分岐番号を持っているか判定する。
        /// </summary>
        /// <returns>判定結果情報</returns>
        public bool HasBunkiNo()
        {
            // Always false for LC, whereas UnitAttributeIMB returns true.
            return false;
        }

        #endregion

        #region CanTカテゴリ

        /// <summary>
        /// 画面に設定温度を表示可能か判定する。
        /// </summary>
        /// <returns>判定結果情報</returns>
        public bool CanDispTempAirSet()
        {
            // A set temperature below 999 counts as received. The 999 default from the
            // two-argument constructor returns false; after the parameterless constructor,
            // TempAirSet is 0, so this returns true.
            Boolean r = false;
            //設定温度が取得できた場合は表示する（基本的にほとんどのインドアで設定温度は取れる。）
            if ( TempAirSet < 999)
            {
                r = true;
            }
            return r;
        }


        #endregion

        #region CanTCategories

        /// <summary>
        /// 運転ON･OFF情報を設定するメソッド。
        /// </summary>
        public void SetOnOff(int onOff)
        {
            this.OnOff = onOff;
        }

        /// <summary>
        /// 運転モード情報を設定するメソッド。
        /// </summary>
        public void SetMode(int mode)
        {
            this.Mode = mode;
        }

        #endregion

        #region ExtensionMethod

        /// <summary>
        /// 吸込温度を返す。
        /// </summary>
        public double GetTempAirIntake()
        {
            double r = 0;
            ValueDisplayTypeModel type = _mtNetPackage.ValueDispType;

            // A display type other than Celsius or Fahrenheit matches no case and returns 0.
            switch (type.TempDispType)
            {
                //摂氏の場合はそのまま
                case ValueDisplayTypeModel.TempDisplayType.Celius:
                    r = TempAirIntake;
                    break;
                //華氏の場合はF=(C×9/5+32)
                //補正から処理を一部移動。
                case ValueDisplayTypeModel.TempDisplayType.Fahrenheit:
                    // Rounds to one decimal place. For example, 22.7 °C gives 22.7 × 9 / 5 + 32 =
                    // 72.86; times 10 is 728.6; plus 0.5 is 729.1; the cast truncates to 729;
                    // divided by 10.0 gives 72.9.
                    r = (Int32)(((TempAirIntake * 9 / 5 + 32) * 10) + 0.5) / 10.0;
                    break;
            }
            return r;
        }

        //-----------------------------------------------
        /// <summary>
        /// 設定温度を表示単位ごとに返す。
        /// </summary>
        /// <returns>Double　華氏、摂氏の別を返す</returns>
        public double GetTempAirSet()
        {
            ValueDisplayType type = new ValueDisplayType(this._mtNetPackage);

            // Unlike the intake temperature, the set temperature is converted by ValueDisplayType,
            // which also receives the half-step flag.
            return type.ConvertTempValueCurrentSetting(TempAirSet, IsHalfStepEnabled);
        }

        /// <summary>
        /// GHP換気ユニット機能モニター画面の表示可否
        /// </summary>
        public override bool HasVentilationUnitFunctionModel()
        {
            // Returns only the stored flag, which is false until SetVentilationUnitStatus sets it
            // to true.
            return CanVentilationUnitFunctionMonitor;
        }

        /// <summary>
        /// ダンパー・加湿ユニット状態を設定する。
        /// </summary>
        /// <param name="canVentilationUnitFunctionMonitor">機能モニター画面表示可否</param>
        /// <param name="hasDamperFunction">ダンパー機能モニター画面表示可否</param>
        /// <param name="hasAutoDamper">自動ダンパー装置有無</param>
        /// <param name="hasHumidifierFunction">加湿機能有無 </param>
        public void SetVentilationUnitStatus(bool canVentilationUnitFunctionMonitor, bool hasDamperFunction = false, bool hasAutoDamper = false, bool hasHumidifierFunction = false)
        {
            // Only the first flag is required. Omitted flags default to false, so each call
            // replaces all four values rather than updating just one.
            this.CanVentilationUnitFunctionMonitor = canVentilationUnitFunctionMonitor;
            HasDamperFunction = hasDamperFunction;
            HasAutoDamper = hasAutoDamper;
            HasHumidifierFunction = hasHumidifierFunction;
        }

        #endregion


    }
}
