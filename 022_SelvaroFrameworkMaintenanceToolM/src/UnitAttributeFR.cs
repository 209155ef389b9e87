/*
 * Represents this unit type by its identification fields only: it returns a fixed name text, and
 * its constructor sets the base fields to unknown values for the given address and library.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// MNET: FR(ロスナイ)の機種名称を取得するクラス
    /// </summary>
    public class UnitAttributeFR : UnitAttribute
    {
        /// <summary>
        /// MNETの機種名称 (ロスナイの場合ロスナイなので"ロスナイ"が返る)
        /// </summary>
        public override string AttributeName
        {
            get { return MainteToolNetLibrary.MtNetText.Lossnay; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adr">アドレス</param>
        /// <param name="mtNetPackage">MainteToolNetLibraryパッケージ</param>
        public UnitAttributeFR(int adr, MainteToolNetLibrary mtNetPackage)
        {
            // Only base fields are set. The class implements neither IOperationStatus nor
            // IIndoorSeries, so monitors that check those interfaces store nothing extra on it.
            _address = adr;
            _attributeCode = UnitAttribute.UnknownCode;
            _kisyuCode = UnitAttribute.UnknownCode;
            _typeCode = UnitAttribute.UnknownCode;
            _factoryPlaceCode = UnitAttribute.UnknownCode;
            _connectInfo = new ConnectInfo();
            _monitorCommGeneration = 0;
            _mSpec = UnitAttribute.UnknownCode;
            _softwareVersion = MainteToolNetLibrary.Unknown;
            _subSoftwareVersion = MainteToolNetLibrary.Unknown;
            _unitType = MainteToolNetLibrary.Unknown;
            _unitTypeName = "";
            _mtNetPackage = mtNetPackage;
        }
    }
}
