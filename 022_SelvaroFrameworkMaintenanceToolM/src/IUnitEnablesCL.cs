
/*
 * Answers which maintenance features the tool offers for this unit kind by overriding the base
 * capability checks. Most answers are fixed. Two of them read the KisyuCode held on UnitAttr, so
 * those two reflect whatever code is stored at the time of the call.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チラーと温調々対応。
    /// </summary>
    internal sealed class IUnitEnablesCL : UnitEnablesBase
    {
        /// <summary>
        /// チラー液温調当専用のアドレス属性クラスのコンストラクタ
        /// </summary>
        /// <param name="a">アドレス属性</param>
        internal IUnitEnablesCL(UnitAttribute a) : base(a) { }

        /// <summary>
        /// ステータスモニタできるかどうか
        /// </summary>
        /// <returns></returns>
        public override bool CanStatusMonitor() => true; //チラー液は個別のモニタがないので常にTrue

        /// <summary>
        /// 事前異常を持っているかどうか
        /// </summary>
        public override bool CanPreErrorMonitor() => true;

        /// <summary>
        /// 16件対応かどうかを判定する
        /// </summary>
        public override bool CanMultiplePreErrorMonitor()
        {
            //新チラー機(温調や？)軸以上の判定
            if (UnitAtr.KisyuCode >= 6)
            {
                // Any KisyuCode of 6 or higher enables the multiple pre-error monitor; for
                // example, 7 returns true and 5 returns false.
                return true;
            }
            return false;
        }
        public override bool CanErrorHistory() => true;

        /// <summary>
        /// 自己診断モニタをもっているかどうか
        /// </summary>
        public override bool CanSelfDiagnosisMonitor() => false;

        /// <summary>
        /// マスタルク変更検知キャッシュできるかどうか
        /// </summary>
        public override bool CanBralefenDataIdentityCache()
        {
            // This check is narrower than the one above: only KisyuCode exactly 6 qualifies, so 7
            // returns false.
            if (UnitAtr.KisyuCode == 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 機能設定ができるかどうか
        /// </summary>
        public override bool CanSettingFunctionChiller() => true;

    }
}
