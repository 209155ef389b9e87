using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DataAnalysisSupport.Databases;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Managers;
using System.Globalization;
using System.Threading;
using System.Security;

namespace DataAnalysisSupport
{
    #region Class

    /// <summary>
    /// プログラムを定義したクラスです。
    /// </summary>
    static class Program
    {
        #region Program.Options

        /// <summary>
        /// オプションクラスです。
        /// </summary>
        internal class Options
        {
            #region private Const string

            private const string PASSWORD_OPTION = "-c";
            private const string VERSION_OPTION = "-v";
            private const string PATH_OPTION = "-p";

            #endregion

            #region Constants

            public const string NO_DATA = "NODATA";

            #endregion

            #region Properties

            public string Password { get; private set; }

            public string Version { get; private set; }

            public string Path { get; private set; }

            /// <summary>
            /// The null checks must come before SetCulture and CheckPath, which call members on
            /// Version and Path. Reading this property applies the culture, and the culture stays
            /// applied even if the password or path check fails afterwards.
            /// </summary>
            public bool IsInvalid
            {
                get
                {
                    if (string.IsNullOrEmpty(this.Version))
                    {
                        return true;
                    }

                    if (string.IsNullOrEmpty(this.Password))
                    {
                        return true;
                    }

                    if (string.IsNullOrEmpty(this.Path))
                    {
                        return true;
                    }

                    if (!this.SetCulture())
                    {
                        return true;
                    }

                    if (!this.CheckPassword())
                    {
                        return true;
                    }

                    if (!this.CheckPath())
                    {
                        return true;
                    }

                    return false;
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Each argument is assigned according to the argument before it, so a flag must come
            /// directly before its value. If a flag is repeated, the last one wins. Unknown
            /// arguments are ignored.
            /// </summary>
            public Options(string[] args)
            {
                string option = "";
                foreach (var s in args)
                {
                    switch (option)
                    {
                        case PASSWORD_OPTION:
                            this.Password = s;
                            break;
                        case VERSION_OPTION:
                            this.Version = s;
                            break;
                        case PATH_OPTION:
                            this.Path = s;
                            break;
                        default:
                            break;
                    }
                    option = s;
                }
            }

            public string GetDatabasePath()
            {
                if (this.Path == NO_DATA)
                {
                    return "";
                }
                // The database path is the first line of the file. An empty file gives "", which
                // Main passes on without an existence check.
                using (var sr = new StreamReader(this.Path))
                {
                    if (sr.EndOfStream)
                    {
                        return "";
                    }
                    return sr.ReadLine();
                }
            }

            private bool SetCulture()
            {
                // Any version text containing "Jpn" or "Eng" is accepted. Other text makes the
                // options invalid.
                if (this.Version.Contains("Jpn"))
                {
                    CultureManager.SetCulture("ja-JP");
                    return true;
                }
                else if (this.Version.Contains("Eng"))
                {
                    CultureManager.SetCulture("en-US");
                    return true;
                }
                return false;
            }

            private bool CheckPassword()
            {
                var now = DateTime.Now;
                // The password is accepted for the current minute and the two before it. Each
                // candidate is the SHA-1 of the ten-digit "yyMMddHHmm" local-time stamp. It is
                // compared as hexadecimal with dashes removed, ignoring case.
                for (int i = 0; i <= 2; i++)
                {
                    var hash = BitConverter.ToString(
                        SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(now.AddMinutes((-i)).ToString("yyMMddHHmm")))
                        );
                    if (string.Compare(hash.Replace("-", ""), this.Password, true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            private bool CheckPath()
            {
                // NO_DATA skips the file check, and GetDatabasePath then returns "".
                if (this.Path == NO_DATA)
                {
                    return true;
                }
                return File.Exists(this.Path);
            }

            #endregion
        }

        #endregion

        #region Properties

        public static string ApplicationPath { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // アプリケーションパスを取得
            ApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);

            // 多重起動のチェック
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                MessageForm.Show(MessageForm.MessageCode.E111);
                return;
            }

            // ビジュアルスタイルの有効化
            Application.EnableVisualStyles();
            // コンパイル版の既定値を設定
            Application.SetCompatibleTextRenderingDefault(false);

            // ハンドルされない例外のイベントを登録
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            System.Threading.Thread.GetDomain().UnhandledException += Application_UnhandledException;

            // 引数のチェックと設定
            Options options = new Options(args);

            // 引数に問題がある場合
            if (options.IsInvalid)
            {
                MessageForm.Show(MessageForm.MessageCode.E101);
                return;
            }

            string dbname = options.GetDatabasePath();
            if (dbname != "" && !File.Exists(dbname))
            {
                MessageForm.Show(MessageForm.MessageCode.E102);
                return;
            }

            // データベースのインスタンスを生成
            DatabaseManager.CreateInstance(dbname);

            // 表示タイプ設定クラス
            var settingManager = TypeSettingManager.GetInstance();
            // Type settings are used only for the ja-JP culture, which was chosen during the
            // IsInvalid check. When Open returns false, Save is called.
            if (CultureInfo.CurrentCulture.Name == "ja-JP" && !settingManager.Open())
            {
                settingManager.Save();
            }

            Application.Run(new DataAnalysisSupportForm());

            Application.Exit();
        }

        /// <summary>
        /// ハンドルされない例外が発生した場合に呼ばれます
        /// </summary>
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogManager.Error(e.Exception);
            // Code 9998 marks exceptions from the UI thread, and 9999 marks exceptions from the
            // application domain handler.
            new ExceptionMessageForm(9998, e.Exception, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.C101))).ShowDialog();
        }

        /// <summary>
        /// ハンドルされない例外が発生した場合に呼ばれます
        /// </summary>
        public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            // Exception objects that are not Exception are neither logged nor shown.
            if (ex != null)
            {
                LogManager.Error(ex);
                new ExceptionMessageForm(9999, ex, MessageForm.Resource.GetString(Enum.GetName(typeof(MessageForm.MessageCode), MessageForm.MessageCode.C101))).ShowDialog();
            }
        }

        #endregion
    }

    #endregion
}
