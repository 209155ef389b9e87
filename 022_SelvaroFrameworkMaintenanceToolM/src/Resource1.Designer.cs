namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary {
    /// <summary>
    ///   A strongly typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The checkout lacks this class and its Resource1.resx; both are written from the keys
    // TroubleshootingListLoader reads (the folder and file of the troubleshooting PDF list and the
    // file's encoding).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selvaro.Framework.MaintenanceTool.MtNetLibrary.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string FileIo_Encoding {
            get {
                return ResourceManager.GetString("FileIo_Encoding", resourceCulture);
            }
        }
        
        internal static string Path_DirectoryName_PdfErrorInfo {
            get {
                return ResourceManager.GetString("Path_DirectoryName_PdfErrorInfo", resourceCulture);
            }
        }
        
        internal static string Path_FileName_OC33ErrorPdfMapping {
            get {
                return ResourceManager.GetString("Path_FileName_OC33ErrorPdfMapping", resourceCulture);
            }
        }
    }
}
