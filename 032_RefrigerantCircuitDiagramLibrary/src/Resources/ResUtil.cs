/*
 * Static helpers that merge this library's XAML resource dictionaries into an element's Resources
 * and take them out again. A dictionary is addressed by a file name under the assembly's Resources
 * folder. ApplyResource merges that file plus any dictionary registered under the same name
 * through AddResourceDictionary, which all callers share through one static map. It also hooks
 * Unloaded so that RemoveResource runs when the element is unloaded. GetStrResource reads a string
 * through the element's resource lookup, and MakeGenericResourceDictionary points a new dictionary
 * at the assembly's Generic.xaml.
 */
using System.Collections.Generic;
using System.Windows;
using RefrigerantCircuitDiagramLibrary.Resources;
using RefrigerantCircuitDiagramLibrary.Tips;

namespace RefrigerantCircuitDiagramLibrary.Resources
{
    /// <summary>
    /// リソースラッパー
    /// </summary>
    public static class ResUtil
    {
        /// <summary>
        /// リソースをプロジェクト外部から追加する請求された場合の辞書。
        /// </summary>
        /// <remarks>
        /// スタイルの外部化の都合上リソース辞書をリリースする必要があった。
        /// しかし、balloon.xamlは部品の中で共有する都合上、リリース出来なかった。
        /// その為、外部からの指定出来る仕組みを用いて、部品のリソース辞書を
        /// 外部化して、上位のクラスから参照できる戻すことにした。
        /// </remarks>
        private static Dictionary<string, ResourceDictionary> requestedResDict
                                            = new Dictionary<string, ResourceDictionary>();
        /// <summary>
        /// リソースを外部から追加する
        /// </summary>
        /// <remarks>
        /// 基本APIの性で読み取り専用（参照同士なので書き換え可能）のResourceの操作字体は
        /// 想定していない
        /// </remarks>
        public static void AddResourceDictionary(string name, ResourceDictionary res)
        {
            // The indexer assignment means registering a name again replaces the earlier
            // dictionary instead of throwing. Every later ApplyResource call for that name picks
            // up the replacement.
            requestedResDict[name] = res;
        }
        /// <summary>
        /// リソースの読み込み
        /// </summary>
        public static void ApplyResource(this FrameworkElement target,string resFileName)
        {
            // The registered dictionary is merged after the file's own. In WPF the later merged
            // dictionary wins for a key both define, so registered entries override the file's.
            target.Resources.MergedDictionaries.Add(GetResourceDictionary(resFileName));
            if (requestedResDict.ContainsKey(resFileName))
            {
                target.Resources.MergedDictionaries.Add(requestedResDict[resFileName]);
            }

            //アンロード後に外すことを忘れずに
            target.Unloaded += (a, b) =>
            {
                // The handler stays subscribed and runs on each Unloaded the element raises.
                // Removal uses whatever dictionary is registered for the name at that moment, so
                // the registration should stay the same while elements that merged it are loaded.
                target.RemoveResource(resFileName);
            };
        }
        /// <summary>
        /// リソースの破棄
        /// </summary>
        public static void RemoveResource(this FrameworkElement target,string resFileName)
        {
            System.Windows.ResourceDictionary tGeneric
                = GetResourceDictionary(resFileName);

            target.Resources.MergedDictionaries.Remove(tGeneric);
            if (requestedResDict.ContainsKey(resFileName))
            {
                target.Resources.MergedDictionaries.Remove(requestedResDict[resFileName]);
            }
        }


        
        /// <summary>
        /// リソース辞書の生成
        /// </summary>
        private static System.Windows.ResourceDictionary GetResourceDictionary(string resFileName) {
            System.Windows.ResourceDictionary tGeneric
                = new System.Windows.ResourceDictionary();

            // Example: resFileName "balloon" gives
            // /RefrigerantCircuitDiagramLibrary;component/Resources/balloon.xaml, a relative pack
            // path. Each call returns a new dictionary instance.
            string tSource = "/RefrigerantCircuitDiagramLibrary;component/Resources/" + resFileName + ".xaml";
            tGeneric.Source = new System.Uri(tSource, System.UriKind.Relative);
            return tGeneric;
        }
        /// <summary>
        /// リソースを文字列として取得するためのインターフェース
        /// </summary>
        public static string GetStrResource(this FrameworkElement target,string resName)
        {
            // TryFindResource returns null for a missing key, which becomes an empty string. A
            // found value that is not a string makes the cast throw.
            return (string)(target.TryFindResource(resName) ?? "");
        }

        public static System.Windows.ResourceDictionary MakeGenericResourceDictionary() {
            System.Windows.ResourceDictionary tGeneric = new System.Windows.ResourceDictionary();
            string tSource = @"/RefrigerantCircuitDiagramLibrary;component/Generic.xaml";
            tGeneric.Source = new System.Uri(tSource, System.UriKind.Relative);
            return tGeneric;
        }
    }
}
