/*
 * Unit record for a BCn/BSn unit. It mirrors the branch-controller record: base-class fields, a
 * capacity, a BC version with its setter, QjThreshold, and the fixed values required by
 * IBranchController. It has only the address constructor.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// BCn/BSnモニター情報クラス
    /// </summary>
    public class UnitAttributeBS : UnitAttribute, IBranchController
    {
        #region フィールド

        /// <summary> 能力 </summary>
        private int _capacity = (int)MainteToolNetLibrary.DATA_NONE;

        #region JugeDispBcand
        /// <summary>分岐コントローラ種別判別用</summary>
        private int _bcver = MainteToolNetLibrary.DATA_NONE;
        #endregion  //JugeDispBcand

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
            get { return Constants.UnitTypeNameBs; }
        }

        #region JugeDispBcand
        /// <summary>
        /// 分岐コントローラ種別判別用
        /// 分岐コントローラのBCバージョン（BCV)を返します
        /// </summary>
        public int BcVersion
        {
            // 999 after construction, until SetBcVersion runs.
            get { return _bcver; }
        }
        #endregion  //JugeDispBcand

        /// <summary> 冷媒流量基準値を取得する。 </summary>
        public int QjThreshold { get; set; }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// BCn/BSnモニター情報クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        public UnitAttributeBS(int adr, MainteToolNetLibrary mtNetPackage)
        {
            _address = adr;
            // 999 marks the attribute, kisyu, type and factory codes as unknown until real values
            // are set.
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
            // Overrides the field initializer value, DATA_NONE, with 999.
            _bcver = 999;
        }

        #endregion コンストラクタ

        #region メソッド

        #region JugeDispBcand

        /// <summary>
        /// 分岐コントローラのBCバージョンを設定する。
        /// </summary>
        /// <param name="bcVer">BCバージョン</param>
        public void SetBcVersion(int bcVer)
        {
            // There is no range check; any int is stored as given.
            _bcver = bcVer;
        }

        #endregion  //JugeDispBcand

        #endregion メソッド
    }
}
