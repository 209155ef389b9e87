/*
 * Describes one numbered function: its release-level flags, a domestic name, a foreign name and a
 * monitored value, plus an edition level fixed at construction. IsDisplay compares the setting's
 * flags with that edition level, GetEditionSpecificFuncName picks a name by it, and IsValidName
 * builds on that name. ConvertStrToFuFuncReleaseLevel turns the five-character table field into
 * flags.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能名、機能コード保持クラス
    /// </summary>
    public class FuFunctionSetting
    {
        /// <summary>
        /// 機能コード 番号の上限、下限
        /// </summary>
        public const int MIN_SETTING_NUMBER = 1;
        /// <summary>
        /// Function numbers run from 1 to 250; the table loader and the monitor loop both use this
        /// value as their limit.
        /// </summary>
        public const int MAX_SETTING_NUMBER = 250;
        /// <summary>機能番号不存在時の機能モニタ値</summary>
        private const int NON_FUNCTION_VALUE = 255;

        /// <summary>リリースレベル</summary>
        [FlagsAttribute]
        public enum FuFunctionReleaseLevel : byte
        {
            /// <summary>
            /// Each member is a separate bit, so levels combine with |; all five together make
            /// 0x1F.
            /// </summary>
            None          = 0,
            ForeignSimple = 1,
            ForeignNormal = 2,
            DomesticSimple= 4,
            DomesticNormal= 8,
            DomesticBRINOBEX= 0x10,
        }

        /// <summary>
        /// 表番号
        /// </summary>
        public int FunctionNumber;
        /// <summary>
        /// リリースレベル
        /// </summary>
        public FuFunctionReleaseLevel ReleaseLevel;
        /// <summary>
        /// 国内用機能名称
        /// </summary>
        public string DomesticFunctionName;
        /// <summary>
        /// 海外用機能名称
        /// </summary>
        public string ForeignFunctionName;
        /// <summary>
        /// 機能値
        /// </summary>
        public int Value;
        /// <summary>
        /// 編集のリリースレベル
        /// </summary>
        private FuFunctionSetting.FuFunctionReleaseLevel _editionReleaseLevel;
        #region Public Method

        /// <summary>
        /// The edition level cannot change after construction, and it drives both IsDisplay and the
        /// name choice.
        /// </summary>
        public FuFunctionSetting(FuFunctionReleaseLevel editionReleaseLevel)
        {
            _editionReleaseLevel = editionReleaseLevel;
        }

        public bool IsDisplay()
        {
            // With no edition level nothing is shown, even though x & 0 == 0 would otherwise make
            // the check below true.
            if (_editionReleaseLevel == FuFunctionReleaseLevel.None)
            {
                return false;
            }
            // Every bit of the edition level must be present in ReleaseLevel. Example: edition
            // DomesticNormal (0x08) against ReleaseLevel 0x0A gives 0x08, so the result is true;
            // against 0x04 it gives 0, so false.
            return ((ReleaseLevel & _editionReleaseLevel) == _editionReleaseLevel);
        }
        /// <summary>
        /// 機能番号に割り当てられた機能名があるかの判定
        /// </summary>
        /// <returns>機能名あり、名前1バイト以上ならtrue, 名前0バイトならfalse</returns>
        public bool IsValidName()
        {
            // A null or empty name counts as invalid, and that includes the empty string returned
            // for combined edition levels.
            return !string.IsNullOrEmpty(GetEditionSpecificFuncName());
        }

        /// <summary>
        /// 機能番号に割り当てられた機能名があるかの判定
        /// </summary>
        /// <returns>機能名あり、値が255でなければtrue, 255ならfalse</returns>
        public bool IsValidValue()
        {
            // Value starts at 0, so a setting that was never filled counts as valid.
            return (NON_FUNCTION_VALUE != Value);
        }

        /// <summary>
        /// 編集のリリースレベルより機能名を取得する関数
        /// </summary>
        /// <returns>機能名</returns>
        public string GetEditionSpecificFuncName()
        {
            string funcName = string.Empty;
            // Only single-bit edition levels pick a name: foreign levels take ForeignFunctionName
            // and domestic levels take DomesticFunctionName. Every combination, listed or not,
            // falls through with an empty string.
            switch (_editionReleaseLevel)
            {
                case FuFunctionReleaseLevel.None: break;
                case FuFunctionReleaseLevel.ForeignSimple: funcName = ForeignFunctionName; break;
                case FuFunctionReleaseLevel.ForeignNormal: funcName = ForeignFunctionName; break;
                case FuFunctionReleaseLevel.ForeignSimple | FuFunctionReleaseLevel.ForeignNormal: break;
                case FuFunctionReleaseLevel.DomesticSimple: funcName = DomesticFunctionName; break;
                case FuFunctionReleaseLevel.ForeignSimple | FuFunctionReleaseLevel.DomesticSimple: break;
                case FuFunctionReleaseLevel.ForeignNormal | FuFunctionReleaseLevel.DomesticSimple: break;
                case FuFunctionReleaseLevel.ForeignSimple | FuFunctionReleaseLevel.ForeignNormal | FuFunctionReleaseLevel.DomesticSimple: break;
                case FuFunctionReleaseLevel.DomesticNormal: funcName = DomesticFunctionName; break;
                case FuFunctionReleaseLevel.DomesticBRINOBEX: funcName = DomesticFunctionName; break;
                default: break;
            }
            return funcName;
        }

        /// <summary>
        /// FuFunctionModel.FunctionReleaseLevelの表記を基にFuFunctionModel.FuFunctionReleaseLevel型に変換
        /// </summary>
        /// <param name="functionReleaseLevelString">FuFunctionReleaseLevel文字列 R1～R5 R1:国内アドバンスド R2:国内レギュラー R3:国内シンプル R4:海外レギュラー R5:海外シンプル</param>
        /// <returns>FuFunctionReleaseLevel列挙子</returns>
        public static FuFunctionReleaseLevel ConvertStrToFuFuncReleaseLevel(string functionReleaseLevelString)
        {
            FuFunctionReleaseLevel functionReleaseLevel = FuFunctionReleaseLevel.None;

            // Any string that is not exactly five characters gives None. Positions 0 to 4 map to
            // DomesticBRINOBEX, DomesticNormal, DomesticSimple, ForeignNormal and ForeignSimple;
            // for example "01001" gives DomesticNormal | ForeignSimple.
            if (functionReleaseLevelString.Length == 5)
            {
                // Only the character '1' sets a flag; any other character leaves that flag clear.
                if (functionReleaseLevelString[0] == '1')
                {
                    functionReleaseLevel |= FuFunctionReleaseLevel.DomesticBRINOBEX;
                }
                if (functionReleaseLevelString[1] == '1')
                {
                    functionReleaseLevel |= FuFunctionReleaseLevel.DomesticNormal;
                }
                if (functionReleaseLevelString[2] == '1')
                {
                    functionReleaseLevel |= FuFunctionReleaseLevel.DomesticSimple;
                }
                if (functionReleaseLevelString[3] == '1')
                {
                    functionReleaseLevel |= FuFunctionReleaseLevel.ForeignNormal;
                }
                if (functionReleaseLevelString[4] == '1')
                {
                    functionReleaseLevel |= FuFunctionReleaseLevel.ForeignSimple;
                }
            }
            // A None result makes IsDisplay return false for this setting, whatever the edition
            // level.
            return functionReleaseLevel;
        }
        #endregion
    }
}
