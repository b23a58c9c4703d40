using System;
using System.Collections.Concurrent;
using System.Diagnostics;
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
            // UtilPath reads the install path once, so every test keeps the same one.
            RegHKLM.SOFTWARE.Advantech.SUSIInstallPath = InstallPath;
        }

        public static readonly string InstallPath = TempFolder();

        /// <summary>
        /// Saves a keyboard hotkey under the HotkeyManager Config key as the library does.
        /// </summary>
        public static void SaveHotkey(string name, int modifier, Keys key, string path, string parameter, bool enabled)
        {
            new Susi.Collections.Config.Settings.HotkeyManager.Hotkey(IntPtr.Zero, name, modifier, key, path, parameter, 4,
                Susi.Collections.Config.Settings.HotkeyManager.TYPE_HK.KBC, enabled);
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
            Susi.Collections.Config.Settings.HotkeyManager.maskGPIOHK = 0;
            SusiHotKeys.showhotkeys = null;
            SusiHotKeys.addedit = null;
            SusiHotKeys.about = null;
            ManualResetEvent loaded = new ManualResetEvent(false);
            SusiHotKeys form = null;
            OnUiThread(() =>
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
        /// Queues the action to the UI thread that the tests share.
        /// </summary>
        static void OnUiThread(Action action)
        {
            if (ui == null)
            {
                ui = new Thread(() => { foreach (Action start in starts.GetConsumingEnumerable()) start(); });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
            }
            starts.Add(action);
        }

        /// <summary>
        /// Runs a call that shows a message box on the UI thread, closes the box, and returns the
        /// call's result and the box's caption.
        /// </summary>
        public static T CloseBoxOf<T>(Func<T> call, out string caption)
        {
            T result = default(T);
            ManualResetEvent done = new ManualResetEvent(false);
            OnUiThread(() => { try { result = call(); } finally { done.Set(); } });
            Form box = null;
            for (int i = 0; i < 100 && box == null; i++)
            {
                Thread.Sleep(100);
                box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
            }
            Assert.True(box != null, "no message box appeared");
            caption = (string)box.Invoke((Func<string>)(() => box.Text));
            box.BeginInvoke((Action)box.Close);
            Assert.True(done.WaitOne(10000), "the call did not return");
            return result;
        }

        /// <summary>
        /// An X window of the UI thread, for the calls that take a window's handle.
        /// </summary>
        public static IntPtr Window()
        {
            IntPtr handle = IntPtr.Zero;
            ManualResetEvent done = new ManualResetEvent(false);
            OnUiThread(() => { handle = new Form().Handle; done.Set(); });
            done.WaitOne(10000);
            return handle;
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
            get { return SusiHotKeys.showhotkeys; }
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
        /// The menu item found by the texts on the way to it.
        /// </summary>
        public ToolStripMenuItem Item(ToolStrip strip, params string[] texts)
        {
            return Do(() =>
            {
                ToolStripItemCollection items = strip.Items;
                ToolStripMenuItem item = null;
                foreach (string text in texts)
                {
                    item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                    items = item.DropDownItems;
                }
                return item;
            });
        }

        public void Click(ToolStrip strip, params string[] texts)
        {
            ToolStripMenuItem item = Item(strip, texts);
            Do(() => item.PerformClick());
        }

        /// <summary>
        /// Clicks a menu item that opens a modal box or dialog, without waiting for it to close.
        /// </summary>
        public void ClickModal(ToolStrip strip, params string[] texts)
        {
            ToolStripMenuItem item = Item(strip, texts);
            Form.BeginInvoke((Action)item.PerformClick);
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

        /// <summary>
        /// Presses keys on the X display, as a user would.
        /// </summary>
        public static void Press(string keys)
        {
            Process.Start("xdotool", "key " + keys).WaitForExit();
        }

        /// <summary>
        /// Clicks a control with the mouse, which gives it the keyboard.
        /// </summary>
        public void ClickOn(Control control)
        {
            System.Drawing.Point point = Do(() => control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2)));
            Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 1").WaitForExit();
            Thread.Sleep(300);
        }

        /// <summary>
        /// Answers the message box that is open with the button of that text.
        /// </summary>
        public void Answer(string button)
        {
            Form box = WaitForForm("MessageBox");
            Do(() => box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick());
        }

        public void Exit()
        {
            Do(() => Form.ExitMenu.PerformClick());
            Assert.True(ended.WaitOne(10000), "the tray program did not end");
            // What the end of the program's process would release.
            foreach (Susi.Collections.Config.Settings.HotkeyManager.Hotkey hotkey in HotKey.HotKeys)
                Susi.Collections.Win32.User.UnregisterHotKey(HotKey.hwnd, hotkey.ID);
        }

        public void Dispose()
        {
            if (!ended.WaitOne(0))
                Exit();
        }
    }
}
