/*
 * Tests the keyboard side of the tray hotkey program end to end. Keys are pressed on the X
 * display, and the program's dialogs and list are driven on its UI thread through TrayProgram.Do.
 * Results are checked in three places: the list rows, the registry keys under
 * HotkeyManager.PathKeyConfig and the runs of a recording script. Each test starts from a reset
 * registry and its own folder, which also becomes the working directory. Hotkeys are either added
 * through the dialog or written beforehand with TestRegistry.SaveHotkey and then shown by the
 * program at start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Susi.Collections.Config;
using Susi.Ipc.Messaging;
using Susi.Utility.Lib;
using SusiHotKey;
using Xunit;
using HotkeyManager = Susi.Collections.Config.Settings.HotkeyManager;

namespace SusiTests
{
    /// <summary>
    /// Keyboard hotkeys in the tray program, through the user32 stand-in on the X display:
    /// add, fire, edit, enable, delete, and the VGA Control presets.
    /// </summary>
    public class KeyboardHotkeyTests
    {
        readonly string folder;
        readonly string script;

        public KeyboardHotkeyTests()
        {
            TestRegistry.Reset();
            folder = TestRegistry.TempFolder();
            Environment.CurrentDirectory = folder;
            // The program that the hotkeys run: it writes its arguments to a file.
            script = Path.Combine(folder, "record.sh");
            // Each run appends one line with its arguments to ran.txt, so the file's lines are the
            // runs in order.
            File.WriteAllText(script, "#!/bin/sh\necho \"$*\" >> " + folder + "/ran.txt\n");
            // The script path is started as a program, so it needs execute permission.
            Process.Start("chmod", "+x " + script).WaitForExit();
        }

        string[] Ran()
        {
            string file = Path.Combine(folder, "ran.txt");
            // If the file doesn't exist yet, nothing has run.
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>
        /// Presses the keys and gives the program that they run time to write.
        /// </summary>
        string[] PressAndWait(string keys, int count)
        {
            TrayProgram.Press(keys);
            // Polls every 100 ms for up to three seconds, then waits 300 ms more so that surplus
            // runs are seen too.
            for (int i = 0; i < 30 && Ran().Length < count; i++)
                Thread.Sleep(100);
            Thread.Sleep(300);
            return Ran();
        }


        static TrayProgram StartAndShow()
        {
            TrayProgram tray = new TrayProgram();
            // Opens the hotkey list window before the test touches tray.Main.
            tray.Do(() => tray.Form.ShowMenu.PerformClick());
            return tray;
        }

        static string Row(TrayProgram tray, int index)
        {
            // Joins the first five columns with | and appends the check state, e.g. Record|Control
            // + Alt + F5|script path|p1|Normal|True.
            return tray.Do(() => string.Join("|", tray.Main.List.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)) + "|" + tray.Main.List.Items[index].Checked);
        }

        static void Fill(TrayProgram tray, string name, string keys, string path, string parameters)
        {
            // Only fills the four fields; the caller decides whether to press OK.
            tray.Do(() =>
            {
                AddEdit dialog = SusiHotKeys.addedit;
                dialog.TextBox1.Text = name;
                dialog.TextBox2.Text = keys;
                dialog.TextBox3.Text = path;
                dialog.TextBox4.Text = parameters;
            });
        }

        [Fact]
        public void AddCapturesTheKeysSavesRegistersAndFires()
        {
            using (TrayProgram tray = StartAndShow())
            {
                tray.Do(() => tray.Main.AddMenu.PerformClick());
                AddEdit dialog = SusiHotKeys.addedit;
                // Add stays disabled while its dialog is open.
                Assert.False(tray.Do(() => tray.Main.AddMenu.Enabled));
                // Focusing the key field makes the next key press be captured into it.
                tray.ClickOn(dialog.TextBox2);
                TrayProgram.Press("ctrl+alt+F5");
                // The failure message shows the captured text.
                Assert.True(tray.WaitFor(() => dialog.TextBox2.Text == "Control + Alt + F5"), tray.Do(() => dialog.TextBox2.Text));
                tray.Do(() =>
                {
                    dialog.TextBox1.Text = "Record";
                    dialog.TextBox3.Text = script;
                    dialog.TextBox4.Text = "p1";
                    dialog.NormalRadioButton.Checked = true;
                    dialog.OKButton.PerformClick();
                });
                // OK closes the dialog, which clears SusiHotKeys.addedit.
                Assert.Null(SusiHotKeys.addedit);
                Assert.Equal("Record|Control + Alt + F5|" + script + "|p1|Normal|True", Row(tray, 0));
                Assert.Equal("1", tray.Do(() => tray.Main.LabelTotalKeys.Text));
                RegistryKey saved = Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig + "\\Record");
                // Control+Alt is saved as Modifier 4 and F5 as its Keys value, while ModifierName
                // keeps the trailing plus and space.
                Assert.Equal(4, saved.GetValue("Modifier"));
                Assert.Equal((int)Keys.F5, saved.GetValue("Key"));
                Assert.Equal("Control + Alt + ", saved.GetValue("ModifierName"));

                // The same keys now run the script with p1.
                Assert.Equal(new[] { "p1" }, PressAndWait("ctrl+alt+F5", 1));
            }
        }

        [Fact]
        public void AddRejectsEachInvalidFieldAndAddsNothing()
        {
            // A saved hotkey on F12 gives the name and key checks something to collide with.
            TestRegistry.SaveHotkey("Taken", 1, Keys.F12, script, "", false);
            using (TrayProgram tray = StartAndShow())
            {
                tray.Do(() => tray.Main.AddMenu.PerformClick());
                AddEdit dialog = SusiHotKeys.addedit;
                // Each case breaks one field. The cases are: an empty name; a name holding the
                // <*_*> separator or a backslash; taken, which differs from Taken only in case; no
                // key; a modifier with no key; Control + F12, which collides with Taken; a blank
                // path; and parameters holding the separator.
                var cases = new[]
                {
                    new { Name = "", Keys = "Control + F11", Path = script, Parameters = "", Red = "NameLabel" },
                    new { Name = "a<*_*>b", Keys = "Control + F11", Path = script, Parameters = "", Red = "NameLabel" },
                    new { Name = "a\\b", Keys = "Control + F11", Path = script, Parameters = "", Red = "NameLabel" },
                    new { Name = "taken", Keys = "Control + F11", Path = script, Parameters = "", Red = "NameLabel" },
                    new { Name = "New", Keys = "", Path = script, Parameters = "", Red = "KeyLabel" },
                    new { Name = "New", Keys = "Control + ", Path = script, Parameters = "", Red = "KeyLabel" },
                    new { Name = "New", Keys = "Control + F12", Path = script, Parameters = "", Red = "KeyLabel" },
                    new { Name = "New", Keys = "Control + F11", Path = " ", Parameters = "", Red = "PathLabel" },
                    new { Name = "New", Keys = "Control + F11", Path = script, Parameters = "x<*_*>y", Red = "ParametersLabel" },
                };
                foreach (var bad in cases)
                {
                    Fill(tray, bad.Name, bad.Keys, bad.Path, bad.Parameters);
                    tray.Do(() => dialog.OKButton.PerformClick());
                    string[] red = tray.Do(() => new Label[] { dialog.NameLabel, dialog.KeyLabel, dialog.PathLabel, dialog.ParametersLabel }
                        .Where(l => l.ForeColor == System.Drawing.Color.Red).Select(l => l.Name).ToArray());
                    // Exactly one label, the one for the broken field, must turn red, and the list
                    // must still hold only Taken.
                    Assert.Equal(new[] { bad.Red }, red);
                    Assert.Equal(1, tray.Do(() => tray.Main.List.Items.Count));
                }
                Assert.Single(HotKey.HotKeys);
                // The registry still holds a single key, taken, so none of the refused attempts
                // wrote anything.
                Assert.Equal(new[] { "taken" }, Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames());
                tray.Do(() => dialog.CancelsButton.PerformClick());
            }
        }

        [Fact]
        public void PressingAgainStartsAnotherOnlyWithParameters()
        {
            // A program that runs a while, named as the process list shows it.
            string program = Path.Combine(folder, "hkwait");
            // A copy of sleep under its own name lets the running instances be counted by process
            // name without counting other sleep processes.
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            // With gets the argument 20, so each instance sleeps 20 seconds and stays counted;
            // Without gets no arguments.
            TestRegistry.SaveHotkey("With", 4, Keys.F6, program, "20", true);
            TestRegistry.SaveHotkey("Without", 4, Keys.F7, program, "", true);
            try
            {
                using (TrayProgram tray = new TrayProgram())
                {
                    Func<int> running = () => Process.GetProcessesByName("hkwait").Length;
                    TrayProgram.Press("ctrl+alt+F6");
                    Assert.True(tray.WaitFor(() => running() == 1));
                    TrayProgram.Press("ctrl+alt+F6");
                    // A second press with parameters starts another instance.
                    Assert.True(tray.WaitFor(() => running() == 2));
                    // Without parameters the running one is brought forward (CenterWindow.Move)
                    // instead, which shows no error.
                    TrayProgram.Press("ctrl+alt+F7");
                    // A fixed wait is used because success here means nothing new appears.
                    Thread.Sleep(1000);
                    Assert.Equal(2, running());
                    Assert.False(tray.Do(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name.Contains("MessageBox"))));
                }
            }
            finally
            {
                // Leftover instances are killed even when an assertion fails.
                foreach (Process process in Process.GetProcessesByName("hkwait"))
                    process.Kill();
            }
        }

        [Fact]
        public void EditReplacesTheHotkeyItsKeyAndItsRegistration()
        {
            TestRegistry.SaveHotkey("Old", 4, Keys.F8, script, "old", true);
            using (TrayProgram tray = StartAndShow())
            {
                // Edit waits for a selected row.
                tray.Do(() => tray.Main.EditMenu.PerformClick());
                Assert.Null(SusiHotKeys.addedit);
                tray.Do(() => tray.Main.List.Items[0].Selected = true);
                tray.Do(() => tray.Main.EditMenu.PerformClick());
                AddEdit dialog = SusiHotKeys.addedit;
                // The dialog opens filled from the selected hotkey, with the key text rebuilt as
                // Control + Alt + F8.
                Assert.Equal(new[] { "Old", "Control + Alt + F8", script, "old" },
                    tray.Do(() => new[] { dialog.TextBox1.Text, dialog.TextBox2.Text, dialog.TextBox3.Text, dialog.TextBox4.Text }));
                Fill(tray, "New", "Control + Alt + F9", script, "new");
                tray.Do(() => dialog.OKButton.PerformClick());

                Assert.Equal("New|Control + Alt + F9|" + script + "|new|Normal|True", Row(tray, 0));
                // The old registry key is gone, and only new remains, in lowercase.
                Assert.Equal(new[] { "new" }, Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames());
                // F8 no longer runs anything, while F9 now runs the script with new.
                Assert.Empty(PressAndWait("ctrl+alt+F8", 1));
                Assert.Equal(new[] { "new" }, PressAndWait("ctrl+alt+F9", 1));
            }
        }

        [Fact]
        public void KeyTextsGiveTheirKeyCodesAndModifierNames()
        {
            // KeyNumber maps the key name after the modifiers, such as HOME, to its Keys value.
            Assert.Equal(new[] { (int)Keys.Home, (int)Keys.BrowserBack, (int)Keys.Capital },
                new[] { "Control + HOME", "Alt + BROWSERBACK", "Shift + CAPITAL" }.Select(HotKey.KeyNumber));
            // ModifierName returns the text before the key without the final space, and an empty
            // string when there is no modifier.
            Assert.Equal(new[] { "Control + Alt +", "Control + Shift +", "" },
                new[] { "Control + Alt + A", "Control + Shift + S", "F5" }.Select(HotKey.ModifierName));
        }

        [Fact]
        public void AddOpensWithoutKeyTypesWhenNoScanTypeIsEnabled()
        {
            // HotkeyType is static and shared, so it is saved here and restored in finally for the
            // other tests.
            HotKey.EHK_TYPE offered = HotKey.HotkeyType;
            HotKey.HotkeyType = 0;
            try
            {
                using (TrayProgram tray = StartAndShow())
                {
                    tray.Do(() => tray.Main.AddMenu.PerformClick());
                    AddEdit dialog = SusiHotKeys.addedit;
                    // With no type enabled, the combo box is empty and disabled.
                    Assert.Equal(new object[] { 0, false }, tray.Do(() => new object[] { dialog.comboBoxKeyType.Items.Count, dialog.comboBoxKeyType.Enabled }));
                    tray.Do(() => dialog.CancelsButton.PerformClick());
                }
            }
            finally
            {
                HotKey.HotkeyType = offered;
            }
        }

        [Fact]
        public void UncheckingDisablesAndCheckingEnablesAgain()
        {
            TestRegistry.SaveHotkey("Toggle", 4, Keys.F10, script, "t", true);
            using (TrayProgram tray = StartAndShow())
            {
                // Unchecking a row writes Enabled as the string false, and the key stops firing.
                tray.Do(() => tray.Main.List.Items[0].Checked = false);
                Assert.Equal("false", Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig + "\\Toggle").GetValue("Enabled"));
                Assert.Empty(PressAndWait("ctrl+alt+F10", 1));

                // Checking the row again writes true, and the key fires once more.
                tray.Do(() => tray.Main.List.Items[0].Checked = true);
                Assert.Equal("true", Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig + "\\Toggle").GetValue("Enabled"));
                Assert.Equal(new[] { "t" }, PressAndWait("ctrl+alt+F10", 1));
            }
        }

        [Fact]
        public void DeleteAsksFirstThenRemovesSelectedOrAll()
        {
            TestRegistry.SaveHotkey("One", 4, Keys.F11, script, "1", true);
            TestRegistry.SaveHotkey("Two", 4, Keys.F12, script, "2", true);
            // Three shares F12 with Two under another modifier value, 5.
            TestRegistry.SaveHotkey("Three", 5, Keys.F12, script, "3", true);
            using (TrayProgram tray = StartAndShow())
            {
                // Row 0 is One, as the registry check after the delete shows.
                tray.Do(() => tray.Main.List.Items[0].Selected = true);
                // The confirmation is modal, so the menu is clicked with ClickModal and the answer
                // is given with Answer; No leaves all three rows.
                tray.ClickModal(tray.Main.MenuStrip2, "Delete", "Selected Item");
                tray.Answer("No");
                Assert.True(tray.WaitFor(() => tray.Main.List.Items.Count == 3));

                tray.ClickModal(tray.Main.MenuStrip2, "Delete", "Selected Item");
                tray.Answer("Yes");
                Assert.True(tray.WaitFor(() => tray.Main.List.Items.Count == 2));
                Assert.Equal(new[] { "three", "two" }, Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames().OrderBy(n => n));
                // The deleted hotkey's keys no longer run anything.
                Assert.Empty(PressAndWait("ctrl+alt+F11", 1));

                tray.ClickModal(tray.Main.MenuStrip2, "Delete", "All Items");
                tray.Answer("No");
                Assert.True(tray.WaitFor(() => tray.Main.List.Items.Count == 2));
                tray.ClickModal(tray.Main.MenuStrip2, "Delete", "All Items");
                tray.Answer("Yes");
                // All Items clears the list, HotKey.HotKeys and every registry key, and F12 fires
                // nothing afterwards.
                Assert.True(tray.WaitFor(() => tray.Main.List.Items.Count == 0));
                Assert.Empty(HotKey.HotKeys);
                Assert.Empty(Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames());
                Assert.Empty(PressAndWait("ctrl+alt+F12", 1));
            }
        }

        [Fact]
        public void VgaControlPresetsNeedTheParserAndSendBrightnessOnSB()
        {
            using (TrayProgram tray = StartAndShow())
            {
                ToolStripMenuItem vga = tray.Item(tray.Main.MenuStrip2, "Custom Keys", "System", "VGA Control");
                // Without the parser file, none of the VGA Control presets can be chosen.
                Assert.False(tray.Do(() => vga.DropDownItems.OfType<ToolStripMenuItem>().Any(i => i.Enabled)));
            }

            // The built messenger serves as the parser helper. Mono takes the folder of a path
            // written with backslashes to be the one above, so MONO_PATH names the helper's own.
            string parser = UtilPath.Path_SusiParser.Replace('\\', '/');
            Directory.CreateDirectory(Path.GetDirectoryName(parser));
            Environment.SetEnvironmentVariable("MONO_PATH", Path.GetDirectoryName(parser));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SusiConsoleMessenger.exe"), parser, true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Susi.Ipc.Messaging.dll"), Path.Combine(Path.GetDirectoryName(parser), "Susi.Ipc.Messaging.dll"), true);
            // The handler adds under a lock because it runs on the listener's polling thread.
            List<string> heard = new List<string>();
            // Clearing the context before the Listener is built makes it raise on its own polling
            // thread rather than posting to this test thread.
            SynchronizationContext.SetSynchronizationContext(null);
            Listener listener = new Listener();
            listener.MessageReceived += (sender, e) => { lock (heard) heard.Add(e.Packet.Message); };
            listener.ConnectChannel("SB");
            try
            {
                using (TrayProgram tray = StartAndShow())
                {
                    tray.Click(tray.Main.MenuStrip2, "Custom Keys", "System", "VGA Control", "Brightness Up");
                    AddEdit dialog = SusiHotKeys.addedit;
                    // Brightness Up opens the dialog prefilled with the parser path, the arguments
                    // -b -up and the Hidden option.
                    Assert.Equal(new[] { "Brightness Up", UtilPath.Path_SusiParser, "-b -up", "True" },
                        tray.Do(() => new[] { dialog.TextBox1.Text, dialog.TextBox3.Text, dialog.TextBox4.Text, dialog.HiddenRadioButton.Checked.ToString() }));
                    // The key text is typed in directly instead of being captured.
                    tray.Do(() => { dialog.TextBox2.Text = "Control + Alt + F3"; dialog.OKButton.PerformClick(); });
                    Assert.Null(SusiHotKeys.addedit);

                    TrayProgram.Press("ctrl+alt+F3");
                    for (int i = 0; i < 50 && heard.Count == 0; i++)
                        Thread.Sleep(100);
                    // Pressing the key runs the parser, and exactly one message, SHK@VCB+, is
                    // expected on the SB channel.
                    Assert.Equal(new[] { "SHK@VCB+" }, heard);
                }
            }
            finally
            {
                // Disconnecting deletes the listener's mailbox, and MONO_PATH is cleared so that
                // later tests start without it.
                listener.DisconnectChannel("SB");
                Environment.SetEnvironmentVariable("MONO_PATH", null);
            }
        }
    }
}
