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
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::TendencyAnalysis.Properties.bj.bia(), typeof(Resources).Assembly);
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
        ///   The file is not found. A trend analysis data may not be exist. と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DBFileNotFoundErrMsg {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhz(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed to initialize database. と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DBInitExceptionMsg {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhy(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Initializing of database was incomplete. と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DBInitReadErrMsg {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhx(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   TrendAnalysis has already been exist. と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DoubleRunCheckErr {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhw(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrMsgTitle {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhv(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   FormPresetMakerでユーザープリセット作成したインスタンスで、プリセットが選択してありません。 と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormPresetMakerPresetSelect {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhu(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   FormPresetUserでユーザープリセット選択したインスタンスで、プリセットが選択してありません。 と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormPresetUserPresetSelect {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bht(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Numerical data caused an overflow. Please change the displaying unit or cycle. と類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NumericalDataOverFlowMsg {
            get {
                return ResourceManager.GetString(global::TendencyAnalysis.Properties.bj.bhs(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap t_06 {
            get {
                object obj = ResourceManager.GetObject(global::TendencyAnalysis.Properties.bj.bhr(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
