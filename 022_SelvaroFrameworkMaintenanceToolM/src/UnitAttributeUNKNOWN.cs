/*
 * Unit attribute for a unit whose type is not known. Apart from its AttributeName constant it adds
 * nothing to UnitAttribute. Its constructor sets the same initial values as the TU attribute:
 * Consts.CodeInit codes, Consts.SoftwareVersionInit versions, an empty type name, generation 0 and
 * an empty ConnectInfo.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機種依存のユニットが存在しない不明ユニットのクラス
    /// </summary>
    public class UnitAttributeUNKNOWN : UnitAttribute
    {
        /// <summary>形名を取得</summary>
        public override string AttributeName
        {
            get { return Consts.tp_val_054; }
        }

        /// <summary>セットアップ アドレス</summary>
        public UnitAttributeUNKNOWN(int adr, MainteToolNetLibrary mtNetPackage)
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
            // The type name stays empty after monitoring because IndividualMonitorUNKNOWN never
            // sets one.
            this._unitTypeName = "";								// ユニット種別略称
            this._mtNetPackage = mtNetPackage;
        }
    }    
}
