namespace TendencyAnalysis.Properties {
    /// <summary>
    ///   厳密に型付けされたリソース クラスです。ローカライズされた文字列などを検索するために使用します。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスを使用し、ResGen
    // または Visual Studio のようなツールから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resource_FormGrouping {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource_FormGrouping() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::TendencyAnalysis.Properties.bj.bhq(), typeof(Resource_FormGrouping).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        ///   Error! と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrString {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.anv(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブロックを選択してください と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingBlockSelect {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhp(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   期間を指定してください と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingPeriodSelect {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bho(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   SCを選択してください と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingSCSelect {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhn(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   値が正しくありません と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormGroupingTextBoxCheck {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhm(), resourceCulture);
            }
        }
    }
}
