/*
 * Unit record for a branch controller. Besides the base-class fields it keeps a capacity and a BC
 * version, and it exposes QjThreshold and the fixed values required by IBranchController.
 * IsSimplifiedBC is a static test of three identification codes and works on any UnitAttribute.
 */
using System;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 分岐コントローラのユニット情報クラス
    /// </summary>
    public class UnitAttributeBC : UnitAttribute , IBranchController
    {
        #region フィールド

        /// <summary>能力</summary>
        private int _capacity = (int)MainteToolNetLibrary.DATA_NONE;

        /// <summary>分岐コントローラ種別判別用</summary>
        private int _bcver = (int)MainteToolNetLibrary.DATA_NONE;

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// エラー履歴の初期取得件数
        /// </summary>
        public int ErrorHistoryInitialCount { get { return 10; } }

        /// <summary>
        /// 室内、以外は常にFalseです
        /// </summary>
        public bool IsIndoorUnitSeries { get { return false; } }

        /// <summary> ユニットタイプ名を取得する。 </summary>
        public override string AttributeName
        {
            // Fixed constant, independent of any monitored data.
            get { return Constants.UnitTypeNameBc; }
        }
        /// <summary>
        /// 分岐コントローラ種別判別用
        /// 分岐コントローラのBCバージョン（BCV)を返します
        /// </summary>
        public int BcVersion
        {
            // 999 after the address constructor. The parameterless constructor leaves the field
            // initializer value, DATA_NONE, instead.
            get { return _bcver; }
        }

        /// <summary> 冷媒流量基準値を取得する。 </summary>
        public int QjThreshold { get; set; }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnitAttributeBC()
        {
        }

        /// <summary>
        /// 分岐コントローラのユニット情報クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        public UnitAttributeBC(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            // 999 marks the attribute, kisyu, type and factory codes as unknown; IsSimplifiedBC
            // never matches while these placeholders remain.
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _capacity = 999;
            _monitorCommGeneration = 0f;
            _mSpec = MainteToolNetLibrary.MSPEC_NON;
            _softwareVersion = Constants.NOT_SOFTWAREVERSION;
            _subSoftwareVersion = Constants.NOT_SOFTWAREVERSION;
            _unitType = Constants.NOT_BNRUNITTYPE;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
            // Stays 999 until SetBcVersion replaces it.
            _bcver = 999;
        }
        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        /// 分岐コントローラのBCバージョンを設定する。
        /// </summary>
        /// <param name="bcVer">BCバージョン</param>
        public void SetBcVersion(int bcVer)
        {
            // There is no range check; any int is stored as given.
            _bcver = bcVer;
        }

        /// <summary>
        /// 引数に指定したユニットが簡易版の分岐ならtrueを返します。
        /// </summary>
        /// <param name="unit">ユニット情報</param>
        public static bool IsSimplifiedBC(UnitAttribute unit)
        {
            // True only when all three codes match at once: attribute 132, kisyu 6 and type 49. A
            // mismatch in any one of them gives false.
            return (
                unit.AttributeCode == 132 &&
                unit.KisyuCode == 6 &&
                unit.TypeCode == 49
                );
        }

        #endregion メソッド
    }
}
