namespace TendencyAnalysis.Properties {
    // Members the code calls that the designer class in Resource_FormGrouping.Designer.cs lacks.
    // They read through the class's ResourceManager, whose base name is a hidden bj string, so
    // they stop there like the designer's own members; no .resx can be shipped for them.
    internal partial class Resource_FormGrouping {

        internal static string FormGroupingLogCheckBoxBreakdownPeriodStatus {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckBoxBreakdownPeriodStatus", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedCheckBoxSwSubVersion {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedCheckBoxSwSubVersion", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonArea {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonArea", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonBlock {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonBlock", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonCapacityCode {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonCapacityCode", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonGroup {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonGroup", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonInverter {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonInverter", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonModel {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonModel", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonMonth {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonMonth", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonPeriod {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonPeriod", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonRefrigerantSystem {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonRefrigerantSystem", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonSw {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonSw", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonUnit {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonUnit", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonUnitGroup {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonUnitGroup", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonWeekday {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonWeekday", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonYear {
            get {
                return ResourceManager.GetString("FormGroupingLogCheckedRadioButtonYear", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockDecide {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonBlockDecide", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSetting {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonBlockSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingClear {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonBlockSettingClear", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingGetBlockNumberError {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonBlockSettingGetBlockNumberError", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingInitialize {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonBlockSettingInitialize", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonCancel {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonCancel", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonPeriodSetting {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonPeriodSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonPeriodSettingGetPeriodNumberError {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonPeriodSettingGetPeriodNumberError", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonStructureSetting {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonStructureSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonStructureSettingGetStructureNumberError {
            get {
                return ResourceManager.GetString("FormGroupingLogPushButtonStructureSettingGetStructureNumberError", resourceCulture);
            }
        }

        internal static string FormGroupingTextBoxLabelNone {
            get {
                return ResourceManager.GetString("FormGroupingTextBoxLabelNone", resourceCulture);
            }
        }

        internal static string FormGroupingTextBoxLabelOn {
            get {
                return ResourceManager.GetString("FormGroupingTextBoxLabelOn", resourceCulture);
            }
        }
    }
}
