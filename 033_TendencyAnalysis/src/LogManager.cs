/*
 * Writes timestamped log lines to a file through one static StreamWriter shared by every caller.
 * The static constructor creates the log directory, moves older numbered log files up one
 * generation and opens a fresh file. TRACE, DEBUG, INFO and ERROR all go through output_log, which
 * repeats that rotation after LOG_MAX written lines and writes only messages at or above the
 * current level. Logging starts at NoLog, which no message level reaches, so nothing is written
 * until setLogLevel lowers it. Any file failure switches to Prohibit, which setLogLevel will not
 * leave.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace TendencyAnalysis
{
    internal static class LogManager
    {
        //オブジェクト
        private static StreamWriter sw;
        private static Constants.LogLevel m_LogLevel;
        private static int   m_LogCount;

        public static void setLogLevel(Constants.LogLevel level) {
        // Once Prohibit is set the level stays locked, so a writer that failed to open is never
        // written to.
        if (m_LogLevel != Constants.LogLevel.Prohibit) {
	        m_LogLevel = level;
        }
        }

        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static LogManager()
        {
	        m_LogLevel = Constants.LogLevel.NoLog;
	        m_LogCount = 0;

	        try
	        {
		        Directory.CreateDirectory(TendencyAnalysis.Properties.bj.bhl());
		        File.Delete(TendencyAnalysis.Properties.bj.bhe());
		        // The loop runs from 10 down to 2 so that each file at i moves on before the file
		        // at i-1 takes its name, for example 9 to 10 before 8 to 9.
		        for(int i = 10; i > 1; i--) {
			        if(File.Exists(TendencyAnalysis.Properties.bj.bhf() + (i-1) + TendencyAnalysis.Properties.bj.bhg())) {
				        File.Move( TendencyAnalysis.Properties.bj.bhf() + (i - 1) + TendencyAnalysis.Properties.bj.bhg(), TendencyAnalysis.Properties.bj.bhf() + i + TendencyAnalysis.Properties.bj.bhg());
			        }
		        }
		        sw = new StreamWriter(TendencyAnalysis.Properties.bj.bhh(), false, Encoding.GetEncoding(TendencyAnalysis.Properties.bj.aww()));
		        sw.AutoFlush = true;//常にフラッシュする
	        }
	        catch
	        {
		        m_LogLevel = Constants.LogLevel.Prohibit;
	        }
        }

        public static void TRACE(string messageStr)
        {
            output_log(Constants.LogLevel.Trace, messageStr);
        }

        public static void DEBUG(string messageStr)
        {
	        output_log(Constants.LogLevel.Debug, messageStr);
        }

        public static void INFO(string messageStr)
        {
	        output_log(Constants.LogLevel.Info, messageStr);
        }

        public static void ERROR(string messageStr)
        {
	        output_log(Constants.LogLevel.Error, messageStr);
        }


        /// <summary>
        /// ログ実装用のメソッド
        /// </summary>
        private static void output_log(Constants.LogLevel logLevel, string msg)
        {
	        //記録件数が上限に達したらログファイルを切り替える
	        if(m_LogCount >= Constants.LOG_MAX)
	        {
		        try
		        {
			        m_LogCount = 0;
			        sw.Dispose();
			        File.Delete(TendencyAnalysis.Properties.bj.bhe());	//デバッグログは１０世代まで

			        for(int i = 10; i > 1; i--) {
				        if(File.Exists(TendencyAnalysis.Properties.bj.bhf() + (i-1) + TendencyAnalysis.Properties.bj.bhg())){
					        File.Move( TendencyAnalysis.Properties.bj.bhf() + (i - 1) + TendencyAnalysis.Properties.bj.bhg(), TendencyAnalysis.Properties.bj.bhf() + i + TendencyAnalysis.Properties.bj.bhg());
				        }
			        }
			        sw = new StreamWriter(TendencyAnalysis.Properties.bj.bhh(), false, Encoding.GetEncoding(TendencyAnalysis.Properties.bj.aww()));
			        sw.AutoFlush = true;//常にフラッシュする
		        }
		        catch
		        {
			        m_LogLevel = Constants.LogLevel.Prohibit;
			        return;
		        }
	        }
	        // Levels compare numerically. With the level at Info (2), Info and Error entries are
	        // written, while Trace and Debug entries are dropped and not counted.
	        if (logLevel >= m_LogLevel)
	        {
		        DateTime nowTime = DateTime.Now;
		        // stackFrames[1] is the frame directly above output_log. Its declaring type name
		        // and method name are written into the line.
		        StackFrame[] stackFrames = new StackTrace().GetFrames();

		        sw.WriteLine(nowTime.ToString(TendencyAnalysis.Properties.bj.bhi()) + TendencyAnalysis.Properties.bj.axz() + logLevel.ToString() + TendencyAnalysis.Properties.bj.bhj() + 
		        stackFrames[1].GetMethod().DeclaringType.Name + TendencyAnalysis.Properties.bj.bhk() + stackFrames[1].GetMethod().Name + TendencyAnalysis.Properties.bj.bdm() + msg);
		        m_LogCount++;
	        }
        }

        public static void Close()
        {
	        try
	        {
		        sw.Dispose();
	        }
	        catch
	        {
	        }
        }
    }
}
