namespace TendencyAnalysis.Properties {
    // Members the code calls that the designer class in Resource_PresetXmlReader.Designer.cs lacks.
    // They read through the class's ResourceManager, whose base name is a hidden bj string, so
    // they stop there like the designer's own members; no .resx can be shipped for them.
    internal partial class Resource_PresetXmlReader {

        internal static string XmlReaderAxisDecision {
            get {
                return ResourceManager.GetString("XmlReaderAxisDecision", resourceCulture);
            }
        }

        internal static string XmlReaderAxisDecisionRegex {
            get {
                return ResourceManager.GetString("XmlReaderAxisDecisionRegex", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryDataPass {
            get {
                return ResourceManager.GetString("XmlReaderCategoryDataPass", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryDataPatten {
            get {
                return ResourceManager.GetString("XmlReaderCategoryDataPatten", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryImmediate {
            get {
                return ResourceManager.GetString("XmlReaderCategoryImmediate", resourceCulture);
            }
        }

        internal static string XmlReaderCategoryMetric {
            get {
                return ResourceManager.GetString("XmlReaderCategoryMetric", resourceCulture);
            }
        }

        internal static string XmlReaderDirectorysPath {
            get {
                return ResourceManager.GetString("XmlReaderDirectorysPath", resourceCulture);
            }
        }

        internal static string XmlReaderFactoryPreset {
            get {
                return ResourceManager.GetString("XmlReaderFactoryPreset", resourceCulture);
            }
        }

        internal static string XmlReaderPressKgAndTempC {
            get {
                return ResourceManager.GetString("XmlReaderPressKgAndTempC", resourceCulture);
            }
        }

        internal static string XmlReaderPressKgAndTempF {
            get {
                return ResourceManager.GetString("XmlReaderPressKgAndTempF", resourceCulture);
            }
        }

        internal static string XmlReaderPressPondAndTempC {
            get {
                return ResourceManager.GetString("XmlReaderPressPondAndTempC", resourceCulture);
            }
        }

        internal static string XmlReaderPressPondAndTempF {
            get {
                return ResourceManager.GetString("XmlReaderPressPondAndTempF", resourceCulture);
            }
        }
    }
}
