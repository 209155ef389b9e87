namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormExtractionDate.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormExtractionDate {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormExtractionDate() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormExtractionDate", typeof(Resource_FormExtractionDate).Assembly);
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

        internal static string Info_ClickAllDayOfWeek {
            get {
                return ResourceManager.GetString("Info_ClickAllDayOfWeek", resourceCulture);
            }
        }

        internal static string Info_ClickAllMonth {
            get {
                return ResourceManager.GetString("Info_ClickAllMonth", resourceCulture);
            }
        }

        internal static string Info_ClickCancel {
            get {
                return ResourceManager.GetString("Info_ClickCancel", resourceCulture);
            }
        }

        internal static string Info_ClickClrDayOfWeek {
            get {
                return ResourceManager.GetString("Info_ClickClrDayOfWeek", resourceCulture);
            }
        }

        internal static string Info_ClickClrMonth {
            get {
                return ResourceManager.GetString("Info_ClickClrMonth", resourceCulture);
            }
        }

        internal static string Info_ClickOk {
            get {
                return ResourceManager.GetString("Info_ClickOk", resourceCulture);
            }
        }

        internal static string Info_SelectDayOfWeek {
            get {
                return ResourceManager.GetString("Info_SelectDayOfWeek", resourceCulture);
            }
        }

        internal static string Info_SelectDayOfWeek_State {
            get {
                return ResourceManager.GetString("Info_SelectDayOfWeek_State", resourceCulture);
            }
        }

        internal static string Info_SelectMonth {
            get {
                return ResourceManager.GetString("Info_SelectMonth", resourceCulture);
            }
        }
    }
}
