/*
 * Holds one channel's settings for an environment monitoring unit: a measurement category, a
 * measurement range and alarm levels, with each range and alarm value paired with a bool flag. The
 * model stores data and formats unit text only. The sending classes in this document pass its
 * nested models, or the whole object, to the command generator.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// チャンネルの設定情報を保持するモデル
    /// </summary>
    public class ChSettingModel
    {
        /// <summary>測定量</summary>
        public EnvMcMeasurementCategory Category = EnvMcMeasurementCategory.None;
        /// <summary>測定範囲</summary>
        public MeasurementRangeModel MeasurementRange = new MeasurementRangeModel();
        /// <summary>警報レベル設定</summary>
        public AlarmLevelModel AlarmLevel = new AlarmLevelModel();

        /// <summary>
        /// 環境監視ユニットの測定範囲に設定有りかどうかのチェック
        /// </summary>
        /// <returns>設定有りならtrue</returns>
        public bool IsMeasurementRangeConfigured()
        {
            // Returns true as soon as any one of the four range flags is set or a category other
            // than None is chosen. With every flag false and Category None the result is false,
            // whatever the double values hold; they default to 0. MeasurementRange is created
            // along with the object, so this check meets null only if the field is reassigned.
            return MeasurementRange.IsOffsetConfigured ||
                   MeasurementRange.IsLowerLimitConfigured ||
                   MeasurementRange.IsMiddleValueConfigured ||
                   MeasurementRange.IsUpperLimitConfigured ||
                   Category != EnvMcMeasurementCategory.None;
        }

        /// <summary>
        ///  温度と測定量に応じた単位文字を返す
        /// </summary>
        /// <param name="tempType"> 温度単位を摂氏にするか、華氏にするか </param>
        /// <returns></returns>
        public string getMeasurementCategoryUnitStr(ValueDisplayTypeModel.TempDisplayType tempType)
        {
            // The unit text depends on both the caller's temperature display type and this
            // channel's Category, so one channel can give different text for different display
            // settings.
            return EnvMcUtility.getMeasurementCategoryUnitStr(tempType, Category);
        }

        /// <summary>
        /// 測定範囲値モデル
        /// </summary>
        public class MeasurementRangeModel
        {
            /// <summary>上限値設定値</summary> 
            public bool IsUpperLimitConfigured;
            /// <summary>上限値</summary>
            public double UpperLimit;
            /// <summary>中間値設定値</summary>
            public bool IsMiddleValueConfigured;
            /// <summary>中間値</summary>
            public double MiddleValue;
            /// <summary>下限値設定値</summary>
            public bool IsLowerLimitConfigured;
            /// <summary>下限値</summary>
            public double LowerLimit;
            /// <summary>補正値設定値</summary>
            public bool IsOffsetConfigured;
            /// <summary>補正値</summary>
            public double Offset;
        }

        /// <summary>
        /// 警報レベル設定モデル
        /// </summary>
        public class AlarmLevelModel
        {
            /// <summary>上限警報検出値設定値</summary> 
            public bool IsUpperDetectionConfigured;
            /// <summary>上限警報検出値</summary>
            public double UpperDetection;
            /// <summary>上限警報解除値設定値</summary>
            public bool IsUpperCancellationConfigured;
            /// <summary>上限警報解除値</summary>
            public double UpperCancellation;
            /// <summary>下限警報検出値設定値</summary>
            public bool IsLowerDetectionConfigured;
            /// <summary>下限警報検出値</summary>
            public double LowerDetection;
            /// <summary>下限警報解除値設定値</summary>
            public bool IsLowerCancellationConfigured;
            /// <summary>下限警報解除値</summary>
            public double LowerCancellation;
        }
    }
}
