/*
 * Holds the identity of one unit of this kind, with no operation status, capacity or error fields.
 * It adds only its display name and two constructors to the base attribute. The parameterless
 * constructor leaves every base field at its default, while the other constructor presets them.
 */
using System.Xml.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インバーター用のアドレス属性クラス
    /// </summary>
    public class UnitAttributeDIF : UnitAttribute
    {
        #region フィールド

        /// <summary>
        /// システム構成情報取得メソッド
        /// </summary>
        public override string AttributeName => "インバーター";

        #endregion //フィールド

        #region コンストラクタ

        /// <summary>
        /// パラメータ無しコンストラクタ
        /// </summary>
        public UnitAttributeDIF() { }

        /// <summary>
        /// インバータ対応のアドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="adr">アドレス番号</param>
        public UnitAttributeDIF(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Presets the same identity fields as the other attributes but has no capacity to set.
            // IndividualMonitorDIF also passes 999 for kisyu and factory place when it stores the
            // version.
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0.0f;
            _mSpec = 999;
            _softwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _subSoftwareVersion = MnetCommandsAnalyzer.SoftVersionNum;
            _unitType = MnetCommandsAnalyzer.SoftVersionNum;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }

        #endregion //コンストラクタ
    }
}
