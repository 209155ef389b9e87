namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormExtraction.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormExtraction {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormExtraction() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormExtraction", typeof(Resource_FormExtraction).Assembly);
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

        internal static string DateTimePickerCustomFormat {
            get {
                return ResourceManager.GetString("DateTimePickerCustomFormat", resourceCulture);
            }
        }

        internal static string ErrSetParam {
            get {
                return ResourceManager.GetString("ErrSetParam", resourceCulture);
            }
        }

        internal static string ErrSetParam2 {
            get {
                return ResourceManager.GetString("ErrSetParam2", resourceCulture);
            }
        }

        internal static string ErrStartEndDay {
            get {
                return ResourceManager.GetString("ErrStartEndDay", resourceCulture);
            }
        }

        internal static string ErrString {
            get {
                return ResourceManager.GetString("ErrString", resourceCulture);
            }
        }

        internal static string MonitorDataChangedMsg {
            get {
                return ResourceManager.GetString("MonitorDataChangedMsg", resourceCulture);
            }
        }
    }
}
