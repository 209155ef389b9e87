/*
 * Decides which maintenance screens and menus an IC unit offers. Every override reads values from
 * the attribute through UnitAtr at the moment it is called, so the answers follow later changes to
 * the model code (KisyuCode) or type code. Most checks use one of three code groups: 25, 30 and
 * 31; 48, 81 and 82; and 25, 27, 30, 31, 81 and 82. A few methods first check attribute predicates
 * or the language setting. Capabilities not overridden here keep the UnitEnablesBase behaviour.
 */
using System;
using System.CodeDom.Compiler;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    #region IC
    /// <summary>
    /// IC用、機能可否クラス。
    /// </summary>
    internal sealed class IUnitEnablesIC : UnitEnablesBase
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="a">指定ユニット属性オブジェクト。</param>
        internal IUnitEnablesIC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// ユニット情報監視画面の機種ごとの表示制御を行う。
        /// </summary>
        public override bool CanStatusMonitor()
        {
            return true;
        }

        /// <summary>
        /// ユニット状態切替メニューの機種ごとの表示制御
        /// </summary>
        public override bool CanOperate()
        {
            var r = true;
            var kisyuCode = UnitAtr.KisyuCode;
            // (uint)(kisyuCode - 81) <= 1u is true only for 81 and 82. Lower codes wrap to huge
            // unsigned values, so 80 gives 0xFFFFFFFF and fails. Together with 48, these codes
            // hide the state switch menu.
            if (kisyuCode == 48 || (uint)(kisyuCode - 81) <= 1u)
            {
                r = false;
            }
            return r;
        }

        /// <summary>
        /// アクチュエータ操作メニューの表示可否。
        /// </summary>
        public override bool CanActuatorOperate()
        {
            var r = true;
            var kisyuCode = UnitAtr.KisyuCode;
            // The same unsigned range test, here true only for 30 and 31. With 25, these codes
            // disable actuator operation.
            if (kisyuCode == 25 || (uint)(kisyuCode - 30) <= 1u)
            {
                r = false;
            }
            return r;
        }

        /// <summary>
        /// S/Wエラー監視画面の表示可否。
        /// </summary>
        public override bool CanPreErrorMonitor()
        {
            var r = true;
            var kisyuCode = UnitAtr.KisyuCode;
            // This uses the same code group as CanActuatorOperate, so the S/W error monitor is
            // hidden for exactly the same models.
            if (kisyuCode == 25 || (uint)(kisyuCode - 30) <= 1u)
            {
                r = false;
            }
            return r;
        }

        /// <summary>
        /// エラー履歴メニューの機種ごとの表示可否
        /// </summary>
        public override bool CanErrorHistory()
        {
            return true;
        }

        /// <summary>
        /// システムフロー画面の表示可否
        /// </summary>
        public override bool CanDispSystemDiagram()
        {
            var result = true;
            var kisyuCode = UnitAtr.KisyuCode;
            // The system flow screen follows the same 25, 30 and 31 exclusion.
            if (kisyuCode == 25 || (uint)(kisyuCode - 30) <= 1u)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 機器確認メニューの表示可否
        /// </summary>
        public override bool CanSelfDiagnosisMonitor()
        {
            // Only model code 48 gets the device check menu; every other code returns false.
            return UnitAtr.KisyuCode == 48 ? true : false;
        }

        /// <summary>
        /// メモリー監視メニューの表示可否
        /// </summary>
        public override bool CanMemoryMonitor()
        {
            var kisyuCode = UnitAtr.KisyuCode;
            // This is the exact complement of CanOperate: codes 48, 81 and 82 get memory
            // monitoring but not the state switch menu.
            return kisyuCode == 48 || (uint)(kisyuCode - 81) <= 1u;
        }

        /// <summary>
        /// 冷媒配管結線情報変更メニューの表示可否
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            var flag = true;
            var kisyuCode = UnitAtr.KisyuCode;
            // Cases 25, 27, 30 and 31 fall through to one assignment. The default branch adds 81
            // and 82 through the unsigned range test, so six codes in total return false.
            switch (kisyuCode)
            {
                case 25:
                case 27:
                case 30:
                case 31:
                    flag = false;
                    break;
                default:
                    if ((uint)(kisyuCode - 81) <= 1u)
                    {
                        flag = false;
                    }
                    break;
            }
            return flag;
        }

        /// <summary>
        /// 保存容量設定メニューの表示可否
        /// </summary>
        public override bool CanSaveCapacity()
        {
            // IsMds is checked before the model code, so such a unit is refused whatever its code.
            if (UnitAtr.IsMds()) return false;

            var r = true;
            var kisyuCode = UnitAtr.KisyuCode;
            switch (kisyuCode)
            {
                case 25:
                case 27:
                case 30:
                case 31:
                    r = false;
                    break;
                default:
                    if ((uint)(kisyuCode - 81) <= 1u)
                    {
                        r = false;
                    }
                    break;
            }
            return r;
        }

        /// <summary>
        /// 保守ツールFU機能モニター画面の表示可否
        /// </summary>
        public override bool CanFuFunctionMonitor()
        {
            // The language check comes first: in English mode the screen is never offered.
            // Otherwise only type code 127 enables it, whatever the model code.
            if (English.IsEnglish) return false;

            var flag = false;
            if (UnitAtr.TypeCode == 127)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 機能設定メニューの機種ごとの表示可否
        /// </summary>
        public override bool CanSettingFunctionIC()
        {
            // Each of the three attribute predicates vetoes the menu on its own. Only when all are
            // false do codes 25, 30 and 31 decide the result.
            if (UnitAtr.IsKimukoh() || UnitAtr.IsMds())
            {
                return false;
            }
            if (UnitAtr.IsIcFu()) return false;

            var flag = true;
            var kisyuCode = UnitAtr.KisyuCode;
            if (kisyuCode == 25 || (uint)(kisyuCode - 30) <= 1u)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 機能のバックアップ画面の表示可否
        /// </summary>
        public override bool CanFunctionBackUp()
        {
            var flag = true;
            var kisyuCode = UnitAtr.KisyuCode;
            if (kisyuCode == 25 || (uint)(kisyuCode - 30) <= 1u)
            {
                flag = false;
            }
            return flag;
        }
    }
    #endregion
}
