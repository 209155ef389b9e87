
/*
 * Decides which maintenance functions a button or touch remote controller supports. It switches on
 * the unit's KisyuCode and, for some codes, also checks TypeCode or the device type the library's
 * operating mode says it is connected to. Each check reads UnitAtr at the moment it is called, so
 * the answer follows whatever codes the attribute holds then.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>機種ごとのボタン・タッチリモコンの機能設定クラス</summary>
    internal sealed class IUnitEnablesTR : UnitEnablesBase
    {
        /// <summary>コンストラクタ</summary>
        internal IUnitEnablesTR(UnitAttribute a) : base(a) { }

        #region IUnitEnablesより継承したメンバメソッド、プロパティ等

        /// <summary>
        /// 接続情報参照が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanConnectInfo()
        {
            // Code 1 is enabled only when TypeCode is also 1. Codes 2 through 8 are always
            // enabled. Any other code, including an unset one, returns false.
            switch (UnitAtr.KisyuCode)
            {
                case 1:
                    if (UnitAtr.TypeCode == 1)
                    {
                        return true;
                    }
                    return false;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// エラー履歴が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanErrorHistory()
        {
            switch (UnitAtr.KisyuCode)
            {
                // G50に搭載されているタッチリモコン
                case 1:
                    // Code 1 needs a G50 connection and code 2 a PDI connection, so the same unit
                    // code gives different answers depending on the connected device. Any other
                    // code returns false.
                    if (UnitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50)
                    {
                        return true;
                    }
                    return false;
                case 2:
                    if (UnitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.PDI)
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 自己診断モニタが可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanSelfDiagnosisMonitor()
        {
            if (UnitAtr.KisyuCode == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 接続情報更新が可能かどうか。
        /// </summary>
        /// <returns><c>true</c>可能。</returns>
        public override bool CanChangeConnectInfo()
        {
            // Connect-info update is refused only for code 2, the one code that gets
            // self-diagnosis. Every other code, including unknown ones, is allowed.
            if (UnitAtr.KisyuCode == 2)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
