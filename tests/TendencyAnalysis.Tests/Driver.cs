using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TendencyAnalysis.Tests
{
    /// <summary>
    /// Does the maintenance tool's part (the -format token, the database list file) and runs the
    /// program's forms on a UI thread, closing the dialogs they open.
    /// </summary>
    public static class Driver
    {
        public static string Exe => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TendencyAnalysis.exe");

        /// <summary>The -format token: hex SHA1 of the local time as "yyyy/MM/dd hh:mm".</summary>
        public static string Token(DateTime time) =>
            BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(time.ToString("yyyy/MM/dd hh:mm")))).Replace("-", "");

        /// <summary>The -language2 file: one database path a line.</summary>
        public static string ListFile(params string[] databases)
        {
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, databases);
            return path;
        }

        /// <summary>
        /// Starts the exe under Mono with these arguments (Setting.txt beside it) and returns what
        /// it printed, or null when it was still running (waiting in a dialog) after the wait.
        /// </summary>
        public static string Start(int waitMs, params string[] args)
        {
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(Exe), "Setting.txt"), "@SetTemperature_C\n@SetPressure_KGcm\n");
            var info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                var output = new StringBuilder();
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                if (!process.WaitForExit(waitMs))
                {
                    process.Kill();
                    process.WaitForExit();
                    return null;
                }
                process.WaitForExit();
                lock (output) return output.ToString();
            }
        }

        /// <summary>
        /// Runs the job on a UI thread of its own; a timer notes and closes each modal dialog
        /// (message boxes by their text) unless answer handles it. Returns the dialogs seen.
        /// </summary>
        public static List<string> Run(Action job, Func<Form, bool> answer = null, int timeoutMs = 20000)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !handled.Contains(f)).Reverse().ToList())
                    {
                        bool box = f.GetType().Name.Contains("MessageBox");
                        handled.Add(f);
                        seen.Add(box ? Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)) : f.GetType().Name);
                        if (answer == null || !answer(f))
                        {
                            f.DialogResult = DialogResult.Cancel;
                            f.Close();
                        }
                        return;
                    }
                };
                timer.Start();
                try { job(); }
                catch (Exception ex) { error = ex; }
                finally { timer.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(timeoutMs), "job did not finish; dialogs seen: " + string.Join(" | ", seen));
            if (error != null) throw new Exception("job failed; dialogs seen: " + string.Join(" | ", seen), error);
            return seen;
        }

        /// <summary>The hidden-string accessor a job stopped at (the bj method on the exception's stack).</summary>
        public static string HiddenStop(Exception ex)
        {
            while (ex != null && !(ex is ArgumentOutOfRangeException)) ex = ex.InnerException;
            Assert.NotNull(ex);
            var frame = new StackTrace(ex).GetFrames().Select(f => f.GetMethod()).First(m => m.DeclaringType.Name == "bj" && m.Name != "Missing");
            return "bj." + frame.Name;
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
