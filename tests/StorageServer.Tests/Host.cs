using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataLoggerStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StorageServer.Tests
{
    /// <summary>
    /// Does the host's part for each test: a data logger stand-in on free ports, StorageServer.ini and the
    /// Data\ and csv_tmp\ folders beside the host exe, and a driver that answers the dialogs with their own buttons.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public readonly DataLogger Logger;
        public static string Dir => Application.StartupPath;
        public static string Ini => Path.Combine(Dir, "StorageServer.ini");
        /// <summary>Every message box's text; Messages holds those no step expected.</summary>
        public readonly List<string> Boxes = new List<string>();
        public readonly List<string> Messages = new List<string>();

        public Host(string iniAddress = "127.0.0.1")
        {
            Logger = new DataLogger(Path.Combine(Path.GetTempPath(), "ss-logger-" + Guid.NewGuid().ToString("N")));
            File.WriteAllText(Ini, "<?xml version=\"1.0\" encoding=\"Shift_JIS\"?><init_setting><IpAddress>" + iniAddress + "</IpAddress><HttpPort>" + Logger.HttpPort +
                "</HttpPort><FtpPort>" + Logger.FtpPort + "</FtpPort><MultiReceiveTimeout>3</MultiReceiveTimeout><FixedNum>3</FixedNum><TestCollectTime>100</TestCollectTime></init_setting>");
            // Under dotnet test the host exe is the SDK's testhost, so these go beside it; only what was made here is removed.
            made = new[] { "Data", "csv_tmp" }.Select(d => Path.Combine(Dir, d)).Where(d => !Directory.Exists(d)).ToArray();
            foreach (string d in made) Directory.CreateDirectory(d);
        }

        private readonly string[] made;

        public void Dispose()
        {
            Logger.Dispose();
            Directory.Delete(Logger.Root, true);
            File.Delete(Ini);
            foreach (string d in made) Directory.Delete(d, true);
        }

        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Clicks a button once it is shown and enabled. The click is posted, so a dialog it opens runs its
        /// loop outside the timer's tick (Mono fires no tick while one is still running).
        /// </summary>
        public static Func<Form, bool> Click(string button) => f =>
        {
            Button b = Find<Button>(f, button);
            if (!b.Visible || !b.Enabled) return false;
            f.BeginInvoke(new Action(b.PerformClick));
            return true;
        };

        /// <summary>
        /// Runs the job on a thread of its own with a timer that, step by step, waits for the named form
        /// (a message box is "MessageBox") and acts on it. A message box no step expects is noted and closed.
        /// </summary>
        public T Run<T>(Func<T> job, params (string form, Func<Form, bool> act)[] steps)
        {
            var todo = new Queue<(string form, Func<Form, bool> act)>(steps);
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList())
                    {
                        bool box = f.GetType().Name.Contains("MessageBox");
                        string name = box ? "MessageBox" : f.Name;
                        string text = box ? f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f) : null;
                        if (todo.Count > 0 && todo.Peek().form == name)
                        {
                            if (todo.Peek().act(f))
                            {
                                todo.Dequeue();
                                if (box) Boxes.Add(text);
                            }
                            return;
                        }
                        if (box)
                        {
                            Boxes.Add(text);
                            Messages.Add(text);
                            f.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                try { result = job(); }
                catch (Exception ex) { error = ex; }
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "job hung; messages: " + string.Join(" | ", Messages));
            if (error != null) throw error;
            Assert.True(todo.Count == 0, "dialogs not reached: " + string.Join(", ", todo.Select(t => t.form)) + "; messages: " + string.Join(" | ", Messages));
            return result;
        }

        /// <summary>Answers a message box with its first button.</summary>
        public static bool Ok(Form box)
        {
            box.BeginInvoke(new Action(box.Controls.OfType<Button>().First().PerformClick));
            return true;
        }
    }
}
