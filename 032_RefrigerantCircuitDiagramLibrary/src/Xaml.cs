/*
 * Loads and saves objects as XAML files that start with a comment header, and can rewrite older
 * files before they are parsed. Saving writes "<!--header-->" and then the indented XamlWriter
 * output, and LoadHeader reads the first comment back. With doesUpdateXaml set, LoadFromFile
 * passes the file through UpdateXaml. UpdateXaml parses it as XML, walks every element with the
 * two EditTag overloads, and gives XamlReader a UTF-8 copy. That walk renames or deletes tags
 * whose type cannot be resolved, deletes attributes the resolved type cannot write, and maps old
 * point values such as Left to LeftCenter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;

namespace RefrigerantCircuitDiagramLibrary
{
    public class Xaml
    {
        /// <summary>
        /// コントロール化する置換パターンのリスト．
        /// 必ず長い方を先に．
        /// </summary>
        private static Dictionary<string, string> dic = new Dictionary<string, string>()
        {
            { "HSnook","HShorizontalSnookerPipe"},
            { "VSnook","VSverticalSnookerPipe"},
            {"Snook","SnookerPipe"}
        };

        public static object LoadFromFile(string filepath,bool doesUpdateXaml = false)
        {
            // When updating, the memory stream returned by UpdateXaml replaces the file stream as
            // XamlReader's input, and the using disposes whichever stream is used.
            using (FileStream fs = File.OpenRead(filepath))
            using (Stream stream = doesUpdateXaml ? UpdateXaml(fs) : fs)
                return XamlReader.Load(stream);
        }

        static public string LoadHeader(string filepath)
        {
            string header = "";
            using(var fs = File.OpenRead(filepath))
            using(var r = new StreamReader(fs))
            {
                // Takes only the first comment in the file. Singleline lets it span lines, and the
                // lazy .*? stops at the first "-->".
                var m = System.Text.RegularExpressions.Regex.Match(r.ReadToEnd(), @"<!--(.*?)-->", System.Text.RegularExpressions.RegexOptions.Singleline);
                if (m.Success)
                {
                    header = m.Groups[1].Value;
                    // Each newline is removed together with the one whitespace character after it;
                    // a newline with no whitespace after it stays. "a\n  b" becomes "a b".
                    header = System.Text.RegularExpressions.Regex.Replace(header, @"\n\s+?", "");
                    // The lazy pattern matches one tab at a time, but Replace removes every match,
                    // so all tabs disappear.
                    header = System.Text.RegularExpressions.Regex.Replace(header, @"\t+?", "");
                }
            }
            return header;
        }

        /// <summary>
        /// オブジェクトをxamlとしてファイルに書き込みます。
        /// </summary>
        /// <param name="header">ファイルのコメント行に書き込まれる文字列</param>
        public static void SaveToFile(string header, object target, string filePath)
        {
            using (var outputFS = File.OpenWrite(filePath))
            {
                // OpenWrite does not truncate an existing file, so without SetLength(0), shorter
                // new content would leave the old file's tail behind.
                outputFS.SetLength(0);
                Xaml.SaveToStream(header, target, outputFS);
            }
        }



        /// <summary>
        /// オブジェクトをxamlとしてファイルに書き込みます。
        /// </summary>
        /// <param name="header">ファイルのコメント行に書き込まれる文字列</param>
        /// <param name="target">保存するオブジェクト</param>
        public static void SaveToStream(string header, object target, Stream stream)
        {
            var xaml = XamlWriter.Save(target);
            // The XamlWriter output is parsed and printed again only to get indented XML.
            xaml = XDocument.Parse(xaml).ToString();
            // The writer is flushed but not disposed, so the caller's stream stays open and the
            // caller still owns it.
            var sw = new StreamWriter(stream);
            sw.WriteLine("<!--" + header + "-->");

            sw.Write(xaml);
            sw.Flush();
        }


        /// <summary>
        /// 上位互換用の編集メソッド
        /// </summary>
        static public Stream UpdateXaml(Stream fs)
        {
            using (var sr = new StreamReader(fs))
            {
                // The whole file is read into memory, and the input stream is disposed with the
                // reader.
                var doc = XDocument.Parse(sr.ReadToEnd());
                EditTag(doc.Elements());
                // The edited document is written out with UTF-8 encoding for XamlReader to read.
                return new MemoryStream(Encoding.UTF8.GetBytes(doc.ToString()));
            }
        }
        static private void EditTag(IEnumerable<XElement> targets)
        {
            //ファイル内の全てのプロパティ要素を参照
            foreach (var element in targets.ToList())
            {
                //以下、プロパティのタグの末尾に付けるtypeを指定する処理。
                //プロパティ指定が来たとき、タグの末尾にnamespaceを付けるべき(xamlのルールで)かどうかを、
                //泥臭く文字列の照合で処理しています・・・
                string type = element.Name.NamespaceName;
                // type becomes the XML namespace with the WPF namespaces removed, plus a trailing
                // dot when anything is left. It serves as the type-name prefix when the element
                // type is resolved.
                type = System.Text.RegularExpressions.Regex.Replace(type, @"http://schemas.microsoft.com/winfx/\d{4}/xaml/presentation", "");
                type = System.Text.RegularExpressions.Regex.Replace(type, @"http://schemas.microsoft.com/winfx/\d{4}/xaml", "");

                type += type == "" ? "" : ".";

                //以下、改変されたクラスをxamlに書き込むようにnamespaceを調整する処理。
                string xns = element.Name.NamespaceName;
                // xns is the namespace without "clr-namespace:", used as the assembly part of the
                // name given to Type.GetType.
                xns = System.Text.RegularExpressions.Regex.Replace(xns, "clr-namespace:", "");
                var names = element.Name.LocalName.Split(new[] { '.' });
                // Dotted tags such as property elements are skipped in this pass.
                if (names.Count() == 1)
                {
                    //プロパティ指定を含む要素は、ここでは判定しない。
                    Type t;

                    // Names are built for the library's Components namespace, and for the "Media."
                    // prefix, the library namespace with the assembly that holds Transform.
                    if (type == "Components.")
                    {
                        t = Type.GetType("RefrigerantCircuitDiagramLibrary.Components."+names[0]);
                    }
                    else if (type == "Media.")
                    {
                        t = Type.GetType("RefrigerantCircuitDiagramLibrary."+ names[0] + "," + Assembly.GetAssembly(typeof(Transform)).FullName);
                    }
                    else
                    {
                        t = Type.GetType(type + names[0] + "," +xns);
                    }
                    if (t == null)
                    {
                        //typeのnullが起こる”型がみつからない・可変長引数が未対応”タグ
                        //可変長引数は今回扱わないが,pipeのbranch点流用用のtypeなので型をコントロールに変換する
                        //typeがnullになった時,XamlReaderはLocalNameとして解釈するため+を含んだ名称は消される.

                        var localName = element.Name.LocalName; ;
                        // Entries are tried with EquasWord and the first match wins. For example,
                        // "HSnook" becomes "HShorizontalSnookerPipe" through its own entry before
                        // the general "Snook" entry is tried.
                        foreach (var item in dic)
                        {
                            if (EquasWord(localName, item.Key, item.Value))
                            {
                                SetTagName(element, localName, item.Value);
                                break;
                            }
                        }

                        //typeも含めて不要な情報か,quipoなどxaml化する時のみ要素自体が（Old）に変換される場合以外はremove
                        if (localName == element.Name.LocalName)
                        {
                            element.Remove();
                        }
                    }
                }
            }
            //このタグのプロパティと適合するかチェック。
            foreach (var element in targets)
            {
                // Elements() is enumerated again at this point, so elements deleted above are not
                // visited. Children are fixed first, then the element's own attributes.
                EditTag(element.Elements());
                EditTag(element);
            }
        }
        /// <summary>
        /// 子タグのリネーム.対象タグ名が子要素に存在する場合は再帰的に修正.
        /// </summary>
        /// <param name="searchWord">tagに該当する文字列</param>
        /// <param name="rename">修正文字列</param>
        static private void SetTagName(XElement element, string searchWord, string rename)
        {
            //ネストしたタグ中の対象文字列をpipe中の名称に置換(文字列の一部が含まれていたら,となっているため粗い可能性有)
            var name = element.Name.LocalName.Replace(searchWord, rename);
            // Replace changes every occurrence in the name, and the recursion below does the same
            // for every descendant. A child "HSnook.Points" becomes
            // "HShorizontalSnookerPipe.Points".
            element.Name = XName.Get(name, element.Name.NamespaceName);
            //子要素にも対象文字列があれば再帰的に修正
            foreach (var item in element.Elements())
            {
                SetTagName(item, searchWord, rename);
            }
        }
        static private void EditTag(XElement element)
        {
            //プロパティタグの処理。
            string type = element.Name.NamespaceName;
            // The same namespace stripping as in the first pass, so the type name is assembled the
            // same way.
            type = System.Text.RegularExpressions.Regex.Replace(type, @"http://schemas.microsoft.com/winfx/\d{4}/xaml/presentation", "");
            type = System.Text.RegularExpressions.Regex.Replace(type, @"http://schemas.microsoft.com/winfx/\d{4}/xaml", "");
            type += type == "" ? "" : ".";
            string fullType = type + element.Name.LocalName + ",";
            fullType += System.Text.RegularExpressions.Regex.Replace(element.Name.NamespaceName, "clr-namespace:", "");
            // fullType is the type name, then a comma, then the namespace without
            // "clr-namespace:". Type.GetType returns null when that name does not resolve, and
            // then the attributes are left unchanged.
            var t = Type.GetType(fullType);
            if (t != null && element.Name.LocalName != "ArrayExtension")
            {
                var props = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (var attr in element.Attributes().ToList())
                {
                    //名前空間付きの属性や添付プロパティは対象外
                    if (attr.IsNamespaceDeclaration || attr.Name.Namespace != XNamespace.None || attr.Name.LocalName.Contains("."))
                    {
                        // Namespace declarations, attributes in an XML namespace and dotted
                        // attached-property attributes are all kept unchanged.
                        continue;
                    }
                    var prop = props.FirstOrDefault(a => a.Name == attr.Name);
                    // An attribute is deleted when it has no public writable property of the same
                    // name on the resolved type.
                    if (prop == null || !prop.CanWrite)
                    {
                        //対象クラスが属性持っていないならremove
                        attr.Remove();
                    }
                    else if (attr.Name.LocalName == "Point1" || attr.Name.LocalName == "Point2" || attr.Name.LocalName == "Point" || (element.Name.LocalName == "PolyLineConnector" && attr.Name.LocalName == "Points"))
                    {
                        //Pointプロパティを前方互換する
                        switch (attr.Value)
                        {
                            //あるならそれは古い型．つじつまを合わせる．
                            case "Left":
                                // Only values that are exactly "Left", "Right" or "Top" are
                                // renamed, and any other value passes through unchanged.
                                attr.Value = "LeftCenter";
                                break;
                            case "Right":
                                attr.Value = "RightCenter";
                                break;
                            case "Top":
                                attr.Value = "CenterTop";
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        static private bool EquasWord(string name, string search, string rename)
        {
            //特殊処理(古いタグstring "SnookerPipe" の旧型([HV]Snooker)と汎用snook[H|V]none用型[H|V]Snook
            // 異なるタグで、前方一致タグが存在するものは要調整
            if (search.Length < rename.Length)
            {
                // When the new name is longer than the search word, a name that already contains
                // the new name does not match, so converted tags are not renamed again.
                // "SnookerPipe" contains "Snook" but gives false, while "Snook" gives true.
                return name.Contains(search) && !name.Contains(rename);
            }
            else { return name.Contains(search); }
        }

    }
}
