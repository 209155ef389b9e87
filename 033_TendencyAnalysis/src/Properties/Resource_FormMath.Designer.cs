namespace TendencyAnalysis.Properties {
    // Resource class the code calls but the checkout lacks; written like the designer's other
    // Resource_* classes, over Resource_FormMath.resx (shipped in 033_TendencyAnalysis/res).
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormMath {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource_FormMath() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormMath", typeof(Resource_FormMath).Assembly);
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

        internal static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }

        internal static string ArgComma {
            get {
                return ResourceManager.GetString("ArgComma", resourceCulture);
            }
        }

        internal static string ArgEnd {
            get {
                return ResourceManager.GetString("ArgEnd", resourceCulture);
            }
        }

        internal static string ArgLeft {
            get {
                return ResourceManager.GetString("ArgLeft", resourceCulture);
            }
        }

        internal static string ArgOperator {
            get {
                return ResourceManager.GetString("ArgOperator", resourceCulture);
            }
        }

        internal static string ArgRight {
            get {
                return ResourceManager.GetString("ArgRight", resourceCulture);
            }
        }

        internal static string ArgRightBlank {
            get {
                return ResourceManager.GetString("ArgRightBlank", resourceCulture);
            }
        }

        internal static string Ave {
            get {
                return ResourceManager.GetString("Ave", resourceCulture);
            }
        }

        internal static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }

        internal static string Div {
            get {
                return ResourceManager.GetString("Div", resourceCulture);
            }
        }

        internal static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }

        internal static string Greater {
            get {
                return ResourceManager.GetString("Greater", resourceCulture);
            }
        }

        internal static string GreaterEqual {
            get {
                return ResourceManager.GetString("GreaterEqual", resourceCulture);
            }
        }

        internal static string Into {
            get {
                return ResourceManager.GetString("Into", resourceCulture);
            }
        }

        internal static string Less {
            get {
                return ResourceManager.GetString("Less", resourceCulture);
            }
        }

        internal static string LessEqual {
            get {
                return ResourceManager.GetString("LessEqual", resourceCulture);
            }
        }

        internal static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        internal static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }

        internal static string Minus {
            get {
                return ResourceManager.GetString("Minus", resourceCulture);
            }
        }

        internal static string Mul {
            get {
                return ResourceManager.GetString("Mul", resourceCulture);
            }
        }

        internal static string Not {
            get {
                return ResourceManager.GetString("Not", resourceCulture);
            }
        }

        internal static string NotEqual {
            get {
                return ResourceManager.GetString("NotEqual", resourceCulture);
            }
        }

        internal static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }

        internal static string Over {
            get {
                return ResourceManager.GetString("Over", resourceCulture);
            }
        }

        internal static string Plus {
            get {
                return ResourceManager.GetString("Plus", resourceCulture);
            }
        }

        internal static string Sum {
            get {
                return ResourceManager.GetString("Sum", resourceCulture);
            }
        }

        internal static string Sumtime {
            get {
                return ResourceManager.GetString("Sumtime", resourceCulture);
            }
        }

        internal static string Under {
            get {
                return ResourceManager.GetString("Under", resourceCulture);
            }
        }
    }
}
