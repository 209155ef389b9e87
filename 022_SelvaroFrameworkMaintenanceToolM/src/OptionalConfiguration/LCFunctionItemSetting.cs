/*
 * Derives from ICFunctionItemSetting and passes the MainteToolNetLibrary straight to the base
 * constructor. It adds two constants and a static test for whether a unit is an impact-code
 * migration target. Both IsTargetUnit overloads reduce to the same single comparison on the unit's
 * attribute code.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OptionalConfiguration
{
    public class LCFunctionItemSetting : ICFunctionItemSetting
    {
        /// <summary>最小点検機能値</summary>
        public const int MIN_FUNCTION_VALUE = 0;

        /// <summary>点検機能コード NO</summary>
        public const int CHECK_FUNCTION_NO = 1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">MainteToolクラス</param>
        public LCFunctionItemSetting(MainteToolNetLibrary mtNetPack)
            : base(mtNetPack) { }

        /// <summary>
        /// 影響度コード移行対象ユニットかどうか
        /// </summary>
        /// <param name="unitAtrInfo">UnitAtrInfo</param>
        /// <returns></returns>
        public static bool IsTargetUnit(UnitAtrInfo unitAtrInfo)
        {
            // Delegates to the int overload, so both overloads keep one shared rule; a null
            // unitAtrInfo throws NullReferenceException here.
            return IsTargetUnit(unitAtrInfo.AttributeCode);
        }

        /// <summary>
        /// 影響度コード移行対象ユニットかどうか
        /// </summary>
        /// <param name="attributeCode">ユニット属性</param>
        /// <returns>影響度コード移行対象ユニットの場合true、違う場合false</returns>
        public static bool IsTargetUnit(int attributeCode)
        {
            // Only attribute code 129 matches; any other value, including 0 or a negative, gives
            // false.
            return attributeCode == 129;
        }
    }
}
