/*
 * No-op ILogOutput that LogManager returns for None or disabled types.
 */
using System;

namespace Selvaro.Framework
{
	internal class LogWriterDummy : ILogOutput
	{
		public LogWriterDummy(string logFilePath)
		{
		}

		public void OutputLog(String logText)
		{
		}

		public void StopLog()
		{
		}

		public void ForceOutputLog()
		{
		}
	}
}
