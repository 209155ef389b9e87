/*
 * Holds process-wide static settings: a Japan-build flag and two relative folder names that
 * Util.GetMyRootPath and ResourceManager join onto the assembly folder to find data and icons.
 */
namespace RefrigerantCircuitDiagramLibrary
{
    public class Settings
    {
        static private bool _IsJp;

        /// <summary>
        /// 日本国向けのビルドか
        /// </summary>
        static public bool IsJp {
            get { return _IsJp; }
            set { _IsJp = value; }
        }

        /// <summary>
        /// データのルートフォルダ名(ライブラリのフォルダからの相対)。空ならライブラリのフォルダそのもの。
        /// </summary>
        static public string myDataRootDirName = "";

        /// <summary>
        /// アイコンのフォルダ名(データのルートフォルダからの相対)。空ならデータのルートフォルダそのもの。
        /// </summary>
        static public string resourceDir = "";
    }
}
