using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Selvaro.Framework.Tests.Mnet
{
    /// <summary>
    /// 021 LogWriter: a new writer shifts the generations of its file and keeps five.
    /// </summary>
    public class LogRotationTests
    {
        [Fact]
        public void NewWriter_ShiftsGenerations_AndDropsTheOldest()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fwlog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string log = Path.Combine(dir, "comm.log");
                // Generation i has i leading underscores: comm.log holds gen0, and _____comm.log
                // holds gen5.
                for (int i = 0; i <= 5; i++)
                {
                    File.WriteAllText(Path.Combine(dir, new string('_', i) + "comm.log"), "gen" + i);
                }

                // The constructor moves each file one underscore further; gen5 has nowhere to go
                // and is dropped.
                LogWriter writer = new LogWriter(log);
                writer.StopLog();

                Assert.Equal("", File.ReadAllText(log));
                for (int i = 1; i <= 5; i++)
                {
                    Assert.Equal("gen" + (i - 1), File.ReadAllText(Path.Combine(dir, new string('_', i) + "comm.log")));
                }
                // Six files: the new, empty comm.log and five older generations.
                Assert.Equal(6, Directory.GetFiles(dir).Length);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FileDeletedWhileWriting_IsWrittenAgain_AndStopReturns()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fwlog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string log = Path.Combine(dir, "comm.log");
                LogWriter writer = new LogWriter(log);
                // The file is deleted while the writer holds it as its target.
                File.Delete(log);
                writer.OutputLog("after delete");

                // Writing happens later than OutputLog returns, so poll for up to 10 s.
                for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("after delete")); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(File.Exists(log), "the log file was not written again");
                Assert.Contains("after delete", File.ReadAllText(log));
                // StopLog runs on a task so a hang fails the test instead of blocking it.
                Assert.True(Task.Run(() => writer.StopLog()).Wait(10000), "StopLog did not return");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
