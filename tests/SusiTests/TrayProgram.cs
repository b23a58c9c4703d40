using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Susi.Collections.Config;
using Susi.Utility.Lib;
using SusiHotKey;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SusiTests
{
    /// <summary>
    /// Keeps every test in a temporary Mono registry (LocalMachine under MONO_REGISTRY_PATH,
    /// CurrentUser under HOME) unless the run already has one.
    /// </summary>
    static class TestRegistry
    {
        public static void Reset()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", TempFolder());
                Environment.SetEnvironmentVariable("HOME", TempFolder());
            }
            RegHKLM.Clear();
            RegHKLM.Initialize();
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "susi-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// The tray program started in this process as its Main starts it. Every start runs on the same
    /// UI thread: Mono's WindowsFormsSynchronizationContext posts only to the first UI thread of a
    /// process.
    /// </summary>
    sealed class TrayProgram : IDisposable
    {
        static readonly BlockingCollection<Action> starts = new BlockingCollection<Action>();
        static Thread ui;

        public readonly SusiHotKeys Form;
        readonly ManualResetEvent ended = new ManualResetEvent(false);

        public TrayProgram()
        {
            // What one process of the program would start with.
            HotKey.HotKeys.Clear();
            HotKey.Buffer.Clear();
            HotKey.Add = HotKey.Edit = HotKey.Abouts = false;
            SusiHotKeys.showevokeys = null;
            SusiHotKeys.addedit = null;
            SusiHotKeys.about = null;
            if (ui == null)
            {
                ui = new Thread(() => { foreach (Action start in starts.GetConsumingEnumerable()) start(); });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
            }
            ManualResetEvent loaded = new ManualResetEvent(false);
            SusiHotKeys form = null;
            starts.Add(() =>
            {
                try
                {
                    form = new SusiHotKeys();
                    // Set once the message loop runs, after Load.
                    form.Load += (sender, e) => form.BeginInvoke((Action)(() => loaded.Set()));
                    Application.Run(form);
                }
                finally
                {
                    ended.Set();
                }
            });
            Assert.True(loaded.WaitOne(30000), "the tray program did not start");
            Form = form;
        }

        /// <summary>
        /// Runs the action on the program's UI thread; a modal box left open fails the test.
        /// </summary>
        public T Do<T>(Func<T> action)
        {
            IAsyncResult result = Form.BeginInvoke(action);
            if (!result.AsyncWaitHandle.WaitOne(30000))
                throw new TimeoutException("the UI thread is busy");
            return (T)Form.EndInvoke(result);
        }

        public void Do(Action action)
        {
            Do<object>(() => { action(); return null; });
        }

        public ShowHotkeys Main
        {
            get { return SusiHotKeys.showevokeys; }
        }

        public bool Ended(int milliseconds)
        {
            return ended.WaitOne(milliseconds);
        }

        /// <summary>
        /// Waits, up to ten seconds, until the condition holds on the UI thread.
        /// </summary>
        public bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (Do(condition))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Clicks a menu item found by the texts on the way to it.
        /// </summary>
        public void Click(ToolStrip strip, params string[] texts)
        {
            Do(() =>
            {
                ToolStripItemCollection items = strip.Items;
                ToolStripMenuItem item = null;
                foreach (string text in texts)
                {
                    item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                    items = item.DropDownItems;
                }
                item.PerformClick();
            });
        }

        /// <summary>
        /// Waits for a modal form (a message box or a file dialog) whose type name holds the given
        /// text, and returns it.
        /// </summary>
        public Form WaitForForm(string typeName)
        {
            for (int i = 0; i < 100; i++)
            {
                Form found = Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains(typeName)));
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("no " + typeName + " appeared");
        }

        public void Exit()
        {
            Do(() => Form.ExitMenu.PerformClick());
            Assert.True(ended.WaitOne(10000), "the tray program did not end");
        }

        public void Dispose()
        {
            if (!ended.WaitOne(0))
                Exit();
        }
    }
}
