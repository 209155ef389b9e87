/*
 * Reports which maintenance operations are enabled for units of this group by overriding the
 * capability checks of UnitEnablesBase. Some answers are fixed, while others depend on the kisyu
 * code, the type code and the connection device held in UnitAtr. If the kisyu code still holds
 * 999, as the attribute constructors in this document set it, CanMultiplePreErrorMonitor returns
 * true and CanBralefenDataIdentityCache returns false.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ビワ系 実行可能処理リスト
    /// </summary>
    internal sealed class IUnitEnablesCH : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="a"></param>
        internal IUnitEnablesCH(UnitAttribute a) : base(a) { }

        /// <summary>
        /// 状態監視が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// 表示データ監視が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanPreErrorMonitor()
        {
            return true;
        }

        /// <summary>
        /// 表示データ監視が可能か？(複数プリエラー取得対応)
        /// </summary>
        /// <returns></returns>
        public override bool CanMultiplePreErrorMonitor()
        {
            // Kisyu codes of 113 and above enable multiple pre-error retrieval. For example, 112
            // gives false, and 113 or 200 gives true.
            if(UnitAtr.KisyuCode >= 113)
                return true;
            else
                return false;
        }

        /// <summary>
        /// エラー履歴の取得が可能か？
        /// </summary>
        /// <returns></returns>
        public override bool CanErrorHistory()
        {
            // G50で種別1の場合取得できない
            if(UnitAtr.MainteToolNetLibrary.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50 && UnitAtr.TypeCode == 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 不揮発性メモリデータ取得可否
        /// </summary>
        /// <returns></returns>
        public override bool CanBralefenDataIdentityCache()
        {
            // Only codes 113 to 115 return true. Any other value, including the initial 999,
            // returns false.
            switch (UnitAtr.KisyuCode)
            {
                /* ビワ系 */
                case 113:
                case 114:
                case 115:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// チラー機能設定が可能か？
        /// </summary>
        public override bool CanSettingFunctionChiller()
        {
            return true;
        }

    }
}
