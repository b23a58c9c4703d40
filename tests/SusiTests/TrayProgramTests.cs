/*
 * Tests the tray program through a TrayProgram helper that runs its forms, does reads and clicks
 * on the UI thread with Do, and waits for forms or conditions. Each test starts from a reset
 * registry and a temporary working directory, which the constructor sets. It saves hotkeys with
 * TestRegistry, starts one or two program instances, then checks window state, list rows, registry
 * values and static fields of SusiHotKeys and HotKey. Export and import point the file dialogs at
 * the working directory so the offered file lands there. The message test sends commands through
 * Dispatcher and waits for the program to end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Susi.Collections.Config;
using Susi.Ipc.Messaging;
using Susi.Utility.Lib;
using SusiHotKey;
using Xunit;
using HotkeyManager = Susi.Collections.Config.Settings.HotkeyManager;

namespace SusiTests
{
    /// <summary>
    /// The tray program's window jobs: start, Show, column widths, export and import, About,
    /// messages and Exit.
    /// </summary>
    public class TrayProgramTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one and keeps saved
        /// hotkeys, settings and exported files from leaking between tests.
        /// </summary>
        public TrayProgramTests()
        {
            TestRegistry.Reset();
            // Relative names such as the exported HotkeyMgr.adv resolve against this folder, which
            // File.Exists and File.WriteAllText rely on.
            Environment.CurrentDirectory = TestRegistry.TempFolder();
        }


        /// <summary>
        /// Turns each list row into one string: the first five subitem texts joined by '|', then
        /// the Checked flag. For example, "Alpha|Control + F11|/bin/true||Normal|True", where an
        /// empty parameter leaves two bars side by side.
        /// </summary>
        static string[] Rows(TrayProgram tray)
        {
            return tray.Do(() => tray.Main.List.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)) + "|" + i.Checked)
                .ToArray());
        }

        /// <summary>
        /// Chooses a Settings item that opens a file dialog and accepts the file name it offers.
        /// </summary>
        static void ChooseFile(TrayProgram tray, string item)
        {
            // Both dialogs are private fields of ShowHotkeys, so reflection sets their starting
            // folder; without it the accepted name could point outside the working directory.
            foreach (string field in new[] { "openFileDialog1", "saveFileDialog1" })
                ((FileDialog)typeof(ShowHotkeys).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(tray.Main)).InitialDirectory = Environment.CurrentDirectory;
            // ClickModal is used because the item opens a modal dialog, then WaitForForm finds the
            // form named DialogForm and its accept button takes the offered name.
            tray.ClickModal(tray.Main.MenuStrip2, "Settings", item);
            Form dialog = tray.WaitForForm("DialogForm");
            tray.Do(() => dialog.AcceptButton.PerformClick());
        }

        [Fact]
        public void StartShowsTrayMenuInitializesRegistryAndLoadsHotkeys()
        {
            // A hotkey saved before start must appear as the single entry of HotKey.HotKeys once
            // the program is up.
            TestRegistry.SaveHotkey("Saved", 8, Keys.F9, "/bin/true", "", false);
            using (TrayProgram tray = new TrayProgram())
            {
                Assert.True(tray.Do(() => tray.Form.Tray.Visible));
                // The tray menu offers Show and Exit but keeps About hidden.
                Assert.True(tray.Do(() => tray.Form.ShowMenu.Available && tray.Form.ExitMenu.Available));
                Assert.False(tray.Do(() => tray.Form.AboutMenu.Available));
                // Start marks the registry initialized and sets the Running flag that Exit clears.
                Assert.True(RegHKLM.SOFTWARE.Advantech.KeyInitialized);
                Assert.True(RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Running);
                Assert.Equal("Saved", HotKey.HotKeys.Single().Name);
                Assert.NotNull(SusiHotKeys.message);
            }
        }

        [Fact]
        public void ExitEndsProgramAndClearsRunning()
        {
            // No using block, because Exit ends the program itself before the flag is read.
            TrayProgram tray = new TrayProgram();
            tray.Exit();
            Assert.False(RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Running);
        }

        [Fact]
        public void ShowListsSavedHotkeysAndBringsTheSameWindowBack()
        {
            // Saved as Beta then Alpha, yet the expected rows list Alpha first; the last argument
            // is the Checked flag at the end of each row.
            TestRegistry.SaveHotkey("Beta", 5, Keys.F10, "/bin/echo", "two", false);
            TestRegistry.SaveHotkey("Alpha", 1, Keys.F11, "/bin/true", "", true);
            // Five comma-separated widths, one per column in order, applied when the window opens.
            HotkeyManager.ListViewColumnLength = "100,110,120,130,140";
            using (TrayProgram tray = new TrayProgram())
            {
                // What the tray icon's DoubleClick event runs.
                tray.Do(() => typeof(SusiHotKeys).GetMethod("Tray_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(tray.Form, new object[] { tray.Form.Tray, EventArgs.Empty }));
                ShowHotkeys main = tray.Main;
                Assert.True(tray.Do(() => main.Visible));
                Assert.Equal(new[] { "Alpha|Control + F11|/bin/true||Normal|True", "Beta|Control + Shift + F10|/bin/echo|two|Normal|False" }, Rows(tray));
                Assert.Equal("2", tray.Do(() => main.LabelTotalKeys.Text));
                Assert.Equal(new[] { 100, 110, 120, 130, 140 }, tray.Do(() => main.List.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray()));

                // A second Show must bring back the same window object, so Assert.Same compares
                // references.
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                Assert.Same(main, tray.Main);
            }
        }

        [Fact]
        public void ColumnAlignmentSavesAndRestoresWidthsForTheNextStart()
        {
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                // Only the first column changes, so Save Current writes 99 with the other four at
                // 200,240,120,82, the same values Restore Default keeps beside 150.
                tray.Do(() => tray.Main.ColumnHeader1.Width = 99);
                tray.Click(tray.Main.MenuStrip2, "Settings", "Column Alignment", "Save Current");
                Assert.Equal("99,200,240,120,82", HotkeyManager.ListViewColumnLength);
            }
            // A fresh instance proves the saved widths are read again at the next start.
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                Assert.Equal(99, tray.Do(() => tray.Main.ColumnHeader1.Width));
                tray.Click(tray.Main.MenuStrip2, "Settings", "Column Alignment", "Restore Default");
                Assert.Equal(new[] { 150, 200, 240, 120, 82 }, tray.Do(() => tray.Main.List.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray()));
                Assert.Equal("150,200,240,120,82", HotkeyManager.ListViewColumnLength);
            }
        }

        [Fact]
        public void ExportThenImportListsEachHotkeyOnceWithItsParameterWhole()
        {
            TestRegistry.SaveHotkey("First key", 1, Keys.F11, "/bin/true", "", false);
            // A parameter holding a space and quotes checks that export and import keep it whole.
            TestRegistry.SaveHotkey("Second", 5, Keys.F10, "/bin/sh", "-c \"echo hi\"", false);
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                ChooseFile(tray, "Export");
                // WaitFor polls because the file appears only after the dialog has been accepted.
                Assert.True(tray.WaitFor(() => File.Exists("HotkeyMgr.adv")));
            }
            // With the registry cleared, the exported file is the only source of the hotkeys.
            TestRegistry.Reset();
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                Assert.Empty(Rows(tray));
                string[] expected = { "First key|Control + F11|/bin/true||Normal|False", "Second|Control + Shift + F10|/bin/sh|-c \"echo hi\"|Normal|False" };
                // Importing twice, clearing the list each time, checks that a repeat import still
                // gives two rows and a total of "2" rather than duplicates.
                for (int import = 0; import < 2; import++)
                {
                    tray.Do(() => tray.Main.List.Items.Clear());
                    ChooseFile(tray, "Import");
                    Assert.True(tray.WaitFor(() => tray.Main.List.Items.Count > 0));
                    Assert.Equal(expected, Rows(tray));
                    Assert.Equal("2", tray.Do(() => tray.Main.LabelTotalKeys.Text));
                }
                // The registry keys under Config are the lowercased hotkey names, one per hotkey,
                // so the second import added none.
                Assert.Equal(new[] { "first key", "second" }, Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames().OrderBy(n => n));
            }
        }

        [Fact]
        public void ImportOfAnotherHeaderShowsTheBoxAndChangesNothing()
        {
            // The first line differs from the header an export writes, so the import must refuse
            // the file.
            File.WriteAllText("HotkeyMgr.adv", "Advantech Brightness Manager For Windows XP<*_*>-\r\n\r\n[HKEY_LOCAL_MACHINE\\SOFTWARE\\Advantech\\Utility\\HotkeyManager\\Config\\Other]\r\n\"Name\"=\"Other\"\r\n");
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                ChooseFile(tray, "Import");
                Form box = tray.WaitForForm("MessageBox");
                Assert.Equal("Import Error", tray.Do(() => box.Text));
                tray.Do(() => box.Close());
                // The list is read only after the main window is enabled again once the box
                // closes.
                Assert.True(tray.WaitFor(() => SusiHotKeys.showhotkeys.Enabled));
                Assert.Empty(Rows(tray));
                Assert.Empty(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetSubKeyNames());
            }
        }

        [Fact]
        public void AboutDisablesTheMenusUntilItCloses()
        {
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                // While About is open the Add and Settings menus stay disabled and
                // SusiHotKeys.about is set; OK clears it and HotKey.Abouts and enables the menus
                // again.
                tray.Do(() => tray.Main.AboutMenu.PerformClick());
                Assert.NotNull(SusiHotKeys.about);
                Assert.False(tray.Do(() => tray.Main.AddMenu.Enabled || tray.Main.SettingsMenu.Enabled));
                Assert.Contains(Susi.Collections.Config.About.HotkeyManager.Version.ProgramVersion, tray.Do(() => SusiHotKeys.about.VersionLabel.Text));

                tray.Do(() => SusiHotKeys.about.OKButton.PerformClick());
                Assert.Null(SusiHotKeys.about);
                Assert.False(HotKey.Abouts);
                Assert.True(tray.Do(() => tray.Main.AddMenu.Enabled && tray.Main.SettingsMenu.Enabled));
            }
        }

        [Fact]
        public void MessagesOnSHKShowTheIconOrCloseTheProgram()
        {
            using (TrayProgram tray = new TrayProgram())
            {
                // The icon is hidden first, so a later message that shows it can be seen.
                tray.Do(() => tray.Form.Tray.Visible = false);
                // None of these three messages may show the icon: one has another argument, one
                // another second field, one another first field. The fixed sleep gives them time
                // to be handled before the check.
                Dispatcher.Command("SHK", "SS", new[] { "Show" });
                Dispatcher.Command("SHK", "XX", new[] { "Gotu" });
                Dispatcher.Command("SB", "SS", new[] { "Gotu" });
                Thread.Sleep(500);
                Assert.False(tray.Do(() => tray.Form.Tray.Visible));

                // Only "SHK", "SS" with "Gotu" brings the icon back.
                Dispatcher.Command("SHK", "SS", new[] { "Gotu" });
                Assert.True(tray.WaitFor(() => tray.Form.Tray.Visible));

                // "Close" ends the program; Ended waits with a limit of 10000 and fails with
                // "still running" otherwise.
                Dispatcher.Command("SHK", "SS", new[] { "Close" });
                Assert.True(tray.Ended(10000), "still running");
            }
        }
    }
}
