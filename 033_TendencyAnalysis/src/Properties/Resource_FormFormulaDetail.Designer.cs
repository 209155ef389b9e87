namespace TendencyAnalysis.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resource_FormFormulaDetail {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource_FormFormulaDetail() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TendencyAnalysis.Properties.Resource_FormFormulaDetail", typeof(Resource_FormFormulaDetail).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   すべての resource ルックアップの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   (ステートメント)　数式が登録されていません　を検索します。
        /// </summary>
        internal static string ErrFormulaRegister {
            get {
                return ResourceManager.GetString("ErrFormulaRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　計算すべき数式数が多すぎます。　を検索します。
        /// </summary>
        internal static string ErrFormulaTooMuch {
            get {
                return ResourceManager.GetString("ErrFormulaTooMuch", resourceCulture);
            }
        }

        /// <summary>
        ///   (ステートメント)　エラー　を検索します。
        /// </summary>
        internal static string ErrString {
            get {
                return ResourceManager.GetString("ErrString", resourceCulture);
            }
        }

        /// <summary>
        ///   (ステートメント)　プレセットが削除できませんでした。　を検索します。
        /// </summary>
        internal static string ErrUserPresetDelete {
            get {
                return ResourceManager.GetString("ErrUserPresetDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　プレセットの登録に失敗しました。(権限無し)　を検索します。
        /// </summary>
        internal static string ErrUserPresetResisterAuthErr {
            get {
                return ResourceManager.GetString("ErrUserPresetResisterAuthErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　プレセットの登録に失敗しました。　を検索します。
        /// </summary>
        internal static string ErrUserPresetResisterErr {
            get {
                return ResourceManager.GetString("ErrUserPresetResisterErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　数式が登録されていません。　を検索します。
        /// </summary>
        internal static string ErrUserPresetResisterNoFormula {
            get {
                return ResourceManager.GetString("ErrUserPresetResisterNoFormula", resourceCulture);
            }
        }

        /// <summary>
        ///   (ステートメント)　OK　を検索します。
        /// </summary>
        internal static string OKString {
            get {
                return ResourceManager.GetString("OKString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　プレセットは正常に削除しました。　を検索します。
        /// </summary>
        internal static string OKUserPresetDelete {
            get {
                return ResourceManager.GetString("OKUserPresetDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ステートメント)　プレセットは正常に登録しました。　を検索します。
        /// </summary>
        internal static string OKUserPresetResister {
            get {
                return ResourceManager.GetString("OKUserPresetResister", resourceCulture);
            }
        }
    }
}
