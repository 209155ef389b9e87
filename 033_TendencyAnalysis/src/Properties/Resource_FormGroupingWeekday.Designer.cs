namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormGroupingWeekday.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormGroupingWeekday {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormGroupingWeekday() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormGroupingWeekday", typeof(Resource_FormGroupingWeekday).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string FormCancelButton {
            get {
                return ResourceManager.GetString("FormCancelButton", resourceCulture);
            }
        }

        internal static string FormOKButton {
            get {
                return ResourceManager.GetString("FormOKButton", resourceCulture);
            }
        }

        internal static string FormWeekDay1 {
            get {
                return ResourceManager.GetString("FormWeekDay1", resourceCulture);
            }
        }

        internal static string FormWeekDay2 {
            get {
                return ResourceManager.GetString("FormWeekDay2", resourceCulture);
            }
        }

        internal static string FormWeekDay3 {
            get {
                return ResourceManager.GetString("FormWeekDay3", resourceCulture);
            }
        }

        internal static string FormWeekDay4 {
            get {
                return ResourceManager.GetString("FormWeekDay4", resourceCulture);
            }
        }

        internal static string FormWeekDay5 {
            get {
                return ResourceManager.GetString("FormWeekDay5", resourceCulture);
            }
        }

        internal static string FormWeekDay6 {
            get {
                return ResourceManager.GetString("FormWeekDay6", resourceCulture);
            }
        }

        internal static string FormWeekDay7 {
            get {
                return ResourceManager.GetString("FormWeekDay7", resourceCulture);
            }
        }

        internal static string FormWeekday {
            get {
                return ResourceManager.GetString("FormWeekday", resourceCulture);
            }
        }

        internal static string FormWeekdayName {
            get {
                return ResourceManager.GetString("FormWeekdayName", resourceCulture);
            }
        }

        internal static string ja {
            get {
                return ResourceManager.GetString("ja", resourceCulture);
            }
        }

        internal static string zh_TW {
            get {
                return ResourceManager.GetString("zh_TW", resourceCulture);
            }
        }
    }
}
