/*
 * Finds and loads icons and cursors. Icons are read from files in a folder built from the
 * assembly's folder, Settings.myDataRootDirName and Settings.resourceDir (through
 * Util.GetMyRootPath), so those static settings must be set before any icon lookup. Cursors are
 * read from resources embedded in the executing assembly instead. The bitmap loaders freeze what
 * they return.
 */
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace RefrigerantCircuitDiagramLibrary
{
    public class ResourceManager
    {
        /// <summary>
        /// アイコンが配置されているルートディレクトリのパスを取得します。
        /// </summary>
        /// <returns>アイコンが配置されているルートディレクトリのパス</returns>
        public static string GetIconPath()
        {
            return Path.Combine(Util.GetMyRootPath(), Settings.resourceDir);
        }

        /// <summary>
        /// アイコンのファイル名からフルパスを取得します。
        /// </summary>
        /// <param name="filename">アイコンのファイル名</param>
        /// <returns>アイコンのフルパス</returns>
        public static string GetIconPath(string filename)
        {
            return Path.Combine(ResourceManager.GetIconPath(), filename);
        }

        /// <summary>
        /// ライブラリ内に存在するカーソルを取得します。
        /// </summary>
        /// <param name="name">カーソル名</param>
        /// <returns>カーソル</returns>
        public static System.Windows.Input.Cursor GetCursor(string name)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The resource name is the assembly's simple name plus ".Resources." plus name, so
            // assembly "Lib" and name "pen.cur" give "Lib.Resources.pen.cur".
            // GetManifestResourceStream returns null when no resource has that name.
            return new System.Windows.Input.Cursor(asm.GetManifestResourceStream(asm.GetName().Name + ".Resources." + name));
        }

        /// <summary>
        /// アイコンのファイルストリームを取得します。
        /// </summary>
        /// <param name="name">アイコンのファイル名</param>
        /// <returns>アイコンファイルのファイルストリーム</returns>
        public static Stream GetIconStreamFromFile(string name)
        {
            // File.OpenRead throws if the file is missing, and the caller owns the returned open
            // stream.
            return File.OpenRead(Path.Combine(GetIconPath(), name));
        }

        /// <summary>
        /// アイコンの取得を行います。
        /// </summary>
        /// <param name="name">アイコンのファイル名</param>
        /// <returns>取得結果</returns>
        public static BitmapSource GetIconFromFile(string name)
        {
            var stream = GetIconStreamFromFile(name);
            var bmp = BitmapFrame.Create(stream);
            // Freezing makes the frame immutable, so it can be shared across threads and UI
            // elements.
            bmp.Freeze();
            return bmp;
        }

        public static BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bmp, int frame = 0)
        {
            using (var stream = new MemoryStream())
            {
                // The bitmap is re-encoded in its own original format, so WPF decodes the same
                // file type that System.Drawing loaded.
                bmp.Save(stream, bmp.RawFormat);
                // Save leaves the position at the end of the stream, and the decoder would read
                // nothing unless the stream is rewound first.
                stream.Seek(0, SeekOrigin.Begin);
                // OnLoad decodes all pixel data at once, so the bitmap stays valid after the using
                // block disposes the memory stream.
                BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                // frame picks the frame index, for example in a multi-frame GIF or TIFF, and an
                // index beyond Frames.Count throws.
                WriteableBitmap bitmap = new WriteableBitmap(decoder.Frames[frame]);
                bitmap.Freeze();
                return bitmap;
            }
        }
    }
}
