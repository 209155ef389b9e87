/*
 * Writes log entries asynchronously: OutputLog stamps each message with the current time and
 * queues it. A background thread started by the constructor takes one entry per pass, appends it
 * to the file and echoes it to the console. A file that reaches the size limit is shifted into
 * underscore-prefixed generations. ForceOutputLog parks that thread through two events and drains
 * the queue on the caller's thread; StopLog waits for the thread to empty the queue and exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace Selvaro.Framework
{
	internal class LogWriter : ILogOutput
	{
		/// <summary>
		/// Generations carry one to five leading underscores; the five-underscore file is deleted
		/// at the next rotation.
		/// </summary>
		private const int _ROTATEMAX = 5;
		/// <summary>
		/// 512 × 1024 × 1024 bytes; a file of exactly this size already counts as full.
		/// </summary>
		private const long _LOGFILESIZE = 536870912;

		private string _logFile;
		private FileInfo _fileInfo;
		private ManualResetEvent _stopMainThreadEvent;
		private ManualResetEvent _waitMainThreadEvent;

		private bool _forceThreadStop;
		private Thread _mainThread;
		private Queue<String> _logsQueue;
		/// <summary>
		/// Static, so all writers share this lock even though each has its own queue.
		/// </summary>
		private static Object syncObject = new Object();
		private volatile bool _isForceOutput;

		public LogWriter(string logFilePath)
		{
			string fullName = Path.GetFullPath(logFilePath);

			ChkDirectory(fullName);
			_logFile = fullName;
			_fileInfo = new FileInfo(fullName);

			_stopMainThreadEvent = new ManualResetEvent(false);
			_waitMainThreadEvent = new ManualResetEvent(false);

			_forceThreadStop = false;

			_logsQueue = new Queue<string>(2047);
			_mainThread = new Thread(new ThreadStart(LogWriteThreadTask));
			// A background thread does not keep the process alive, so entries still queued at exit
			// are not written unless StopLog ran.
			_mainThread.IsBackground = true;
			_mainThread.Priority = ThreadPriority.Normal;
			_mainThread.Start();
		}

		public void OutputLog(String logText)
		{
			if (String.IsNullOrEmpty(_logFile))
			{
				return;
			}

			lock (syncObject)
			{
				_logsQueue.Enqueue(String.Format((string)LogStringTable.GetEntryFormat(), DateTime.Now.ToString((string)LogStringTable.GetTimestampFormat()), logText));
			}
		}

		public void StopLog()
		{
			// The thread checks the flag only after finding the queue empty, so Join returns after
			// every queued entry is written.
			_forceThreadStop = true;
			_mainThread.Join();
		}

		public void ForceOutputLog()
		{
			// The thread sees the flag at the end of a pass, sets _stopMainThreadEvent and blocks
			// on _waitMainThreadEvent. If it does not park within 10 s, the flag is cleared and
			// the thread is released without draining.
			_isForceOutput = true;
			_stopMainThreadEvent.Reset();
			if (!_stopMainThreadEvent.WaitOne(10 * 1000))
			{
				_isForceOutput = false;
				_waitMainThreadEvent.Set();
				return;
			}

			bool changeFile = false;
			bool isQueueEmpty = false;
			try
			{
				// A full file ends the inner loop with isQueueEmpty still false, so the outer loop
				// closes the stream, rotates and reopens before writing on.
				do
				{
					if (!Directory.Exists(Path.GetDirectoryName(_logFile)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(_logFile));
					}

					using (StreamWriter sw = new StreamWriter(_logFile, true, System.Text.Encoding.UTF8))
					{
						do
						{
							try
							{
								if (ChkLogWriteStatus(_logFile))
								{
									changeFile = true;
									break;
								}

								String text = "";

								lock (syncObject)
								{
									if (_logsQueue.Count > 0)
									{
										text = _logsQueue.Dequeue();
									}
									else
									{
										isQueueEmpty = true;
									}
								}
								if (text != null && text.Length > 0)
								{
									sw.WriteLine(text);
									System.Console.WriteLine(text);
								}
							}
							catch (Exception e)
							{
								System.Diagnostics.Trace.WriteLine(e.Message);
							}
						} while (!isQueueEmpty);
					}
					if (changeFile)
					{
						changeFile = false;
						Thread.Sleep(200);
						ChkDirectory(_logFile);
					}
				} while (!isQueueEmpty);

				return;
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.Message);
				return;
			}
			finally
			{
				Thread.Sleep(200);
				_isForceOutput = false;
				_waitMainThreadEvent.Set();
			}
		}

		///<summary>
		///ディレクトリをチェックし、ファイルをローテートする。
		///</summary>
		private void ChkDirectory(String path)
		{
			string strFileName = System.IO.Path.GetFileName(path);
			string strDirectory = Path.GetDirectoryName(path);
			if (strDirectory.Substring(strDirectory.Length - 1, 1) != (string)LogStringTable.GetPathSeparator())
			{
				strDirectory += (string)LogStringTable.GetPathSeparator();
			}
			// Example for a.log: i=5 deletes _____a.log and moves ____a.log into its place, and so
			// on down to i=1, which moves a.log to _a.log. File.Create then leaves a.log empty.
			for (int i = _ROTATEMAX; i > 0; i--)
			{
				String strSrcFileName = strDirectory + strFileName.PadLeft(strFileName.Length + i, '_'); ;
				String strDestFileName = strDirectory + strFileName.PadLeft(strFileName.Length + (i - 1), '_'); ;

				if (File.Exists(strSrcFileName))
				{
					File.Delete(strSrcFileName);
				}

				if (File.Exists(strDestFileName))
				{
					File.Move(strDestFileName, strSrcFileName);
				}
			}

			if (!Directory.Exists(strDirectory))
			{
				Directory.CreateDirectory(strDirectory);
			}
			using (File.Create(path))
			{

			}
		}

		private bool ChkLogWriteStatus(String path)
		{
			bool ret = false;

			// Refresh is needed because FileInfo caches Length from the first query. Reading Length
			// of a missing file throws, so a file deleted or moved away counts as not full.
			_fileInfo.Refresh();
			if (_fileInfo.Exists && _fileInfo.Length >= _LOGFILESIZE)
			{
				ret = true;
			}

			return ret;
		}

		private void LogWriteThreadTask()
		{
			bool isQueueEmpty = false;
			while (true)
			{
				try
				{
					if (!Directory.Exists(Path.GetDirectoryName(_logFile)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(_logFile));
					}

					if (ChkLogWriteStatus(_logFile))
					{
						ChkDirectory(_logFile);
					}
					String text = "";

					lock (syncObject)
					{
						if (_logsQueue.Count > 0)
						{
							text = _logsQueue.Dequeue();
						}
						else
						{
							isQueueEmpty = true;
						}
					}
					if (text != null && text.Length > 0)
					{
						// AppendAllText opens the file per entry, so the next append follows a
						// rotation made by ChangeLogFile.
						File.AppendAllText(_logFile, text + System.Environment.NewLine, System.Text.Encoding.UTF8);
						System.Console.WriteLine(text);
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine(e.Message);
				}

				if (isQueueEmpty)
				{
					Thread.Sleep(100);
					isQueueEmpty = false;
					if (_forceThreadStop)
					{
						break;
					}
				}

				// Resetting before WaitOne means only the Set at the end of ForceOutputLog
				// releases the thread.
				if (_isForceOutput)
				{
					Thread.Sleep(200);
					_stopMainThreadEvent.Set();
					_waitMainThreadEvent.Reset();
					_waitMainThreadEvent.WaitOne();
				}
			}
		}

		///<summary>
		///ログファイルを変更する。
		///</summary>
		public void ChangeLogFile(string logFilePass)
		{
			ChkDirectory(logFilePass);
		}
	}
}
