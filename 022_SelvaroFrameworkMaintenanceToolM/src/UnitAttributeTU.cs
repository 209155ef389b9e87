/*
 * Unit attribute for a virtual unit without a model-specific class. The constructor records the
 * address and library reference and sets every code, version and the connect info to its initial
 * value, leaving real values to later monitoring.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機種依存のユニットが存在しない仮想ユニットのクラス
    /// </summary>
    public class UnitAttributeTU : UnitAttribute
    {
        /// <summary>形名を取得</summary>
        public override string AttributeName
        {
            // The name comes from a Consts entry, not from data read from the unit.
            get { return Consts.tp_val_053; }
        }

        /// <summary>セットアップ アドレス</summary>
        public UnitAttributeTU(int adr, MainteToolNetLibrary mtNetPackage)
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
