/*
 * Checks DIO hotkeys end to end in the tray program. Pin levels are written as a number to the
 * file named by SUSI_STUB_GPIO_INPUT. Each hotkey runs a shell script that appends its arguments
 * to ran.txt, so the lines in that file count the runs. Each test starts from a reset registry and
 * a fresh folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Susi.Utility.Lib;
using SusiHotKey;
using Xunit;
using HotkeyManager = Susi.Collections.Config.Settings.HotkeyManager;

namespace SusiTests
{
    /// <summary>
    /// DIO hotkeys in the tray program: input pins of the board library's stand-in, read from the
    /// file that SUSI_STUB_GPIO_INPUT names.
    /// </summary>
    public class DioHotkeyTests
    {
        [DllImport("Susi.dll")]
        static extern int SusiCoreAvailable();

        readonly string folder;
        readonly string inputs;
        readonly string script;

        public DioHotkeyTests()
        {
            TestRegistry.Reset();
            folder = TestRegistry.TempFolder();
            inputs = Path.Combine(folder, "gpio");
            File.WriteAllText(inputs, "0");
            Environment.SetEnvironmentVariable("SUSI_STUB_GPIO_INPUT", inputs);
            script = Path.Combine(folder, "record.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$*\" >> " + folder + "/ran.txt\n");
            // The script is started directly as a program, so it needs the execute bit.
            Process.Start("chmod", "+x " + script).WaitForExit();
        }

        /// <summary>
        /// Sets the input levels and waits, up to five seconds, for the runs expected by then.
        /// </summary>
        string[] RanAfter(string levels, int expected)
        {
            File.WriteAllText(inputs, levels);
            string file = Path.Combine(folder, "ran.txt");
            Func<string[]> ran = () => File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            for (int i = 0; i < 50 && ran().Length < expected; i++)
                Thread.Sleep(100);
            // The extra 800 ms lets a run that should not have happened show up before the file is
            // read.
            Thread.Sleep(800);
            return ran();
        }

        [Fact]
        public void RisingPinRunsItsHotkeyOnceAndExitClosesTheLibrary()
        {
            new HotkeyManager.Hotkey(IntPtr.Zero, "Pin2", 2, Keys.None, script, "pin2", 4, HotkeyManager.TYPE_HK.GPIO, true);
            using (TrayProgram tray = new TrayProgram())
            {
                Assert.True(HotKey.AdvantechBIOS);
                Assert.NotNull(HotKey.SusiLib);
                Assert.NotNull(HotKey.gpioHK);
                // Each bit is a pin. 0x02 raises pin 1 only, so the pin 2 hotkey stays quiet. 0x06
                // adds pin 2 and gives one run, and 0x04 keeps pin 2 high, which adds none.
                Assert.Empty(RanAfter("0x02", 0));
                Assert.Equal(new[] { "pin2" }, RanAfter("0x06", 1));
                Assert.Equal(new[] { "pin2" }, RanAfter("0x04", 1));
                // Dropping to 0 lets the next 0x04 count as a new rise, hence the second run.
                RanAfter("0", 1);
                Assert.Equal(new[] { "pin2", "pin2" }, RanAfter("0x04", 2));

                tray.Exit();
                // After Exit the DIO state is gone, and the library call is expected to report -1.
                Assert.Null(HotKey.gpioHK);
                Assert.Null(HotKey.GPIOHKMonitor.Task);
                Assert.Equal(-1, SusiCoreAvailable());
            }
        }

        [Fact]
        public void AddWithTheDioTypeTakesThePinThatRisesAndSavesIt()
        {
            using (TrayProgram tray = new TrayProgram())
            {
                tray.Do(() => tray.Form.ShowMenu.PerformClick());
                tray.Do(() => tray.Main.AddMenu.PerformClick());
                AddEdit dialog = SusiHotKeys.addedit;
                Assert.Equal(new object[] { "KBC", "DIO" }, tray.Do(() => new object[] { dialog.comboBoxKeyType.Items[0], dialog.comboBoxKeyType.Items[1] }));
                tray.Do(() => dialog.comboBoxKeyType.SelectedIndex = 1);
                // The pin reaches the dialog on the program's UI thread.
                bool offThread = false;
                // The flag turns true if the text is ever changed from a thread that would need
                // Invoke.
                tray.Do(() => dialog.TextBox2.TextChanged += (sender, e) => offThread |= dialog.InvokeRequired);
                // 0x08 is bit 3, which the dialog shows as GPIO 3.
                File.WriteAllText(inputs, "0x08");
                Assert.True(tray.WaitFor(() => dialog.TextBox2.Text == "GPIO 3"));
                Assert.False(offThread);
                tray.Do(() =>
                {
                    dialog.TextBox1.Text = "Pin3";
                    dialog.TextBox3.Text = script;
                    dialog.TextBox4.Text = "pin3";
                    dialog.OKButton.PerformClick();
                });
                RegistryKey saved = Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig + "\\Pin3");
                // The pin number, 3, is stored as the Modifier value.
                Assert.Equal(new object[] { 1, 3 }, new[] { saved.GetValue("KeyType"), saved.GetValue("Modifier") });
                // Pin 3 is still high from the capture, so it is dropped first. The next 0x08 is
                // then a fresh rise that runs the new hotkey once.
                Assert.Empty(RanAfter("0", 0));
                Assert.Equal(new[] { "pin3" }, RanAfter("0x08", 1));
            }
        }
    }
}
