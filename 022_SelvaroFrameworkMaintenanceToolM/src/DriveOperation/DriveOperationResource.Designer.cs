namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation {
    /// <summary>
    ///   などをするための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder によって自動的に生成されました
    // クラスを変更する必要がある場合は、.ResX ファイルを編集してから、再び
    // StronglyTypedResourceBuilder を実行します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DriveOperationResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DriveOperationResource() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(Selvaro.Framework.CommunicationEngine.Mnet.tv.exu(), typeof(DriveOperationResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   この厳密に型指定されたリソース クラスを使用して、このリソースを検索します。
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
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Auto {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.cyh(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Cool {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.ext(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Datetime_Format {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exs(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DriveMode {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exr(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DriveOpe {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exq(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Dry {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.dhj(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Fan {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.cxx(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string GroupFunction {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exp(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Heat {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exo(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string High {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exn(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string KisyuName_KC0x21 {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exm(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string KisyuName_KC0x22 {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exl(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string KisyuName_KC0x23 {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exk(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string KisyuName_KC0x24 {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exj(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string KisyuName_KC0x24_PC0x02 {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exi(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Low {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exh(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Operation {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exg(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Stop {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exf(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string TempSetting {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exe(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Test {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.exd(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Ventilation {
            get {
                return ResourceManager.GetString(Selvaro.Framework.CommunicationEngine.Mnet.tv.cyf(), resourceCulture);
            }
        }
    }
}
