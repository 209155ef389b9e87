/*
 * Starts the application with the working directory set to the executable's folder, and blocks a
 * second copy by holding a named mutex until the main form closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace TendencyAnalysis
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //正しいパスセット
            string exePath = Path.GetDirectoryName( Application.ExecutablePath ) ;
            // Relative paths then resolve against the executable's folder instead of the launch
            // directory.
            Directory.SetCurrentDirectory( exePath ) ;

            //多重起動防止
            bool createNew;
            Mutex mutex = new Mutex(true, "多変量解析支援ツール", out createNew);
            // createNew is false when another process owns the mutex name, so this copy shows an
            // error and exits before any form opens.
            if (!createNew)
            {
                MessageBox.Show(Properties.Resources.DoubleRunCheckErr, Properties.Resources.ErrMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //アプリケーション実行
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());

            //mutex開放
            mutex.ReleaseMutex();
        }
    }
}
