/*
 * Gives the tests a fresh working folder and a way to drive the program's windows without a
 * person. InEmptyFolder moves the process's current directory into a new temp folder for each test
 * and back again on Dispose, so the database file the program keeps there starts out missing.
 * Tests run one at a time because the current directory is shared by the whole process. Ui.Run
 * starts a Windows Forms timer before calling the action; its ticks answer message boxes and pass
 * other forms to a callback whenever messages are pumped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataAccessLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENVABEX.Tests
{
    /// <summary>
    /// Runs each test in a new empty working folder, where the program keeps its files.
    /// </summary>
    public abstract class InEmptyFolder : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can leave the folder before deleting it.
        /// </summary>
        private readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "renvabex-" + Guid.NewGuid().ToString("N"));

        protected InEmptyFolder()
        {
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
        }

        public virtual void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            // Recursive, so the database and anything else a test wrote go too.
            Directory.Delete(Folder, true);
        }

        protected static string Scalar(string sql)
        {
            // Each call opens its own connection, so the database is created from the schema on
            // first use in a new folder.
            return new SQLiteDatabase().ExecuteScalar(sql);
        }
    }

    static class Ui
    {
        /// <summary>
        /// Runs act, answering every message box with answer and handing each other visible form to
        /// onForm, until done holds (or act returns, without one); after 30 seconds it closes every form
        /// and fails. Returns "caption: text" of each box.
        /// </summary>
        public static List<string> Run(Action act, DialogResult answer, Func<bool> done = null, Action<Form> onForm = null)
        {
            List<string> shown = new List<string>();
            Stopwatch watch = Stopwatch.StartNew();
            TimeSpan limit = TimeSpan.FromSeconds(30);
            // This timer ticks on the UI thread, and only while messages are pumped, either by a
            // modal dialog's own loop or by DoEvents below.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    // Past the limit, closing each form ends any modal loop, so act can return and
                    // the assert below fails.
                    if (watch.Elapsed > limit)
                    {
                        f.Close();
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add(f.Text + ": " + Field<string>(f, "msgbox_text"));
                        // Setting DialogResult on a modal form closes it with that result.
                        f.DialogResult = answer;
                    }
                    else if (onForm != null)
                    {
                        onForm(f);
                    }
                }
            };
            timer.Start();
            try
            {
                act();
                // Without done the loop is skipped, and only act's own running time is checked.
                while (done != null && !done() && watch.Elapsed < limit)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.True(watch.Elapsed < limit, "timed out; boxes: " + string.Join(" | ", shown));
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }
}
