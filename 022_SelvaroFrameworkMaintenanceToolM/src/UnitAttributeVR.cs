/*
 * Unit attribute for a continuous airflow adjustment unit. It adds no fields and returns a fixed
 * Consts name from AttributeName. Its constructor records the address and library reference and
 * sets codes to Consts.CodeInit, versions and unit type to Consts.SoftwareVersionInit, the type
 * name to empty and the communication generation to 0.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 連続風量調整ユニットのクラス
    /// </summary>
    public class UnitAttributeVR : UnitAttribute
    {
        public override string AttributeName
        {
            get { return Consts.tp_val_046; }
        }

        /// <summary>セットアップ アドレス</summary>
        public UnitAttributeVR(int adr, MainteToolNetLibrary mtNetPackage)
        {
            this._address = adr;									// アドレス
            this._attributeCode = Consts.CodeInit;					// メンテナンスツール属性ユニットコード
            this._kisyuCode = Consts.CodeInit;						// ユニット種別コード
            this._typeCode = Consts.CodeInit;						// 型式コード
            this._factoryPlaceCode = Consts.CodeInit;				// 工場コード
            this._connectInfo = new ConnectInfo();					// 接続情報
            this._monitorCommGeneration = 0;						// 通信世代
            this._mSpec = Consts.CodeInit;							// ユニットの仕様
            this._softwareVersion = Consts.SoftwareVersionInit;		// ソフトウェア番号
            this._subSoftwareVersion = Consts.SoftwareVersionInit;	// ソフトウェアサブ番号
            this._unitType = Consts.SoftwareVersionInit;			// ユニット形式
            this._unitTypeName = "";								// ユニット種別略称
            this._mtNetPackage = mtNetPackage;
        }
    }
}
