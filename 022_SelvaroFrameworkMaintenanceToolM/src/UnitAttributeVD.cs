/*
 * Unit attribute for a VAV unit, adding a VAV group number and the last error code to the common
 * fields. IndividualMonitorVD sets both. It treats a GroupNo other than Consts.CodeInit as the
 * signal to fetch the error code and connect info.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// VAVユニットのクラス
    /// </summary>
    public class UnitAttributeVD : UnitAttribute
    {
        /// <summary>VAVグループ番号</summary>
        private int _groupNo;

        /// <summary>エラーコード</summary>
        private string _errorCode;

        public override string AttributeName
        {
            get { return Consts.tp_val_036; }
        }
        /// <summary>VAVグループ番号</summary>
        public int GroupNo
        {
            get { return _groupNo; }
        }
        /// <summary>エラーコード</summary>
        public string ErrorCode
        {
            get { return _errorCode; }
        }
        /// <summary>セットアップ アドレス</summary>
        public UnitAttributeVD(int adr, MainteToolNetLibrary mtNetPackage)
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
            // The group number starts at Consts.CodeInit, which holds back IndividualMonitorVD's
            // second poll until a group response has been stored. _errorCode stays null until set.
            this._groupNo = Consts.CodeInit;
        }
        /// <summary>VAVグループ番号</summary>
        public void SetGroupNo(int groupNo)
        {
            // No range check, so whatever the group analyzer returned is kept, Consts.CodeInit
            // included.
            this._groupNo = groupNo;
        }
        /// <summary>エラーコード</summary>
        public void SetErrorCode(string errorCode)
        {
            this._errorCode = errorCode;
        }
    }
}
