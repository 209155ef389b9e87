/*
 * Attribute class for KA units that adds only a communication name and a constructor to
 * UnitAttribute. The constructor gives the inherited fields the shared defaults: the given address
 * and package, 999 for the attribute, model, type, factory and spec codes, generation 0, and an
 * empty ConnectInfo.
 */
using System.CodeDom.Compiler;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// KAユニット属性クラス
    /// </summary>
    public class UnitAttributeKA : UnitAttribute
    {
        #region プロパティ

        /// <summary>
        /// 機器の通信名を取得する。
        /// </summary>
        public override string AttributeName
        {
            get
            {
                return (string)Selvaro.Framework.CommunicationEngine.Mnet.tv.gco();
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ユニット属性クラスのコンストラクタ。
        /// </summary>
        public UnitAttributeKA(int adr, MainteToolNetLibrary mtNetPackage)
        {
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

            // _unitTypeName starts empty, while _unitType gets its value from the same call used
            // for both version strings.
            this._unitTypeName = "";

            this._mtNetPackage = mtNetPackage;
        }
        #endregion
    }
}
