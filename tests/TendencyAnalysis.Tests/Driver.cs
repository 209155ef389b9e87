using System;
using System.Collections.Generic;
using System.Data.SQLite;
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

        /// <summary>
        /// A fresh SC database made from testdb.sql: SC name, a value offset for the temperatures, and
        /// optionally an empty RemoteInfo table.
        /// </summary>
        public static string MakeDatabase(string scName = "SC1", int shift = 0, bool emptyRemoteInfo = false)
        {
            var path = Path.Combine(Path.GetTempPath(), "ta-" + Guid.NewGuid().ToString("N") + ".sdf");
            var sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "testdb.sql")).Replace("{SC}", scName).Replace("{SHIFT}", shift.ToString());
            using (var con = new SQLiteConnection("Data Source=" + path))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(sql + (emptyRemoteInfo ? "DELETE FROM RemoteInfo;" : ""), con))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return path;
        }

        /// <summary>Setting.txt beside the exe (the working directory Program.Main sets).</summary>
        public static void Settings(string text)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            File.WriteAllText("Setting.txt", text);
        }

        /// <summary>
        /// The main window as FormMain_Start leaves it when the launch arguments pass its checks (the
        /// test host's own command line does not): result OK and the database list file. Show() loads it.
        /// </summary>
        public static FormMain Main(params string[] databases)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var form = new FormMain();
            typeof(FormMain).GetField("eResult", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Constants.Result.OK);
            typeof(FormMain).GetField("dbFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, ListFile(databases));
            return form;
        }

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
                    process.WaitForExit(10000);
                    return null;
                }
                process.WaitForExit(10000);
                lock (output) return output.ToString();
            }
        }

        // One UI thread for the whole test run: Mono's WinForms posts BackgroundWorker completions
        // through a synchronization context bound to the first UI thread, so every job runs there.
        private static Control ui;

        private static Control Ui()
        {
            if (ui != null) return ui;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                ui = new Control();
                ui.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return ui;
        }

        /// <summary>
        /// Runs the job on the UI thread; a timer notes and closes each modal dialog (message boxes by
        /// their text) unless answer handles it. Returns the dialogs seen.
        /// </summary>
        public static List<string> Run(Action job, Func<Form, bool> answer = null, int timeoutMs = 20000)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            Exception error = null;
            var done = new ManualResetEvent(false);
            Ui().BeginInvoke((Action)(() =>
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
                finally
                {
                    timer.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                    done.Set();
                }
            }));
            Assert.True(done.WaitOne(timeoutMs), "job did not finish; dialogs seen: " + string.Join(" | ", seen));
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

        /// <summary>Answers Mono's save dialog: types the file name and clicks Save.</summary>
        public static bool SaveAs(Form dialog, string path)
        {
            var controls = All(dialog).ToList();
            var name = controls.OfType<ComboBox>().First(c => !c.Text.Contains("(*"));
            name.Text = path;
            controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            return true;
        }

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
