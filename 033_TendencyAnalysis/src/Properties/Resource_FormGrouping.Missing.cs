namespace TendencyAnalysis.Properties {
    // Members the code calls that Resource_FormGrouping.Designer.cs lacks. The designer's own members read a
    // resource whose base name is a hidden bj string; these were never in the checkout and read a
    // plain resource of their own (033_TendencyAnalysis/res/Resource_FormGrouping.Missing.resx).
    internal partial class Resource_FormGrouping {

        /// <summary>
        /// This field is kept apart from the designer's resourceMan, so the members below draw only
        /// on their own .resx and never on the resource the designer members read.
        /// </summary>
        private static global::System.Resources.ResourceManager missingResourceMan;

        /// <summary>
        /// The manager is created on the first read and reused after that. The null check takes no
        /// lock, so two threads arriving first at the same time can each build a manager. The last
        /// assignment stays, and both managers point at the same resource.
        /// </summary>
        internal static global::System.Resources.ResourceManager MissingResourceManager {
            get {
                if (object.ReferenceEquals(missingResourceMan, null)) {
                    // The base name must equal the manifest name the build gives the embedded
                    // Resource_FormGrouping.Missing resources. Otherwise every GetString below
                    // throws MissingManifestResourceException instead of returning null. Satellite
                    // cultures are found under the same base name.
                    missingResourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormGrouping.Missing", typeof(Resource_FormGrouping).Assembly);
                }
                return missingResourceMan;
            }
        }

        internal static string FormGroupingLogCheckBoxBreakdownPeriodStatus {
            get {
                // This reads through the manager above but uses the designer part's
                // resourceCulture field. The Culture set on Resource_FormGrouping therefore
                // governs these strings too, and a null culture means the thread's
                // CurrentUICulture.
                return MissingResourceManager.GetString("FormGroupingLogCheckBoxBreakdownPeriodStatus", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedCheckBoxSwSubVersion {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedCheckBoxSwSubVersion", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonArea {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonArea", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonBlock {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonBlock", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonCapacityCode {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonCapacityCode", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonGroup {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonGroup", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonInverter {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonInverter", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonModel {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonModel", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonMonth {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonMonth", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonPeriod {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonPeriod", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonRefrigerantSystem {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonRefrigerantSystem", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonSw {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonSw", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonUnit {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonUnit", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonUnitGroup {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonUnitGroup", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonWeekday {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonWeekday", resourceCulture);
            }
        }

        internal static string FormGroupingLogCheckedRadioButtonYear {
            get {
                return MissingResourceManager.GetString("FormGroupingLogCheckedRadioButtonYear", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockDecide {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonBlockDecide", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSetting {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonBlockSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingClear {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonBlockSettingClear", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingGetBlockNumberError {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonBlockSettingGetBlockNumberError", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonBlockSettingInitialize {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonBlockSettingInitialize", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonCancel {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonCancel", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonPeriodSetting {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonPeriodSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonPeriodSettingGetPeriodNumberError {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonPeriodSettingGetPeriodNumberError", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonStructureSetting {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonStructureSetting", resourceCulture);
            }
        }

        internal static string FormGroupingLogPushButtonStructureSettingGetStructureNumberError {
            get {
                return MissingResourceManager.GetString("FormGroupingLogPushButtonStructureSettingGetStructureNumberError", resourceCulture);
            }
        }

        /// <summary>
        /// A key missing for the requested culture falls back to the neutral entry in
        /// Resource_FormGrouping.Missing.resx. A key missing there as well makes GetString return
        /// null.
        /// </summary>
        internal static string FormGroupingTextBoxLabelNone {
            get {
                return MissingResourceManager.GetString("FormGroupingTextBoxLabelNone", resourceCulture);
            }
        }

        internal static string FormGroupingTextBoxLabelOn {
            get {
                return MissingResourceManager.GetString("FormGroupingTextBoxLabelOn", resourceCulture);
            }
        }
    }
}
