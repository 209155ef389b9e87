using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataAnalysisSupport.Tests
{
    /// <summary>
    /// Does the maintenance tool's part (the start-up token, the -p file, a test database made from
    /// testdb.sql) and drives the program's dialogs from a timer on the UI thread.
    /// </summary>
    public static class Driver
    {
        /// <summary>The -c token the launching tool passes: uppercase hex SHA1 of the local time as yyMMddHHmm.</summary>
        public static string Token(DateTime time) =>
            BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(time.ToString("yyMMddHHmm")))).Replace("-", "");

        /// <summary>Sets Program.ApplicationPath as Main does first (the folder of the exe, here the tests' folder).</summary>
        public static void SetApplicationPath() =>
            typeof(Program).GetProperty("ApplicationPath").SetValue(null, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));

        /// <summary>A fresh SQLite maintenance database made from testdb.sql.</summary>
        public static string MakeDatabase()
        {
            var path = Path.Combine(Path.GetTempPath(), "das-" + Guid.NewGuid().ToString("N") + ".sdf");
            using (var con = new SQLiteConnection("Data Source=" + path))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "testdb.sql")), con))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return path;
        }

        /// <summary>The -p file: its first line names the database.</summary>
        public static string PathFile(string database)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, database + Environment.NewLine);
            return path;
        }

        /// <summary>What a dialog showed: its kind (form type, or "MessageBox"), caption and text.</summary>
        public sealed class Shown
        {
            public string Kind;
            public string Caption;
            public string Text;
            public override string ToString() => Kind + " [" + Caption + "] " + Text;
        }

        /// <summary>
        /// Runs the job on a UI thread of its own. A timer looks at the open forms: the first visible form
        /// the answer function takes (returns true for) is handled by it; any other dialog is noted and closed.
        /// Returns the dialogs seen, in order.
        /// </summary>
        public static List<Shown> Run(Action job, Func<Form, Shown, bool> answer = null, int timeoutMs = 20000)
        {
            var seen = new List<Shown>();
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
                        var shown = new Shown
                        {
                            Kind = box ? "MessageBox" : f.GetType().Name,
                            Caption = f.Text,
                            Text = box ? Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)) : null,
                        };
                        handled.Add(f);
                        seen.Add(shown);
                        if (answer == null || !answer(f, shown))
                        {
                            f.DialogResult = box ? DialogResult.Cancel : DialogResult.OK;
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

        /// <summary>Clicks the button with this text on a message box or form.</summary>
        public static bool ClickButton(Control form, string text)
        {
            var button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            if (button == null) return false;
            button.PerformClick();
            return true;
        }

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
