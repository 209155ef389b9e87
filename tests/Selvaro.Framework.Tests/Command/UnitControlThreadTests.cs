using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;
using Xunit;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 UnitController: the worker that steps one unit's control plug-in. Its constructor loads
    /// the native plug-in through kernel32's LoadLibrary, which Mono does not have, so the thread is
    /// built bare with only its worker wired to its own loop.
    /// </summary>
    public class UnitControlThreadTests
    {
        [Fact]
        public void AfterTheLoopFails_StopCompletes()
        {
            var thread = (UnitControlThread)FormatterServices.GetUninitializedObject(typeof(UnitControlThread));
            var worker = new BackgroundWorker();
            worker.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), thread, "Main");
            worker.RunWorkerCompleted += (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), thread, "MainCompleted");
            typeof(UnitControlThread).GetField("_bkMain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(thread, worker);
            typeof(UnitControlThread).GetProperty("Status").SetValue(thread, UnitControlThread.ThreadStatus.Stopped);
            thread.DeltaT = 100;
            var ended = new ManualResetEvent(false);
            var completed = new ManualResetEvent(false);
            worker.RunWorkerCompleted += (o, e) => ended.Set();
            thread.OnCompleted += (o, e) => completed.Set();

            // Without the plug-in's value sets the first cycle throws and the loop ends.
            thread.Start();
            Assert.True(ended.WaitOne(5000));
            thread.Stop();

            Assert.True(completed.WaitOne(5000));
            Assert.Equal(UnitControlThread.ThreadStatus.Stopped, thread.Status);
        }
    }
}
