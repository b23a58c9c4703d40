/*
 * Exercises the settings library against a Mono registry that TestRegistry resets before every
 * test. It covers the tree RegHKLM.Initialize builds and its typed properties, export and import
 * of configuration files, the key and value helpers, the registry search, and the hotkey, power
 * and brightness settings. xUnit makes a new instance for each test, so the constructor gives
 * every test an empty registry, a temporary folder for exported files and no leftover test key.
 * Where a registry access is expected to fail, the call goes through TrayProgram.CloseBoxOf, which
 * returns the call's result and the caption of the box it raised.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Susi.Collections.Config;
using Susi.Collections.Win32;
using Xunit;
using HotkeyManager = Susi.Collections.Config.Settings.HotkeyManager;
using PowerManager = Susi.Collections.Config.Settings.PowerManager;
using BrightnessManager = Susi.Collections.Config.Settings.BrightnessManager;

namespace SusiTests
{
    /// <summary>
    /// The settings library's jobs (part 001) in a temporary Mono registry.
    /// </summary>
    public class SettingsLibraryTests
    {
        /// <summary>
        /// Scratch key under HKEY_LOCAL_MACHINE used by the export, helper and search tests.
        /// </summary>
        const string TestKey = "SOFTWARE\\SusiTestKey";
        /// <summary>
        /// Temporary folder that receives the exported configuration files.
        /// </summary>
        readonly string folder;

        public SettingsLibraryTests()
        {
            TestRegistry.Reset();
            folder = TestRegistry.TempFolder();
            // The false argument means no error is raised when the key is absent, which is the
            // usual case after Reset.
            Registry.LocalMachine.DeleteSubKeyTree(TestKey, false);
        }

        [Fact]
        public void InitializeBuildsTheTreeOnceKeepsPresentValuesAndClearRebuilds()
        {
            // Clear removes the whole tree, so the following assert proves Initialize starts from
            // nothing.
            RegHKLM.Clear();
            Assert.Null(Registry.LocalMachine.OpenSubKey(RegHKLM.SOFTWARE.PathKeyAdvantech));
            // This value is written before Initialize to show that a value already present is kept
            // rather than replaced by its default.
            Registry.LocalMachine.CreateSubKey(HotkeyManager.PathKeyConfig).SetValue(HotkeyManager.ValListViewColumnLength, "1,2,3,4,5");
            // Every value not already present gets its default. The install path becomes "-", the
            // platform flag becomes true, the interface becomes ABSENT and the active brightness
            // configuration becomes "Default".
            RegHKLM.Initialize();
            Assert.True(RegHKLM.SOFTWARE.Advantech.KeyInitialized);
            Assert.Equal("1,2,3,4,5", HotkeyManager.ListViewColumnLength);
            Assert.Equal("-", RegHKLM.SOFTWARE.Advantech.SUSIInstallPath);
            Assert.True(RegHKLM.SOFTWARE.Advantech.AdvantechPlatform);
            Assert.Equal(RegHKLM.SOFTWARE.Advantech.SUSIInterface.ABSENT, RegHKLM.SOFTWARE.Advantech.SUSIInterface.TypeID);
            Assert.Equal("Default", BrightnessManager.ActiveConfiguration);

            // Once initialized, a second Initialize changes nothing.
            RegHKLM.SOFTWARE.Advantech.SUSIInstallPath = "/opt/susi";
            // The changed install path and this removed value both survive the second Initialize,
            // because KeyInitialized already marks the tree as built.
            Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig, true).DeleteValue(HotkeyManager.ValGPIOHKPinStatus);
            RegHKLM.Initialize();
            Assert.Equal("/opt/susi", RegHKLM.SOFTWARE.Advantech.SUSIInstallPath);
            Assert.Null(Registry.LocalMachine.OpenSubKey(HotkeyManager.PathKeyConfig).GetValue(HotkeyManager.ValGPIOHKPinStatus));

            // After Clear, Initialize rebuilds from defaults again. The column lengths return to
            // DEF_LVCOLLENGTH and the pin status returns to 0.
            RegHKLM.Clear();
            RegHKLM.Initialize();
            Assert.Equal("-", RegHKLM.SOFTWARE.Advantech.SUSIInstallPath);
            Assert.Equal(HotkeyManager.DEF_LVCOLLENGTH, HotkeyManager.ListViewColumnLength);
            Assert.Equal(0uL, HotkeyManager.GPIOHKPinStatus);
        }

        [Fact]
        public void PropertiesReadAndWriteAndAFailedAccessShowsTheBox()
        {
            // Each property writes to the registry and reads back the same value, including the
            // uint boot counter nested several levels deep.
            RegHKLM.SOFTWARE.Advantech.SystemProbed = true;
            RegHKLM.SOFTWARE.Advantech.HardwareInfo.Throttling = true;
            RegHKLM.SOFTWARE.Advantech.SUSIInterface.TypeID = RegHKLM.SOFTWARE.Advantech.SUSIInterface.INTEGRATED_BIOS_BRIDGE;
            RegHKLM.SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.Count = 42;
            Assert.True(RegHKLM.SOFTWARE.Advantech.SystemProbed);
            Assert.True(RegHKLM.SOFTWARE.Advantech.HardwareInfo.Throttling);
            Assert.Equal("Intergrated BIOS Bridge", RegHKLM.SOFTWARE.Advantech.SUSIInterface.TypeName);
            Assert.Equal(42u, RegHKLM.SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.Count);

            // With the tree cleared, every access fails. A string read yields "-", the uint
            // counter yields uint.MaxValue, and the box caption is "Error".
            RegHKLM.Clear();
            string caption;
            Assert.Equal("-", TrayProgram.CloseBoxOf(() => RegHKLM.SOFTWARE.Advantech.SUSIInstallPath, out caption));
            Assert.Equal("Error", caption);
            Assert.Equal(uint.MaxValue, TrayProgram.CloseBoxOf(() => RegHKLM.SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.Count, out caption));
            // A failed write must not create the key path as a side effect.
            TrayProgram.CloseBoxOf(() => { RegHKLM.SOFTWARE.Advantech.SystemProbed = true; return 0; }, out caption);
            Assert.Null(Registry.LocalMachine.OpenSubKey(RegHKLM.SOFTWARE.PathKeyAdvantech));
        }

        [Fact]
        public void ExportThenImportCarriesEveryKindOfValueAndTheSubkeys()
        {
            // One value of each registry kind, plus a default value and a subkey, so the export
            // has to handle them all.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(TestKey);
            key.SetValue("Text", "C:\\Path\\File");
            key.SetValue("Number", -1, RegistryValueKind.DWord);
            // Forty bytes 0, 7, 14 and so on, truncated to byte. For example, i = 37 gives 259,
            // which wraps to 3.
            key.SetValue("Bytes", Enumerable.Range(0, 40).Select(i => (byte)(i * 7)).ToArray(), RegistryValueKind.Binary);
            // Mono reads an empty binary value back as of unknown kind, which is exported as
            // "hex(0):"; the import goes on past it.
            key.SetValue("Empty", new byte[0], RegistryValueKind.Binary);
            // Backslashes, quotes and a comma inside the strings test the escaping in the exported
            // text.
            key.SetValue("Lines", new[] { "one", "C:\\two", "say \"three\", four" }, RegistryValueKind.MultiString);
            key.SetValue("Expand", "%HOME%\\Lib\\Bin", RegistryValueKind.ExpandString);
            // The empty name sets the key's default value.
            key.SetValue("", "default");
            key.CreateSubKey("Child").SetValue("Inner", 7, RegistryValueKind.DWord);
            string file = Path.Combine(folder, "export.adv");

            // The header is the name and version joined by the <*_*> separator. ImportREG is given
            // the two parts separately and returns 1 when the file is taken in.
            RegistryUtilities.ExportConfigurationFile(file, "HKEY_LOCAL_MACHINE\\" + TestKey, "Test Header<*_*>1.00.0000.0");
            // The key is deleted first, so every value read back must have come from the file.
            Registry.LocalMachine.DeleteSubKeyTree(TestKey);
            Assert.Equal(1, RegistryUtilities.ImportREG(file, "Test Header", "1.00.0000.0"));

            key = Registry.LocalMachine.OpenSubKey(TestKey);
            Assert.Equal("C:\\Path\\File", key.GetValue("Text"));
            // A DWord holding -1 comes back as the signed int -1.
            Assert.Equal(-1, key.GetValue("Number"));
            Assert.Equal(Enumerable.Range(0, 40).Select(i => (byte)(i * 7)).ToArray(), (byte[])key.GetValue("Bytes"));
            Assert.Equal(new[] { "one", "C:\\two", "say \"three\", four" }, (string[])key.GetValue("Lines"));
            Assert.Equal(RegistryValueKind.ExpandString, key.GetValueKind("Expand"));
            // DoNotExpandEnvironmentNames returns the stored text with %HOME% intact, showing that
            // only the value kind marks it as expandable.
            Assert.Equal("%HOME%\\Lib\\Bin", key.GetValue("Expand", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
            Assert.Equal("default", key.GetValue(""));
            Assert.Equal(7, key.OpenSubKey("Child").GetValue("Inner"));
        }

        [Fact]
        public void ImportRefusesAFileWithAnotherHeader()
        {
            string file = Path.Combine(folder, "other.adv");
            // The file is well formed but carries a different header name, so only the header
            // check can reject it.
            File.WriteAllText(file, "Another Header<*_*>1\r\n\r\n[HKEY_LOCAL_MACHINE\\" + TestKey + "]\r\n\"Text\"=\"x\"\r\n");
            string caption;
            // The mismatch returns 0 and shows an "Import Error" box, and the key in the file is
            // never created.
            Assert.Equal(0, TrayProgram.CloseBoxOf(() => RegistryUtilities.ImportREG(file, "Test Header", "1"), out caption));
            Assert.Equal("Import Error", caption);
            Assert.Null(Registry.LocalMachine.OpenSubKey(TestKey));
        }

        [Fact]
        public void KeyAndValueHelpersCopyRenameCheckAndResolvePaths()
        {
            RegistryKey parent = Registry.LocalMachine.CreateSubKey(TestKey);
            RegistryKey source = parent.CreateSubKey("Source");
            source.SetValue("Value", "v");
            source.CreateSubKey("Deep").SetValue("Count", 3, RegistryValueKind.DWord);
            source.OpenSubKey("Deep", true).SetValue("Home", "%HOME%\\x", RegistryValueKind.ExpandString);

            // CopyKey copies values and nested subkeys recursively and keeps each value's kind and
            // raw text.
            Assert.True(RegistryUtilities.CopyKey(parent, "Source", "Copy"));
            Assert.Equal("v", parent.OpenSubKey("Copy").GetValue("Value"));
            Assert.Equal(3, parent.OpenSubKey("Copy\\Deep").GetValue("Count"));
            Assert.Equal("%HOME%\\x", parent.OpenSubKey("Copy\\Deep").GetValue("Home", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
            // RenameSubKey leaves no key under the old name, and the moved data keeps its DWord
            // kind.
            Assert.True(RegistryUtilities.RenameSubKey(parent, "Source", "Renamed"));
            Assert.Null(parent.OpenSubKey("Source"));
            Assert.Equal(RegistryValueKind.DWord, parent.OpenSubKey("Renamed\\Deep").GetValueKind("Count"));

            RegistryKey renamed = parent.OpenSubKey("Renamed", true);
            // After the rename, the key holds only NewValue.
            RegistryUtilities.RenameValue(renamed, "Value", "NewValue");
            Assert.Equal(new[] { "NewValue" }, renamed.GetValueNames());
            // CheckValueName and CheckSubKeyName return true only when the name is free, and they
            // ignore case. "newvalue" clashes with NewValue and "COPY" with Copy, while the
            // renamed-away names are free again.
            Assert.False(RegistryUtilities.CheckValueName(renamed, "newvalue"));
            Assert.True(RegistryUtilities.CheckValueName(renamed, "Value"));
            Assert.False(RegistryUtilities.CheckSubKeyName(parent, "COPY"));
            Assert.True(RegistryUtilities.CheckSubKeyName(parent, "Source"));

            // GetBaseKind accepts an optional "My Computer\" prefix and returns the matching hive.
            // It returns null for HKEY_CURRENT_CONFIG.
            Assert.Same(Registry.LocalMachine, RegistryUtilities.GetBaseKind("HKEY_LOCAL_MACHINE\\SOFTWARE"));
            Assert.Same(Registry.Users, RegistryUtilities.GetBaseKind("My Computer\\HKEY_USERS\\A"));
            Assert.Null(RegistryUtilities.GetBaseKind("HKEY_CURRENT_CONFIG\\A"));
            // GetSubPath drops the hive name and returns null when nothing follows it. GetRegKey
            // resolves the full path to an open key, or null when the key is missing.
            Assert.Equal("A\\B", RegistryUtilities.GetSubPath("HKEY_LOCAL_MACHINE\\A\\B"));
            Assert.Null(RegistryUtilities.GetSubPath("HKEY_LOCAL_MACHINE"));
            Assert.Equal("v", RegistryUtilities.GetRegKey("My Computer\\HKEY_LOCAL_MACHINE\\" + TestKey + "\\Copy").GetValue("Value"));
            Assert.Null(RegistryUtilities.GetRegKey("HKEY_LOCAL_MACHINE\\" + TestKey + "\\Missing"));
        }

        [Fact]
        public void VersionCompareLooksAtTheMajorNumberOfFourParts()
        {
            // The test expects 1 where the first version is ahead (3.01 over 3.00, 3 over 2) and 0
            // for the same major with the first behind in the second part. It expects -1 when a
            // side is not four numeric parts, as with "3.00.0000" or "3.x.0.0".
            Assert.Equal(1, RegistryUtilities.VersionCompare("3.01.0000.1", "3.00.9999.9"));
            Assert.Equal(1, RegistryUtilities.VersionCompare("3.00.0000.1", "2.0.0.0"));
            Assert.Equal(0, RegistryUtilities.VersionCompare("3.00.0000.1", "3.02.0000.0"));
            Assert.Equal(-1, RegistryUtilities.VersionCompare("3.00.0000", "3.00.0000.1"));
            Assert.Equal(-1, RegistryUtilities.VersionCompare("3.00.0000.1", "3.x.0.0"));
        }

        [Fact]
        public void FindReachesKeysValuesAndDataThenTheNextFromThePlaceFound()
        {
            // Alpha holds "deep purple" as data, Beta holds exactly "purple", and PurpleKey
            // matches only by its name.
            RegistryKey root = Registry.LocalMachine.CreateSubKey(TestKey);
            root.CreateSubKey("Alpha").SetValue("Colour", "deep purple");
            root.CreateSubKey("Beta").SetValue("Shade", "purple");
            root.CreateSubKey("PurpleKey");

            // Without Select_Match a partial match counts, so the search stops first at Alpha's
            // "deep purple".
            RegistryFind find = new RegistryFind { SearchName = "purple", Select_Data = true, NowNode = "HKEY_LOCAL_MACHINE\\" + TestKey };
            find.StartSearch();
            Assert.True(find.IsFind);
            Assert.EndsWith("\\alpha", find.FoundPath.ToLower());

            // Resuming from the found path and FountValueIndex skips the hit already reported and
            // reaches Beta.
            RegistryFind next = new RegistryFind { SearchName = "purple", Select_Data = true, NowNode = find.FoundPath, NowValueIndex = find.FountValueIndex };
            next.StartSearch();
            Assert.EndsWith("\\beta", next.FoundPath.ToLower());

            // Select_Match requires the whole data to equal the text, so Alpha is passed over.
            RegistryFind whole = new RegistryFind { SearchName = "purple", Select_Data = true, Select_Match = true, NowNode = "HKEY_LOCAL_MACHINE\\" + TestKey };
            whole.StartSearch();
            Assert.EndsWith("\\beta", whole.FoundPath.ToLower());

            // A key search matches "purple" inside the name PurpleKey regardless of case.
            RegistryFind keys = new RegistryFind { SearchName = "purple", Select_Keys = true, NowNode = "HKEY_LOCAL_MACHINE\\" + TestKey };
            keys.StartSearch();
            Assert.EndsWith("\\purplekey", keys.FoundPath.ToLower());

            // Resumed from a nested key, a later sibling is searched from its first subkey.
            root.CreateSubKey("Alpha\\X\\Y");
            // The only new hit sits in Alpha2's first subkey A. Starting from Alpha\X\Y, the
            // search has to climb out and enter Alpha2 at A rather than skip past it.
            root.CreateSubKey("Alpha2\\A").SetValue("Tone", "purple");
            root.CreateSubKey("Alpha2\\Y");
            RegistryFind nested = new RegistryFind { SearchName = "purple", Select_Data = true, NowNode = "HKEY_LOCAL_MACHINE\\" + TestKey + "\\Alpha\\X\\Y" };
            nested.StartSearch();
            Assert.EndsWith("\\alpha2\\a", nested.FoundPath.ToLower());

            // Value names are searched here, and the match is the only value in Beta, at index 0.
            RegistryFind values = new RegistryFind { SearchName = "shade", Select_Values = true, Select_Match = true, NowNode = "HKEY_LOCAL_MACHINE\\" + TestKey };
            values.StartSearch();
            Assert.EndsWith("\\beta", values.FoundPath.ToLower());
            Assert.Equal(0, values.FountValueIndex);
        }

        [Fact]
        public void TagAndBinString8KeepTextInEightBitsPerCharacter()
        {
            // Each character becomes eight binary digits, so the two characters of "AB" give
            // sixteen. BinString8ToString reverses the conversion.
            Assert.Equal("0100000101000010", RegHKLM.StringToBinString8("AB"));
            Assert.Equal("Hotkey 3", RegHKLM.BinString8ToString(RegHKLM.StringToBinString8("Hotkey 3")));
            // Setting Tag stores the encoded form in Settings.EPlatformFlash.Config.Rat, and
            // reading Tag decodes it again.
            RegHKLM.Tag = "written";
            Assert.Equal(RegHKLM.StringToBinString8("written"), Settings.EPlatformFlash.Config.Rat);
            Assert.Equal("written", RegHKLM.Tag);

            string caption;
            // "0101" is not a whole number of eight-digit groups, so decoding fails and the box
            // path returns "-".
            Assert.Equal("-", TrayProgram.CloseBoxOf(() => RegHKLM.BinString8ToString("0101"), out caption));
        }

        [Fact]
        public void RatAndUtilityPathsFollowTheRegistry()
        {
            // Writing Rat directly changes what Tag reads, so the two always share one stored
            // value.
            Settings.EPlatformFlash.Config.Rat = "0100000101000010";
            Assert.Equal("AB", RegHKLM.Tag);
            string install = RegHKLM.SOFTWARE.Advantech.SUSIInstallPath;
            // Utility paths are built from the install path read from the registry, using
            // backslash separators.
            Assert.Equal(install + "\\Utility\\Misc\\SusiParser.exe", UtilPath.Path_SusiParser);
            Assert.Equal(install + "\\Utility\\HotKey Manager\\SusiHotKey.exe", UtilPath.HotkeyManager);
            Assert.Equal(install + "\\Utility\\Brightness Manager\\SusiBrightness.exe", UtilPath.BrightnessManager);
        }

        [Fact]
        public void HotkeyManagerAutorunWritesItsOwnPathToTheRunKey()
        {
            // Windows keeps the Run key; it is made here as Windows would.
            Registry.CurrentUser.CreateSubKey(RegHKLM.SOFTWARE.Advantech.Utility.PathKeyAutorun);
            // Turning Autorun on writes the manager's own path under the name "HotkeyManager" in
            // the Run key, and turning it off removes that value.
            RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Autorun = true;
            Assert.True(RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Autorun);
            Assert.Equal(UtilPath.HotkeyManager, Registry.CurrentUser.OpenSubKey(RegHKLM.SOFTWARE.Advantech.Utility.PathKeyAutorun).GetValue("HotkeyManager"));
            RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Autorun = false;
            Assert.Null(Registry.CurrentUser.OpenSubKey(RegHKLM.SOFTWARE.Advantech.Utility.PathKeyAutorun).GetValue("HotkeyManager"));
        }

        [Fact]
        public void HotkeySettingIsSavedLoadedEnabledDisabledAndDeleted()
        {
            // Window handle that the hotkeys register against and that the probe below also uses.
            IntPtr window = TrayProgram.Window();
            // While the hotkey holds Ctrl+Shift+F2, registering it again fails.
            Func<bool> free = () =>
            {
                // Uses a separate id for the same key combination. Registration succeeds only
                // while nothing else holds the combination, and a successful probe is released at
                // once.
                bool registered = User.RegisterHotKey(window, 9999, (int)(HotkeyManager.Modifier.ControlKey | HotkeyManager.Modifier.ShiftKey), (int)Keys.F2);
                if (registered)
                    User.UnregisterHotKey(window, 9999);
                return registered;
            };
            // Creating the hotkey saves it to the registry and, since the last argument enables
            // it, registers the key combination. Detail joins the fields with <*_*> and ends with
            // one.
            HotkeyManager.Hotkey created = new HotkeyManager.Hotkey(window, "Setting", 5, Keys.F2, "/bin/true", "-x", 3, HotkeyManager.TYPE_HK.KBC, true);
            Assert.False(free());
            Assert.Equal("Setting<*_*>Control + Shift + F2<*_*>/bin/true<*_*>-x<*_*>Minimized<*_*>True<*_*>0<*_*>", created.Detail);

            // Disable releases the combination and stores Enabled as false. Loading by name then
            // rebuilds the same Detail with "False".
            created.Disable();
            Assert.True(free());
            HotkeyManager.Hotkey loaded = new HotkeyManager.Hotkey(window, "Setting");
            Assert.Equal(created.Detail.Replace("True", "False"), loaded.Detail);
            Assert.Equal(System.Diagnostics.ProcessWindowStyle.Minimized, loaded.Style);
            loaded.Enable();
            Assert.False(free());
            // Enabled is stored as the lowercase text "true".
            Assert.Equal("true", Registry.LocalMachine.OpenSubKey(loaded.PathKeyName).GetValue("Enabled"));

            // Delete both releases the combination and removes the hotkey's key.
            loaded.Delete();
            Assert.True(free());
            Assert.Null(Registry.LocalMachine.OpenSubKey(loaded.PathKeyName));
        }

        [Fact]
        public void HotkeyManagerConfigExportsImportsAndKeepsItsValues()
        {
            HotkeyManager.ListViewColumnLength = "1,2,3,4,5";
            HotkeyManager.GPIOHKPinNum = "3";
            HotkeyManager.GPIOHKPinStatus = 8;
            // The hotkey is saved with a zero window handle and disabled, so it is stored without
            // being registered.
            new HotkeyManager.Hotkey(IntPtr.Zero, "Kept", 1, Keys.F4, "/bin/true", "", 4, HotkeyManager.TYPE_HK.KBC, false);
            string file = Path.Combine(folder, HotkeyManager.DEF_FILENAME);
            HotkeyManager.Export(file);
            // The first line of the export is the header, with the separator after the name.
            Assert.StartsWith("Advantech Hotkey Manager For Windows XP<*_*>", File.ReadAllLines(file)[0]);

            // Resetting the registry empties it, so every value read after Import must come from
            // the file.
            TestRegistry.Reset();
            HotkeyManager.Import(file);
            Assert.Equal("1,2,3,4,5", HotkeyManager.ListViewColumnLength);
            Assert.Equal("3", HotkeyManager.GPIOHKPinNum);
            Assert.Equal(8uL, HotkeyManager.GPIOHKPinStatus);
            Assert.Equal("Kept<*_*>Control + F4<*_*>/bin/true<*_*><*_*>Normal<*_*>False<*_*>0<*_*>", new HotkeyManager.Hotkey(IntPtr.Zero, "Kept").Detail);
        }

        [Fact]
        public void PowerManagerTablesPoliciesAndConfiguration()
        {
            // Parameters fills static tables according to the Throttling flag, so the new instance
            // is discarded and only its side effect on those tables is used.
            RegHKLM.SOFTWARE.Advantech.HardwareInfo.Throttling = true;
            new PowerManager.Parameters();
            Assert.Equal("Adaptive SpeedSmart", PowerManager.Parameters.szaCPUSpeed[5]);
            Assert.Equal(Susi.Collections.API.Susi.CORE.CPU.THROTTLING_DUTY.T125, PowerManager.Parameters.thaCPUSpeedDown[7]);
            Assert.Equal(new[] { "0%", "100%" }, new[] { PowerManager.Parameters.szaBrtness[0], PowerManager.Parameters.szaBrtness[10] });
            // The six-hour idle timeout is 6 × 3600 = 21600 seconds.
            Assert.Equal(21600, PowerManager.Parameters.IDLETIMEOUT_6_HOUR);
            RegHKLM.SOFTWARE.Advantech.HardwareInfo.Throttling = false;
            // With throttling off, the CPU speed table shrinks to four entries and the slot after
            // them is null.
            new PowerManager.Parameters();
            Assert.Equal(4, PowerManager.Parameters.lenaCPUSpeed);
            Assert.Null(PowerManager.Parameters.szaCPUSpeed[4]);

            // Windows keeps the power policy keys; they are made here as Windows would.
            Registry.CurrentUser.CreateSubKey(PowerManager.PathKeyPolicy + "\\7");
            Registry.CurrentUser.CreateSubKey(PowerManager.PathKeyPwrConfig).SetValue(PowerManager.ValCurrentPowerPolicy, "7");
            // Constructing the policy saves it. Because 7 is the current policy in the
            // configuration, CurrentPowerPolicyID and CurrentPowerPolicyName read it back. A name
            // containing the field separator comes back with the separator replaced.
            PowerManager.Policy policy = new PowerManager.Policy(7, "Quiet<*_*>", "Less noise", PowerManager.ALLOW_MOD.READ_WRITE,
                1, 2, 3, 4, 50, 40, 30, 20, 9, 8, 7, 3, 5, 1, 15, 3, 16, 12);
            Assert.Equal("Quiet<string prohibited>", policy.Name);
            Assert.Equal(7u, PowerManager.CurrentPowerPolicyID);
            Assert.Equal("Quiet<string prohibited>", PowerManager.CurrentPowerPolicyName);

            // Loading policy 7 by id rebuilds the same Detail as the one that was saved.
            PowerManager.Policy loaded = new PowerManager.Policy(7, 1, 2, 7, 3, 5, 1, 15, 3, 16, 12);
            Assert.Equal(policy.Detail, loaded.Detail);
            // SaveToConfig copies the policy's CPU speed and brightness fields into the
            // configuration properties, read back here in the same order they were passed to the
            // first constructor.
            loaded.SaveToConfig();
            Assert.Equal(new[] { 3, 4, 50, 40, 30, 20, 9, 8 }, new[] { PowerManager.CPUSpeedDownAC, PowerManager.CPUSpeedDownDC,
                PowerManager.DefaultBrtnessAC, PowerManager.DefaultBrtnessDC, PowerManager.IdleBrtnessAC, PowerManager.IdleBrtnessDC,
                PowerManager.LowerBrtnessAC, PowerManager.LowerBrtnessDC });

            // Each power setting property writes to the registry and reads the same value back.
            PowerManager.WarningTempProtection = true;
            PowerManager.TempW = 70;
            PowerManager.RunExePathC = "/sbin/halt";
            PowerManager.EventLogC = true;
            PowerManager.SusiDefaultPolicyIDs = "7";
            Assert.True(PowerManager.WarningTempProtection && PowerManager.EventLogC);
            Assert.Equal(70, PowerManager.TempW);
            Assert.Equal("/sbin/halt", PowerManager.RunExePathC);
            Assert.Equal("7", PowerManager.SusiDefaultPolicyIDs);

            // Mono does not report the power line.
            Assert.Equal(PowerManager.POWER_SOURCE.UNKNOWN, PowerManager.CheckPowerSource());
        }

        [Fact]
        public void BrightnessConfigurationsAreSavedLoadedActivatedAndDeleted()
        {
            // Constructing the configuration with every field saves it, and loading it by name
            // gives an identical Detail.
            BrightnessManager.Config night = new BrightnessManager.Config("Night", 20, true, 5, BrightnessManager.MODE.AUTO, true, 7, 400, false, false, true, "10,20,30,40,50,60,70,80");
            BrightnessManager.Config loaded = new BrightnessManager.Config("Night");
            Assert.Equal(night.Detail, loaded.Detail);
            Assert.Equal(20, loaded.ManualInitBright);

            // A name with no saved key loads the defaults, DefaultEmptyCfg, and creates the key.
            BrightnessManager.Config fresh = new BrightnessManager.Config("Fresh");
            Assert.Equal("Fresh" + BrightnessManager.DefaultEmptyCfg, fresh.Detail);
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(BrightnessManager.PathKeyConfig + "\\Fresh"));

            // Default resets the fields in memory only. Save is what writes them, after which a
            // fresh load sees DEF_MANUALINITBRIGHTNESS.
            loaded.Default();
            Assert.Equal("Night" + BrightnessManager.DefaultEmptyCfg, loaded.Detail);
            loaded.Save();
            Assert.Equal(BrightnessManager.DEF_MANUALINITBRIGHTNESS, new BrightnessManager.Config("Night").ManualInitBright);

            // Activate makes Night the active configuration.
            loaded.Activate();
            BrightnessManager.CurrentMode = BrightnessManager.MODE.AUTO;
            Assert.Equal("Night", BrightnessManager.ActiveConfiguration);
            Assert.True(BrightnessManager.CurrentMode);
            // The test expects Delete on Fresh to return false and leave Night active. Deleting
            // the active Night returns true and falls back to "Default".
            Assert.False(fresh.Delete());
            Assert.Equal("Night", BrightnessManager.ActiveConfiguration);
            Assert.True(loaded.Delete());
            Assert.Equal("Default", BrightnessManager.ActiveConfiguration);

            // The configuration is saved under the name Saved and must survive an export, a
            // registry reset and an import.
            new BrightnessManager.Config("Saved", 30, false, 3, BrightnessManager.MODE.MANUAL, false, 3, 800, true, true, true, BrightnessManager.DEF_AUTOBRIGHTNESSMAP);
            string file = Path.Combine(folder, BrightnessManager.DEF_FILENAME);
            BrightnessManager.Export(file);
            TestRegistry.Reset();
            BrightnessManager.Import(file);
            Assert.Equal(30, new BrightnessManager.Config("Saved").ManualInitBright);
        }
    }
}
