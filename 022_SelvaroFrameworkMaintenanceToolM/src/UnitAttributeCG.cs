/*
 * Holds per-unit data for this group using only the base UnitAttribute fields, with no operation
 * status, capacity or error history. The constructor stores the address and package and sets the
 * codes and MSpec to 999. It sets the version and unit type texts to the hyphen label and the type
 * name to empty, the placeholders that monitoring replaces.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラーナイトパージ等系統個別情報の保持用クラス
    /// </summary>
    public class UnitAttributeCG : UnitAttribute
    {
        /// <summary>チラーナイトパージ等系統の機種属性名</summary>
        public override string AttributeName
        {
            // The label is looked up from MessageLibrary on every read.
            get { return MessageLibrary.GetLabel(MessageLibrary.MessageKey.CHYUNIT_YOTEI_STRING); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="mtNetPackage"></param>
        public UnitAttributeCG(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // アドレスと機種属性コードをprivate属性へ格納する
            _address = adr;
            _attributeCode = 999;
            _kisyuCode = 999;
            _typeCode = 999;
            _factoryPlaceCode = 999;
            // Starts as an empty ConnectInfo, so it is not null before connection info is read.
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0;
            _mSpec = 999;
            _softwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _subSoftwareVersion = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _unitType = MessageLibrary.GetLabel(MessageLibrary.MessageKey.HYPHEN);
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }
    }
}
