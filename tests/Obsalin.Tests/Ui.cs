/*
 * Runs one FrmMenu on its own STA thread with a message loop and lets the test thread act on it.
 * Do invokes on that thread and waits for the result; Begin posts a call and returns at once, for
 * calls that open modal dialogs. Until polls a condition there. All tests share this window and
 * the session file, so parallel tests are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>
    /// The program's main window on one UI thread for all tests, driven from the test thread.
    /// </summary>
    static class Ui
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The tool reads its session from this file, and the tests also read the saved session
        /// back from it.
        /// </summary>
        public static readonly string SessionFile = Path.Combine(Dir, nameof(FrmAutoscout24International) + ".json");
        static readonly Lazy<FrmMenu> Main = new(Start);

        public static FrmMenu Menu => Main.Value;

        static FrmMenu Start()
        {
            // Removes any session left from an earlier run before the window opens.
            File.Delete(SessionFile);
            FrmMenu menu = null;
            var shown = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                menu = new FrmMenu();
                menu.Shown += (_, __) => shown.Set();
                Application.Run(menu);
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment; as a background thread it does not keep
            // the test host alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits until the menu is shown, so its handle exists before Invoke or BeginInvoke is
            // called on it.
            shown.Wait();
            return menu;
        }

        public static T Do<T>(Func<T> f) => (T)Menu.Invoke(f);

        public static void Do(Action a) => Menu.Invoke(a);

        public static Task<T> Begin<T>(Func<T> f)
        {
            var done = new TaskCompletionSource<T>();
            Menu.BeginInvoke((Action)(() => done.SetResult(f())));
            return done.Task;
        }

        public static void Until(Func<bool> condition, int seconds = 40)
        {
            // Checks every 100 ms and fails the assertion once the given number of seconds, 40 by
            // default, has passed.
            for (var end = DateTime.Now.AddSeconds(seconds); !Do(condition); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, "timed out");
        }

        /// <summary>Closes the open modal dialog with OK or Cancel and gives its text.</summary>
        public static string Answer(bool ok)
        {
            Form box = null;
            // Takes the first open modal form; in the SunnyUI stub its first label holds the
            // message text.
            Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)) != null);
            return Do(() =>
            {
                var text = box.Controls.OfType<Label>().FirstOrDefault()?.Text;
                // Setting DialogResult on a modal form closes it, and ShowDialog returns that
                // result.
                box.DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
                return text;
            });
        }

        /// <summary>Closes the open tool windows, writes the session (none when null) and opens the tool.</summary>
        public static Task<FrmAutoscout24International> Open(AppSession session)
        {
            // Closing the owned forms removes the previous tool, so each test gets a new one.
            Do(() => { foreach (var f in Menu.OwnedForms) f.Close(); });
            File.Delete(SessionFile);
            if (session != null) File.WriteAllText(SessionFile, JsonConvert.SerializeObject(session));
            return Begin(() => Menu.OpenTool());
        }

        public static AppSession Session(string url) => new("t", "t", new AppSettings
        {
            FilterUrls = url, IntervalListMin = 1, IntervalListMax = 1, IntervalDetailMin = 1, IntervalDetailMax = 1
        });

        public static string Page(string name, string body)
        {
            var file = Path.Combine(Dir, name + ".html");
            File.WriteAllText(file, $"<html><body>{body}</body></html>");
            // A file URL, which the browser stub reads from disk.
            return new Uri(file).AbsoluteUri;
        }

        public static string[] Logs(FrmAutoscout24International tool) => Do(() => tool.Log.Datas.Select(l => l.Message).ToArray());
    }
}
