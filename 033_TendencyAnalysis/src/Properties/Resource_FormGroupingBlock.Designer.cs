namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormGroupingBlock.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormGroupingBlock {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormGroupingBlock() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormGroupingBlock", typeof(Resource_FormGroupingBlock).Assembly);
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

        internal static string FormBlock {
            get {
                return ResourceManager.GetString("FormBlock", resourceCulture);
            }
        }

        internal static string FormBlockName {
            get {
                return ResourceManager.GetString("FormBlockName", resourceCulture);
            }
        }
    }
}
