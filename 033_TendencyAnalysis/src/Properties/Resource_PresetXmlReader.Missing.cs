namespace TendencyAnalysis.Properties {
    // Members the code calls that Resource_PresetXmlReader.Designer.cs lacks. The designer's own members read a
    // resource whose base name is a hidden bj string; these were never in the checkout and read a
    // plain resource of their own (033_TendencyAnalysis/res/Resource_PresetXmlReader.Missing.resx).
    internal partial class Resource_PresetXmlReader {

        /// <summary>
        /// Kept apart from the designer's manager so these keys resolve only against their own
        /// embedded resource.
        /// </summary>
        private static global::System.Resources.ResourceManager missingResourceMan;

        /// <summary>
        /// Created on first access. Concurrent first reads may each build one, but all read the
        /// same resource and the last assignment stays.
        /// </summary>
        internal static global::System.Resources.ResourceManager MissingResourceManager {
            get {
                if (object.ReferenceEquals(missingResourceMan, null)) {
                    // The base name must equal the embedded resource's manifest name. If it
                    // drifts, the first lookup throws MissingManifestResourceException for every
                    // key here.
                    missingResourceMan = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_PresetXmlReader.Missing", typeof(Resource_PresetXmlReader).Assembly);
                }
                return missingResourceMan;
            }
        }

        internal static string XmlReaderAxisDecision {
            get {
                // Uses the class-wide resourceCulture, and null means the current UI culture. Keys
                // match case-sensitively, and an absent key returns null.
                return MissingResourceManager.GetString("XmlReaderAxisDecision", resourceCulture);
            }
        }

        internal static string XmlReaderAxisDecisionRegex {
            get {
                return MissingResourceManager.GetString("XmlReaderAxisDecisionRegex", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryDataPass {
            get {
                return MissingResourceManager.GetString("XmlReaderCategoryDataPass", resourceCulture);
            }
        }

        /// <summary>
        /// Property and key share this exact spelling; renaming one without the resx entry makes
        /// the getter return null.
        /// </summary>
        internal static string XmlReaderCategoryDataPatten {
            get {
                return MissingResourceManager.GetString("XmlReaderCategoryDataPatten", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryImmediate {
            get {
                return MissingResourceManager.GetString("XmlReaderCategoryImmediate", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryMetric {
            get {
                return MissingResourceManager.GetString("XmlReaderCategoryMetric", resourceCulture);
            }
        }

        internal static string XmlReaderDirectorysPath {
            get {
                return MissingResourceManager.GetString("XmlReaderDirectorysPath", resourceCulture);
            }
        }

        internal static string XmlReaderFactoryPreset {
            get {
                return MissingResourceManager.GetString("XmlReaderFactoryPreset", resourceCulture);
            }
        }

        internal static string XmlReaderPressKgAndTempC {
            get {
                return MissingResourceManager.GetString("XmlReaderPressKgAndTempC", resourceCulture);
            }
        }

        internal static string XmlReaderPressKgAndTempF {
            get {
                return MissingResourceManager.GetString("XmlReaderPressKgAndTempF", resourceCulture);
            }
        }

        internal static string XmlReaderPressPondAndTempC {
            get {
                return MissingResourceManager.GetString("XmlReaderPressPondAndTempC", resourceCulture);
            }
        }

        internal static string XmlReaderPressPondAndTempF {
            get {
                return MissingResourceManager.GetString("XmlReaderPressPondAndTempF", resourceCulture);
            }
        }
    }
}
