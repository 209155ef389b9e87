using TendencyAnalysis.Properties;
namespace TendencyAnalysis.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して、自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource_FormGroupingMonth {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource_FormGroupingMonth() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(bj.awk(), typeof(Resource_FormGroupingMonth).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   1月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth1 {
            get {
                return ResourceManager.GetString(bj.awj(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   10月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth10 {
            get {
                return ResourceManager.GetString(bj.awi(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   11月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth11 {
            get {
                return ResourceManager.GetString(bj.awh(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   12月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth12 {
            get {
                return ResourceManager.GetString(bj.awg(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   2月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth2 {
            get {
                return ResourceManager.GetString(bj.awf(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   3月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth3 {
            get {
                return ResourceManager.GetString(bj.awe(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   4月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth4 {
            get {
                return ResourceManager.GetString(bj.awd(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   5月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth5 {
            get {
                return ResourceManager.GetString(bj.awc(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   6月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth6 {
            get {
                return ResourceManager.GetString(bj.awb(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   7月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth7 {
            get {
                return ResourceManager.GetString(bj.awa(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   8月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth8 {
            get {
                return ResourceManager.GetString(bj.avz(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   9月 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingMonth9 {
            get {
                return ResourceManager.GetString(bj.avy(), resourceCulture);
            }
        }
    }
}
