/*
 * Runs a round trip of the configuration library in a throwaway registry. It writes one brightness
 * configuration and one hotkey, exports both to files, wipes and re-creates the tree, imports the
 * files back and prints what was restored. The tree is cleared between export and import, so
 * anything printed at the end can only have come from the two files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Susi.Collections.Config;
using BrightnessManager = Susi.Collections.Config.Settings.BrightnessManager;
using HotkeyManager = Susi.Collections.Config.Settings.HotkeyManager;

namespace SettingsExample
{
    /// <summary>
    /// Initializes the settings tree in a temporary registry, creates a brightness configuration
    /// and a hotkey setting, exports them, imports them into a cleared tree and prints them.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // Mono keeps LocalMachine under MONO_REGISTRY_PATH.
            string folder = Path.Combine(Path.GetTempPath(), "susi-example-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The variable is set before RegHKLM.Initialize so that the tree it builds lands in
            // the temporary folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
            RegHKLM.Initialize();

            new BrightnessManager.Config("Evening", 40, false, 3, BrightnessManager.MODE.MANUAL, false, 3, 800,
                true, true, true, BrightnessManager.DEF_AUTOBRIGHTNESSMAP).Activate();
            new HotkeyManager.Hotkey(IntPtr.Zero, "Terminal", 4, Keys.T, "/usr/bin/xterm", "-e top", 4, HotkeyManager.TYPE_HK.KBC, false);

            string brightnessFile = Path.Combine(folder, BrightnessManager.DEF_FILENAME);
            string hotkeyFile = Path.Combine(folder, HotkeyManager.DEF_FILENAME);
            BrightnessManager.Export(brightnessFile);
            HotkeyManager.Export(hotkeyFile);
            Console.WriteLine("Exported to " + brightnessFile + " and " + hotkeyFile);

            RegHKLM.Clear();
            RegHKLM.Initialize();
            BrightnessManager.Import(brightnessFile);
            HotkeyManager.Import(hotkeyFile);

            Console.WriteLine("Active brightness configuration: " + BrightnessManager.ActiveConfiguration);
            // Detail separates its fields with <*_*>, and the Replace makes them readable.
            Console.WriteLine("Brightness: " + new BrightnessManager.Config("Evening").Detail.Replace("<*_*>", " | "));
            Console.WriteLine("Hotkey: " + new HotkeyManager.Hotkey(IntPtr.Zero, "Terminal").Detail.Replace("<*_*>", " | "));
        }
    }
}
