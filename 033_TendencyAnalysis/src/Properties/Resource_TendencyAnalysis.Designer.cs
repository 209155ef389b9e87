namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_TendencyAnalysis.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_TendencyAnalysis {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_TendencyAnalysis() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_TendencyAnalysis", typeof(Resource_TendencyAnalysis).Assembly);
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

        internal static string dayText1 {
            get {
                return ResourceManager.GetString("dayText1", resourceCulture);
            }
        }

        internal static string dayText2 {
            get {
                return ResourceManager.GetString("dayText2", resourceCulture);
            }
        }

        internal static string dayText3 {
            get {
                return ResourceManager.GetString("dayText3", resourceCulture);
            }
        }
    }
}
