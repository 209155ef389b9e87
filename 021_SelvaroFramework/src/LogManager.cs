/*
 * Hands out one shared ILogOutput per LogType, creating each LogWriter on first request and
 * keeping it in a static field for the life of the process. A writer's path is the log directory
 * joined with a per-type name from LogStringTable; the directory is a table format filled with the
 * executing assembly's folder. StopLogOutput, GetCurrentGenerationLogFilePathList and
 * ChangeLogFile act on those fields, so they cover only writers GetLogOutputInstance has created.
 * While IsOutputLog is false, types other than Process, Comm and UnitCtr get a no-op
 * LogWriterDummy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Selvaro.Framework
{
	public static class LogManager
	{
		/// <summary>
		/// プロセス用ログ
		/// </summary>
		private static readonly string _PROCESSLOG = (string)LogStringTable.GetProcessLogFileName();

		/// <summary>
		/// 通信用ログ
		/// </summary>
		private static readonly string _COMMLOG = (string)LogStringTable.GetCommLogFileName();

		/// <summary>
		/// POP用
		/// </summary>
		private static readonly string _POPLOG = (string)LogStringTable.GetPopLogFileName();

		/// <summary>
		/// SMTP用
		/// </summary>
		private static readonly string _SMTPLOG = (string)LogStringTable.GetSmtpLogFileName();

		/// <summary>
		/// 受信XMLログ
		/// </summary>
		private static readonly string _RECVXMLLOG = (string)LogStringTable.GetRecvXmlLogFileName();

		/// <summary>
		/// 送信XMLログ
		/// </summary>
		private static readonly string _SENDXMLLOG = (string)LogStringTable.GetSendXmlLogFileName();

		/// <summary>
		/// 受注以外のXMLログ
		/// </summary>
		private static readonly string _XMLLOG = (string)LogStringTable.GetXmlLogFileName();

		/// <summary>
		/// ユニットコントローラー用
		/// </summary>
		private static readonly string _UNITCTRLOG = (string)LogStringTable.GetUnitCtrLogFileName();

		/// <summary>
		/// ログファイルを出力するディレクトリ
		/// </summary>
		private static readonly string _logBaseDirectory = String.Format((string)LogStringTable.GetLogDirectoryFormat(), Path.GetDirectoryName(
			Assembly.GetExecutingAssembly().Location));

		#region 公開プロパティ
		///<summary>
		///ログ出力するかどうか
		///</summary>
		///<value>ログ出力する場合、<c>true</c> 出力しない場合 <c>false</c> </value>
		public static bool IsOutputLog
		{
			// Read only inside GetLogOutputInstance, so changing it never turns an instance
			// already handed out from a dummy into a writer or back.
			get { return _isOutputLog; }
			set { _isOutputLog = value; }
		}
		#endregion

		#region 静的変数

		private static LogWriter _ProcessLogWriter = null;
		private static LogWriter _CommLogWriter = null;
		private static LogWriter _PopLogWriter = null;
		private static LogWriter _SmtpLogWriter = null;
		private static LogWriter _RecvXmlLogWriter = null;
		private static LogWriter _SendXmlLogWriter = null;
		private static LogWriter _XmlLogWriter = null;
		private static LogWriter _UnitCtrLogWriter = null;

		private static bool _isOutputLog = false;
		#endregion

		#region 公開メソッド
		/// <summary>
		/// ログ書き込みインターフェースを生成的に取得
		/// </summary>
		/// <param name="logType">ログファイルの種類</param>
		/// <returns>生成したインターフェース</returns>
		public static ILogOutput GetLogOutputInstance(LogType logType)
		{
			// Example: with IsOutputLog false, Pop becomes None, misses every case and gets a
			// dummy, leaving _PopLogWriter null, while Comm still gets its real writer.
			if (_isOutputLog == false
				&& logType != LogType.Comm
				&& logType != LogType.Process
				&& logType != LogType.UnitCtr)
			{
				logType = LogType.None;
			}

			// Hidden only if the directory exists; on a first run the LogWriter constructor
			// creates it, so it becomes hidden on the next call. SetAttributes replaces all
			// attributes with Hidden alone.
			if (Directory.Exists(_logBaseDirectory))
			{
				File.SetAttributes(_logBaseDirectory, FileAttributes.Hidden);
			}
			// Aliases in LogType share these values, so File or MCL takes the Comm case and
			// MainteToolLog the Process case.
			switch (logType)
			{
				case LogType.Process:
					if (_ProcessLogWriter == null)
					{
						// The constructor rotates any file left at this path and starts an empty
						// one, so each process begins a new log per type. Directory and name are
						// concatenated with no separator inserted.
						_ProcessLogWriter = new LogWriter(_logBaseDirectory + _PROCESSLOG);
					}
					return _ProcessLogWriter;
				case LogType.Comm:
					if (_CommLogWriter == null)
					{
						_CommLogWriter = new LogWriter(_logBaseDirectory + _COMMLOG);
					}
					return _CommLogWriter;
				case LogType.Pop:
					if (_PopLogWriter == null)
					{
						_PopLogWriter = new LogWriter(_logBaseDirectory + _POPLOG);
					}
					return _PopLogWriter;
				case LogType.Smtp:
					if (_SmtpLogWriter == null)
					{
						_SmtpLogWriter = new LogWriter(_logBaseDirectory + _SMTPLOG);
					}
					return _SmtpLogWriter;
				case LogType.RecvXml:
					if (_RecvXmlLogWriter == null)
					{
						_RecvXmlLogWriter = new LogWriter(_logBaseDirectory + _RECVXMLLOG);
					}
					return _RecvXmlLogWriter;
				case LogType.SendXml:
					if (_SendXmlLogWriter == null)
					{
						_SendXmlLogWriter = new LogWriter(_logBaseDirectory + _SENDXMLLOG);
					}
					return _SendXmlLogWriter;
				case LogType.Xml:
					if (_XmlLogWriter == null)
					{
						_XmlLogWriter = new LogWriter(_logBaseDirectory + _XMLLOG);
					}
					return _XmlLogWriter;
				case LogType.UnitCtr:
					if (_UnitCtrLogWriter == null)
					{
						_UnitCtrLogWriter = new LogWriter(_logBaseDirectory + _UNITCTRLOG);
					}
					return _UnitCtrLogWriter;
			}

			// None and filtered types get a fresh dummy on each call, not a cached one.
			return new LogWriterDummy("");
		}

		/// <summary>
		/// ログ書き込みインターフェースを生成的に取得
		/// </summary>
		/// <param name="logName">ログファイル名</param>
		/// <returns>生成したインターフェース</returns>
		public static ILogOutput CreateLogOutputInstance(string logName)
		{
			if (Directory.Exists(_logBaseDirectory))
			{
				File.SetAttributes(_logBaseDirectory, FileAttributes.Hidden);
			}
			// Each call makes a new writer and thread, rotating any file of that name. The writer
			// is held in no field, so StopLogOutput does not stop it and the path list omits it.
			return new LogWriter(_logBaseDirectory + logName);
		}

		/// <summary>
		/// 生成した全てのLogWriterの停止
		/// </summary>
		public static void StopLogOutput()
		{
			// Each StopLog blocks until that writer's queue is drained. The fields keep the
			// stopped writers, so GetLogOutputInstance returns them afterwards and their new
			// entries are only queued.
			if (_ProcessLogWriter != null) _ProcessLogWriter.StopLog();
			if (_CommLogWriter != null) _CommLogWriter.StopLog();
			if (_PopLogWriter != null) _PopLogWriter.StopLog();
			if (_SmtpLogWriter != null) _SmtpLogWriter.StopLog();
			if (_RecvXmlLogWriter != null) _RecvXmlLogWriter.StopLog();
			if (_SendXmlLogWriter != null) _SendXmlLogWriter.StopLog();
			if (_XmlLogWriter != null) _XmlLogWriter.StopLog();
			if (_UnitCtrLogWriter != null) _UnitCtrLogWriter.StopLog();
		}

		/// <summary>
		/// 現在記録している全てのログファイルのパス一覧を取得します
		/// </summary>
		/// <returns>ログファイルのパスの配列</returns>
		public static string[] GetCurrentGenerationLogFilePathList()
		{
			List<string> paths = new List<String>();
			// Paths are rebuilt from the same parts, in field order, only for writers created so
			// far; with none created the array is empty.
			if (_ProcessLogWriter != null) paths.Add(_logBaseDirectory + _PROCESSLOG);
			if (_CommLogWriter != null) paths.Add(_logBaseDirectory + _COMMLOG);
			if (_PopLogWriter != null) paths.Add(_logBaseDirectory + _POPLOG);
			if (_SmtpLogWriter != null) paths.Add(_logBaseDirectory + _SMTPLOG);
			if (_RecvXmlLogWriter != null) paths.Add(_logBaseDirectory + _RECVXMLLOG);
			if (_SendXmlLogWriter != null) paths.Add(_logBaseDirectory + _SENDXMLLOG);
			if (_XmlLogWriter != null) paths.Add(_logBaseDirectory + _XMLLOG);
			if (_UnitCtrLogWriter != null) paths.Add(_logBaseDirectory + _UNITCTRLOG);

			return (string[])paths.ToArray().Clone();
		}

		/// <summary>
		/// ログファイルを強制的に変更する。
		/// </summary>
		public static void ChangeLogFile(LogType logType)
		{
			// The writer for logType must already have been obtained through GetLogOutputInstance,
			// otherwise its field is null. The types that get a dummy while output is off do nothing
			// then, and so does None.
			switch (logType)
			{
				// The writer's ChangeLogFile shifts generations and creates an empty file at the
				// same path; entries are appended by path, so later ones land in the new file.
				case LogType.Process:
					_ProcessLogWriter.ChangeLogFile(_logBaseDirectory + _PROCESSLOG);
					return;
				case LogType.Comm:
					_CommLogWriter.ChangeLogFile(_logBaseDirectory + _COMMLOG);
					return;
				case LogType.Pop:
					if (_PopLogWriter != null) _PopLogWriter.ChangeLogFile(_logBaseDirectory + _POPLOG);
					return;
				case LogType.Smtp:
					if (_SmtpLogWriter != null) _SmtpLogWriter.ChangeLogFile(_logBaseDirectory + _SMTPLOG);
					return;
				case LogType.RecvXml:
					if (_RecvXmlLogWriter != null) _RecvXmlLogWriter.ChangeLogFile(_logBaseDirectory + _RECVXMLLOG);
					return;
				case LogType.SendXml:
					if (_SendXmlLogWriter != null) _SendXmlLogWriter.ChangeLogFile(_logBaseDirectory + _SENDXMLLOG);
					return;
				case LogType.Xml:
					if (_XmlLogWriter != null) _XmlLogWriter.ChangeLogFile(_logBaseDirectory + _XMLLOG);
					return;
				case LogType.UnitCtr:
					_UnitCtrLogWriter.ChangeLogFile(_logBaseDirectory + _UNITCTRLOG);
					return;
			}
		}
		#endregion
	}
}
