/*
 * Gives callers the temperature display unit, Celsius or Fahrenheit, taken from the maintenance
 * library passed in at construction.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// インターロック回路オプションクラス
    /// </summary>
    public class InterlockOption
    {
        /// <summary>
        /// メンテナンスツールライブラリ
        /// </summary>
        MainteToolNetLibrary _mtNetPack;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">メンテナンスツールライブラリ</param>
        public InterlockOption(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 温度表示単位（℃or℉）を取得する
        /// </summary>
        /// <returns>温度表示単位</returns>
        public ValueDisplayTypeModel.TempDisplayType GetTempDispType()
        {
            // The unit is read fresh on each call, so a change to the library's display setting
            // shows up on the next call.
            return _mtNetPack.ValueDispType.TempDispType;
        }

    }
}
