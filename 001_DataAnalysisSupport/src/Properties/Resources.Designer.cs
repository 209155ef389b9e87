using DataAnalysisSupport.Forms;
namespace DataAnalysisSupport.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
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
        ///   このクラスによって使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DataAnalysisSupport.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対して、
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
        ///   Factory Preset に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AbstractFavoriteForm_FactoryPreset {
            get {
                return ResourceManager.GetString(cs.aio(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   User Preset に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AbstractFavoriteForm_UserPreset {
            get {
                return ResourceManager.GetString(cs.ain(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   FHURIGOU に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlarmZoneInfoManager_AmountOfChange {
            get {
                return ResourceManager.GetString(cs.aim(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   HIKAKU に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlarmZoneInfoManager_Comparison {
            get {
                return ResourceManager.GetString(cs.ail(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   SASHIHIKIKEISAN に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlarmZoneInfoManager_FourArithmeticOperations {
            get {
                return ResourceManager.GetString(cs.aik(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   SENSUTYOUWA に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlarmZoneInfoManager_MatrixComparison {
            get {
                return ResourceManager.GetString(cs.aij(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   HENKAURITU に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlarmZoneInfoManager_RateOfChange {
            get {
                return ResourceManager.GetString(cs.aii(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Chart{0} に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataAnalysisSupportForm_ChartNo {
            get {
                return ResourceManager.GetString(cs.aih(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   yyyy/MM/dd HH:mm:ss に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateTimeFormat {
            get {
                return ResourceManager.GetString(cs.aig(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   yyyy/MM/dd に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateTimeShortFormat {
            get {
                return ResourceManager.GetString(cs.aif(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   アイテム に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Item {
            get {
                return ResourceManager.GetString(cs.ahb(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユニット に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string Unit {
            get {
                return ResourceManager.GetString(cs.aha(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフがありません。に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string UnitFlexGrid_NoChart {
            get {
                return ResourceManager.GetString(cs.aie(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   データを確認しています...に類似した型 System.String のローカライズされた文字列を検索します。
        /// </summary>
        internal static string WaitMonitorForm_Preparing {
            get {
                return ResourceManager.GetString(cs.aid(), resourceCulture);
            }
        }
    }
}
