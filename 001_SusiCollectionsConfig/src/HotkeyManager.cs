/*
 * Stores global hotkeys in the local-machine registry, one subkey per hotkey under PathKeyConfig,
 * and arms each one either through the Win32 hotkey API or as a bit in the shared GPIO mask. A
 * Hotkey built from parameters registers itself if enabled and then saves. One built from a subkey
 * name loads and validates the entry, deletes it if incomplete, and registers it if enabled. Each
 * hotkey carries a Detail string of display fields joined by "<*_*>" and an ID taken from LastID,
 * which also serves as its Win32 hotkey id. Static properties keep list-view column widths and
 * GPIO pin data, and CustomKey supplies preset entries.
 */
using System;

using Microsoft.Win32;

using System.Windows.Forms;
using Susi.Ipc.Messaging;
using Susi.Collections.Win32;
using System.Diagnostics;

namespace Susi.Collections.Config
{
    public partial class Settings
    {
        public static class HotkeyManager
        {
            #region " Constants - Int32 "
                /// <summary>
                /// NUM_LVCOL equals the five entries in aDEF_LVCOLLENGTH. NUM_ITEMS_DETAIL equals
                /// the pieces produced by splitting Hotkey.Detail on the separator: seven fields
                /// plus the empty piece after the trailing separator.
                /// </summary>
                public enum CONST : int
                {
                    NUM_LVCOL = 5,
                    NUM_ITEMS_DETAIL=8,
                };
            #endregion

            #region " Modifier - Enum "

                /// <summary>
                /// Defines the modifier keys that are combined with the vitual-key codes
                /// to create desired key combinations
                /// </summary>
                public enum Modifier:int
                {
                    /// <summary>
                    /// These are the Win32 RegisterHotKey modifier bits (Alt 1, Control 2, Shift 4,
                    /// Win 8), so an OR of them is passed straight through as the fsModifiers
                    /// argument.
                    /// </summary>
                    AltKey = 1,
                    ControlKey = 2,
                    ShiftKey = 4,
                    WinKey = 8
                }

            #endregion

            #region " Type Hotkey "
                /// <summary>
                /// Stored as the KeyType registry value. KBC hotkeys go through RegisterHotKey,
                /// while GPIO hotkeys only set or clear a bit in maskGPIOHK.
                /// </summary>
                public static class TYPE_HK
                {
                    public const int KBC = 0;
                    public const int GPIO = 1;
                }
            #endregion

            //---------------------------------------------------------
            //       Shared CONSTANT variables
            //---------------------------------------------------------

            /// <summary>
            /// Default file name of the backup file
            /// </summary>
            public const string DEF_FILENAME = "HotkeyMgr.adv";
            /// <summary>
            /// Filter of the OpenFileDialog and SaveFileDialog components
            /// </summary>
            public const string szDIAG_FILTER = "Configuration Files (*.adv)|*.adv";
            /// <summary>
            /// Header of the backup file
            /// </summary>
            private const string szCFGFILE_HEADER = "Advantech Hotkey Manager For Windows XP";

            /// <summary>
            /// Path - the configuration 
            /// </summary>
            public const string PathKeyConfig = "SOFTWARE\\Advantech\\Utility\\HotkeyManager\\Config";
            /// <summary>
            /// Name of value to get from Registry 
            /// </summary>
            public const string ValListViewColumnLength = "ListViewColumnLength";
            /// <summary>
            /// Name of value to get from Registry
            /// </summary>
            public const string ValGPIOHKPinNum = "GPIOHKPinNum";
            /// <summary>
            /// Name of value to get from Registry
            /// </summary>
            public const string ValGPIOHKPinStatus = "GPIOHKPinStatus";



            /// <summary>
            /// Stored style codes are 1 Hidden, 2 Maximized, 3 Minimized and 4 Normal; the
            /// constructors translate them into ProcessWindowStyle values.
            /// </summary>
            public const int DEF_STYLENUM = 2;      //WndStyle_Maximized = 2;
            /// <summary>
            /// The stored modifier codes 1–8 are a plain enumeration, not Modifier bits. The
            /// constructors translate them; for example code 4 becomes Control|Alt, which is the
            /// bit value 3.
            /// </summary>
            public const int DEF_MODIFIERNUM = 8;   //NONE =8;
            public const int DEF_KEYTYPE = TYPE_HK.KBC;
            public const int DEF_GPIOHKSCANINTERVAL = 200;


            /// <summary>
            /// Every Hotkey copies this value as its ID and then increments it. Because it never
            /// decreases, ids stay distinct within a process run even after hotkeys are deleted.
            /// </summary>
            public static int LastID = 0;

            /// <summary>
            /// Default widths of the five list-view columns; DEF_LVCOLLENGTH joins them into
            /// "150,200,240,120,82".
            /// </summary>
            public static string[] aDEF_LVCOLLENGTH = { "150", "200", "240", "120", "82" };
            public static string DEF_LVCOLLENGTH = aDEF_LVCOLLENGTH[0] + "," + aDEF_LVCOLLENGTH[1] + "," + aDEF_LVCOLLENGTH[2] + "," + aDEF_LVCOLLENGTH[3]+","+aDEF_LVCOLLENGTH[4];
            /// <summary>
            /// One bit per GPIO pin that has an enabled hotkey: pin n is bit 1&lt;&lt;n. It is set
            /// by ReRegister, cleared by Unregister, shared by all Hotkey objects and kept in
            /// memory only.
            /// </summary>
            public static UInt64 maskGPIOHK = 0;
            public static string ListViewColumnLength
            {
                // The widths are stored as one comma-separated string. A missing value returns ""
                // and a failed read returns "-".
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValListViewColumnLength));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValListViewColumnLength,
                                               e);
                        return "-";
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValListViewColumnLength, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValListViewColumnLength,
                                               e);
                    }
                }
            }
            /// <summary>
            /// Kept as text; this file neither parses nor checks the pin number.
            /// </summary>
            public static string GPIOHKPinNum
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValGPIOHKPinNum));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValGPIOHKPinNum,
                                               e);
                        return "-";
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValGPIOHKPinNum, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValGPIOHKPinNum,
                                               e);
                    }
                }
            }
            /// <summary>
            /// SetValue stores a UInt64 as its decimal text, because only int maps to DWORD, and
            /// Convert.ToUInt64 parses it back. A missing value reads as 0, while a failure returns
            /// UInt64.MaxValue, with all 64 bits set.
            /// </summary>
            public static UInt64 GPIOHKPinStatus
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToUInt64(Registry.GetValue(ValGPIOHKPinStatus));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValGPIOHKPinStatus,
                                               e);
                        return UInt64.MaxValue;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValGPIOHKPinStatus, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValGPIOHKPinStatus,
                                               e);
                    }
                }
            }


            //---------------------------------------------------------
            //
            //    Export / Import the whole settings
            //
            //---------------------------------------------------------
            public static void Export()
            {
                // Writes to DEF_FILENAME in the current working directory, with the header and the
                // current version joined by the separator.
                RegistryUtilities.ExportConfigurationFile(DEF_FILENAME,
                                                          "HKEY_LOCAL_MACHINE\\SOFTWARE\\Advantech\\Utility\\HotkeyManager\\Config",
                                                          szCFGFILE_HEADER + "<*_*>" + RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Version);
            }
            /// <summary>
            /// Same as Export() but with a caller-chosen file path.
            /// </summary>
            public static void Export(string FileName)
            {
                RegistryUtilities.ExportConfigurationFile(FileName,
                                                          "HKEY_LOCAL_MACHINE\\SOFTWARE\\Advantech\\Utility\\HotkeyManager\\Config",
                                                          szCFGFILE_HEADER + "<*_*>" + RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Version);
            }
            /// <summary>
            /// Passes the header and the version separately; checking them against the file is left
            /// to RegistryUtilities.ImportREG.
            /// </summary>
            public static void Import(string FileName)
            {
                RegistryUtilities.ImportREG(FileName, szCFGFILE_HEADER, RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Version);
            }

            /// <summary>
            /// Reverses Save, which stores TheKey.GetHashCode(); for an int-based enum that hash is
            /// the numeric value, so for example Keys.F5 (116) round-trips unchanged.
            /// </summary>
            public static Keys Key(int Keyx)
            {
                return (Keys)Keyx;
            }

            /// <summary>
            /// One hotkey entry. The constructors set every field; afterwards Enable, Disable and
            /// Delete keep the registry, the Win32 registration and TheEnabled in step.
            /// </summary>
            public class Hotkey
            {
                private RegistryKey reg;

                /// <summary>
                /// The window that receives the hotkey messages. UnregisterHotKey needs the same
                /// handle and id pair that RegisterHotKey was given.
                /// </summary>
                private IntPtr HWnd;
                private int TheID;
                private string TheName;

                private string TheModifierName;//To save the modifier name to show param .
                private Modifier aModifier;
                /// <summary>
                /// For a KBC hotkey this holds the stored code 1–8; for a GPIO hotkey it holds the
                /// pin number, which is also the bit index used in maskGPIOHK.
                /// </summary>
                private int ModifierNum;//save the number that used by mask to judge which key is picked.

                private Keys TheKey;
                private string ThePath;
                private string TheArg;

                private string TheStyleName;//To save the style name to show param .
                private ProcessWindowStyle TheStyle;
                /// <summary>
                /// Holds the stored style code 1–4. It stays 0 when the parameter constructor
                /// receives a Style outside that range.
                /// </summary>
                private int StyleNum;
                
                private bool TheEnabled;
                private string TheDetail;
                private string ThePathKeyName;
                private int TheHKType;

                public int ID { get { return TheID; } set { TheID = value; } }
                public string Name { get { return TheName; } set { TheName = value; } }

                public string ModifierName { get { return TheModifierName; } set { TheModifierName = value; } }
    

                public string Path { get { return ThePath; } set { ThePath = value; } }
                public string Arg { get { return TheArg; } set { TheArg = value; } }

                public string StyleName { get { return TheStyleName; } set { TheStyleName = value; } }
                public ProcessWindowStyle Style { get { return TheStyle; } set { TheStyle = value; } }

                public int HKType { get { return TheHKType; } set { TheHKType = value; } }
                public bool Enabled { get { return TheEnabled; } set { TheEnabled = value; } }

                /// <summary>
                /// Read-only and built once per constructor; later changes made through Name, Path,
                /// Arg and the other setters do not update it.
                /// </summary>
                public string Detail { get { return TheDetail; } }

                public string PathKeyName { get { return ThePathKeyName; } set { ThePathKeyName = value; } }


                public Hotkey(IntPtr Handle, string aName, int Modifiers, Keys aKey, string aPath, string Parameter, int Style, int typeHK, bool enabled)
                {
                    // Fallbacks used when Style is outside 1–4: Normal window style and an empty
                    // style name.
                    ProcessWindowStyle aStyle = ProcessWindowStyle.Normal;
                    string style = "" ;
                    string keyword = "";
                    string key = "";

                    // For example, Style 3 sets ProcessWindowStyle.Minimized, the name "Minimized"
                    // and StyleNum 3.
                    switch (Style)
                    {
                        case 1:
                            aStyle = ProcessWindowStyle.Hidden;
                            style = "Hidden"; StyleNum = 1;
                            break;
                        case 2:
                            aStyle = ProcessWindowStyle.Maximized;
                            style = "Maximized"; StyleNum = 2;
                            break;
                        case 3:
                            aStyle = ProcessWindowStyle.Minimized;
                            style = "Minimized"; StyleNum = 3;
                            break;
                        case 4:
                            aStyle = ProcessWindowStyle.Normal;
                            style = "Normal"; StyleNum = 4;
                            break;
                    }

                    if (typeHK == TYPE_HK.KBC)
                    {//Modifier 
                        // For example, code 5 gives the bits Control|Shift (2|4 = 6), the label
                        // "Control + Shift + " and ModifierNum 5. A code outside 1–8 leaves the
                        // bits at 0, the label empty and ModifierNum at 0.
                        switch (Modifiers)
                        {
                            case 1:
                                aModifier = Modifier.ControlKey;
                                keyword = "Control + "; ModifierNum = 1;
                                break;
                            case 2:
                                aModifier = Modifier.AltKey;
                                keyword = "Alt + "; ModifierNum = 2;
                                break;
                            case 3:
                                aModifier = Modifier.ShiftKey;
                                keyword = "Shift + "; ModifierNum = 3;
                                break;
                            case 4:
                                aModifier = Modifier.ControlKey | Modifier.AltKey;
                                keyword = "Control + Alt + "; ModifierNum = 4;
                                break;
                            case 5:
                                aModifier = Modifier.ControlKey | Modifier.ShiftKey;
                                keyword = "Control + Shift + "; ModifierNum = 5;
                                break;
                            case 6:
                                aModifier = Modifier.ShiftKey | Modifier.AltKey;
                                keyword = "Alt + Shift + "; ModifierNum = 6;
                                break;
                            case 7:
                                aModifier = Modifier.ControlKey | Modifier.AltKey |Modifier.ShiftKey;
                                keyword = "Control + Alt + Shift + "; ModifierNum = 7;
                                break;
                            case 8:
                                aModifier = 0;
                                keyword = ""; ModifierNum = 8;
                                break;
                        }

                    }
                    else if (typeHK == TYPE_HK.GPIO)
                    {
                        // For a GPIO hotkey, Modifiers carries the pin number: pin 3 gives the
                        // label "GPIO 3" and bit index 3.
                        aModifier = 0;
                        keyword = "GPIO " + Modifiers.ToString();
                        ModifierNum = Modifiers;
                    }

                    // The ID is both the list sort key and the Win32 hotkey id; the counter is
                    // bumped only at the end of the constructor.
                    TheID = Settings.HotkeyManager.LastID;
                    HWnd = Handle;
                    TheKey = aKey;
                    ThePath = aPath;
                    TheArg = Parameter;
                    TheName = aName;
                    TheStyleName = style;
                    TheModifierName = keyword;
                    TheStyle = aStyle;	
                    TheHKType = typeHK;
                    TheEnabled = enabled;
                    // Only KBC hotkeys append the key name to the label, for example "Control +
                    // Alt + " plus "F5" gives "Control + Alt + F5"; GPIO labels stay as "GPIO n".
                    key = TheHKType == TYPE_HK.KBC ? Convert.ToString(TheKey) : "";
                    // Seven fields, in this order: name, modifier plus key, path, arguments, style
                    // name, enabled flag as "True"/"False", and type as "0"/"1".
                    TheDetail = TheName
                                + "<*_*>" + TheModifierName + key
                                + "<*_*>" + ThePath
                                + "<*_*>" + TheArg
                                + "<*_*>" + TheStyleName
                                + "<*_*>" + Convert.ToString(TheEnabled)
                                + "<*_*>" + Convert.ToString(TheHKType)
                                + "<*_*>";
                    ThePathKeyName = PathKeyConfig + "\\" + TheName;

                    // Registration runs before Save. Save then writes TheEnabled exactly as passed
                    // in, without checking whether RegisterHotKey succeeded.
                    if (enabled)
                    {
                        Register();
                    }
                    Save();
                    LastID++;
                }

                /// <summary>
                /// Rebuilds a hotkey from the subkey szName. If the entry is incomplete, the subkey
                /// is removed and the object is left unfilled.
                /// </summary>
                public Hotkey(IntPtr Handle, string szName)
                {
                    ProcessWindowStyle aStyle = ProcessWindowStyle.Normal;
                    string name = "";
                    Keys aKey;
                    string keyword = "";
                    bool enabled = false;
                    string style = "";
                    string key = "";
                    int hkType = 0;
                    try
                    {
                        // Creates the subkey if missing so the reopen by full path cannot return
                        // null; a brand-new subkey then fails the check below and is removed
                        // again.
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(szName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + szName, true);

                        // A missing value reads as "" through Convert.ToString. In that case the
                        // subkey is deleted and the constructor returns with Name still null, ID
                        // 0, nothing registered and LastID unchanged; callers can detect this
                        // through the null Name.
                        if (Convert.ToString(reg.GetValue("Name")) == "" ||
                            Convert.ToString(reg.GetValue("Modifier")) == "" ||
                            Convert.ToString(reg.GetValue("Key")) == "" ||
                            Convert.ToString(reg.GetValue("Path")) == "" ||
                            Convert.ToString(reg.GetValue("Style")) == "")
                        {
                            reg.Close();
                            reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                            reg.DeleteSubKey(szName);
                            reg.Close();
                            return;
                        }

                        name = Convert.ToString(reg.GetValue("Name"));

                        // Throws if the Key text is not an integer; the catch then logs the error
                        // and the object stays partly filled.
                        aKey = Key(Convert.ToInt32(reg.GetValue("Key")));
                        // Enable and Disable store "true"/"false", while Save stores
                        // "True"/"False"; Convert.ToBoolean accepts either case.
                        enabled = Convert.ToBoolean(reg.GetValue("Enabled"));
                        // A style code outside 1–4 leaves the Normal style and an empty style
                        // name, but StyleNum keeps the stored code so that Save writes it back
                        // unchanged.
                        StyleNum = Convert.ToInt32(reg.GetValue("Style", DEF_STYLENUM));

                        switch (StyleNum)
                        {
                            case 1:
                                aStyle = ProcessWindowStyle.Hidden;
                                style = "Hidden";
                                break;
                            case 2:
                                aStyle = ProcessWindowStyle.Maximized;
                                style = "Maximized";
                                break;
                            case 3:
                                aStyle = ProcessWindowStyle.Minimized;
                                style = "Minimized";
                                break;
                            case 4:
                                aStyle = ProcessWindowStyle.Normal;
                                style = "Normal";
                                break;
                        }

                        // Entries without a KeyType value load as KBC hotkeys.
                        hkType = Convert.ToInt32(reg.GetValue("KeyType", DEF_KEYTYPE));
                        // Uses the same code table as the parameter constructor, except that the
                        // code is already stored in ModifierNum instead of being set in each case.
                        ModifierNum = Convert.ToInt32(reg.GetValue("Modifier", DEF_MODIFIERNUM));

                        if (hkType == TYPE_HK.KBC)
                        {//Modifier
                            switch (ModifierNum)
                            {
                                case 1:
                                    aModifier = Modifier.ControlKey;
                                    keyword = "Control + ";
                                    break;
                                case 2:
                                    aModifier = Modifier.AltKey;
                                    keyword = "Alt + ";
                                    break;
                                case 3:
                                    aModifier = Modifier.ShiftKey;
                                    keyword = "Shift + ";
                                    break;
                                case 4:
                                    aModifier = Modifier.ControlKey | Modifier.AltKey;
                                    keyword = "Control + Alt + ";
                                    break;
                                case 5:
                                    aModifier = Modifier.ControlKey | Modifier.ShiftKey;
                                    keyword = "Control + Shift + ";
                                    break;
                                case 6:
                                    aModifier = Modifier.ShiftKey | Modifier.AltKey;
                                    keyword = "Alt + Shift + ";
                                    break;
                                case 7:
                                    aModifier = Modifier.ControlKey | Modifier.AltKey | Modifier.ShiftKey;
                                    keyword = "Control + Alt + Shift + ";
                                    break;
                                case 8:
                                    aModifier = 0;
                                    keyword = "";
                                    break;
                            }
                        }
                        else 
                            if (hkType == TYPE_HK.GPIO)
                        {
                            // The stored Modifier value is the pin number, so ModifierNum directly
                            // serves as the mask bit index.
                            aModifier = 0;
                            keyword = "GPIO " + ModifierNum.ToString();
                        }

                        TheID = LastID;
                        HWnd = Handle;
                        TheKey = aKey;
                        // Path and Parameter are read before the key is closed; a missing
                        // Parameter becomes "".
                        ThePath = Convert.ToString(reg.GetValue("Path"));
                        TheArg = Convert.ToString(reg.GetValue("Parameter"));
                        reg.Close();
                        TheName = name;
                        TheStyleName = style;
                        TheModifierName = keyword;
                        TheStyle = aStyle;
                        TheHKType = hkType;
                        TheEnabled = enabled;
                        key = TheHKType == TYPE_HK.KBC ? Convert.ToString(TheKey) : "";
                        TheDetail = TheName
                                    + "<*_*>" + TheModifierName + key
                                    + "<*_*>" + ThePath
                                    + "<*_*>" + TheArg
                                    + "<*_*>" + TheStyleName
                                    + "<*_*>" + Convert.ToString(TheEnabled)
                                    + "<*_*>" + Convert.ToString(TheHKType)
                                    + "<*_*>";

                        ThePathKeyName = PathKeyConfig + "\\" + TheName;

                        // Only enabled entries are armed; Save is not called because the values
                        // just came from the registry.
                        if (enabled)
                        {
                            Register();
                        }
                        // Reached only on the success path, so a failed or deleted entry does not
                        // consume an ID.
                        LastID++;
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SB", "Load hotkey failed (exception:" + ex.ToString() + ")");
                    }
                }
                /// <summary>
                /// Writes every field to PathKeyConfig\&lt;Name&gt;, creating the subkey if it is
                /// absent.
                /// </summary>
                public void Save()
                {
                    // "-" is the fallback name used elsewhere for unreadable values, so it is
                    // never written as a key name.
                    if (TheName == "-")
                    {
                        Dispatcher.Log("SHK", "Save config error - invalid Name!!");
                        return;
                    }
                    try
                    {
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(TheName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + TheName, true);

                        reg.SetValue("Name", TheName);
                        reg.SetValue("Path", ThePath);
                        reg.SetValue("Parameter", TheArg);
                        // Modifier holds the code or pin number, and Key holds the enum's integer
                        // value. ModifierName, StyleName and KeyName are stored as text too, but
                        // the load constructor rebuilds all three from the numeric codes.
                        reg.SetValue("Modifier", ModifierNum);
                        reg.SetValue("Key", TheKey.GetHashCode());
                        reg.SetValue("Style", StyleNum);
                        reg.SetValue("ModifierName", TheModifierName);
                        reg.SetValue("StyleName", TheStyleName);
                        reg.SetValue("KeyName", Convert.ToString(TheKey));
                        reg.SetValue("KeyType", TheHKType);
                        reg.SetValue("Enabled", TheEnabled);
                        reg.Close();

                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SHK", "Save error(exception:" + ex.ToString() + ")");
                    }
                }
                /// <summary>
                /// Order matters: the registry is written first, then the hotkey is registered,
                /// then the flag is set. If the registry write throws, nothing is registered and
                /// TheEnabled stays false.
                /// </summary>
                public void Enable()
                {
                    try
                    {
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(TheName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + TheName, true);
                        // Stored as lowercase text, unlike Save's "True"/"False"; readers use
                        // Convert.ToBoolean, which accepts both.
                        reg.SetValue("Enabled", "true");
                        reg.Close();
                        ReRegister();
                        TheEnabled = true;

                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SHK", "Enable error(exception:" + ex.ToString() + ")");
                    }
                }
                /// <summary>
                /// Mirrors Enable: the registry flag first, then the Win32 registration or GPIO bit
                /// is dropped, then the field is updated.
                /// </summary>
                public void Disable()
                {
                    try
                    {
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(TheName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + TheName, true);
                        reg.SetValue("Enabled", "false");
                        reg.Close();

                        Unregister();
                        TheEnabled = false;
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SHK", "Disable error(exception:" + ex.ToString() + ")");
                    }
                }
                /// <summary>
                /// Not wrapped in try. If DeleteSubKey throws for a missing subkey, Unregister is
                /// skipped and the exception reaches the caller.
                /// </summary>
                public void Delete()
                {
                    reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                    reg.DeleteSubKey(TheName);
                    reg.Close();
                    Unregister();
                    TheEnabled = false;
                }

                /// <summary>
                /// Undoes ReRegister. For pin 3 the GPIO branch turns a mask of 0b1010 into 0b0010,
                /// while KBC hotkeys are removed by their id on HWnd.
                /// </summary>
                private void Unregister()
                {
                    // When shifting a 64-bit value, C# uses only the low 6 bits of the shift
                    // count, so a pin number of 64 would address bit 0.
                    if (TheHKType == TYPE_HK.KBC)//To do the unregister
                        Susi.Collections.Win32.User.UnregisterHotKey(HWnd, TheID);
                    else
                        if (TheHKType == TYPE_HK.GPIO)
                            maskGPIOHK &= ~((UInt64)0x0001<<ModifierNum);                        
                }
                /// <summary>
                /// Passes the Modifier bits and the Keys value to RegisterHotKey under TheID; a
                /// GPIO hotkey only sets its pin bit in the shared mask.
                /// </summary>
                private void ReRegister()
                {
                    if (TheHKType == TYPE_HK.KBC)//To do the register
                        Susi.Collections.Win32.User.RegisterHotKey(HWnd, TheID, (int)aModifier, (int)TheKey);
                    else
                        if (TheHKType == TYPE_HK.GPIO)
                            maskGPIOHK |= ((UInt64)0x0001<<ModifierNum);                    
                    
                }
                /// <summary>
                /// Both constructors arm hotkeys through this method, while Enable calls ReRegister
                /// directly; the two paths do the same work.
                /// </summary>
                private void Register()
                {
                    ReRegister();
                }
            }

            /// <summary>
            /// Preset entries laid out like Hotkey.Detail but with six fields: name, empty key
            /// text, program, arguments, style name, and "0".
            /// </summary>
            public static class CustomKey
            {
                public static class Common
                {
                    /// <summary>
                    /// The program path keeps %windir% as literal text and the style field is left
                    /// empty in every Common preset.
                    /// </summary>
                    public const string MY_COMPUTER = "My Computer<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{20D04FE0-3AEA-1069-A2D8-08002B30309D}<*_*><*_*>0<*_*>";
                    public const string MY_DOCUMENTS = "My Documents<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{450D8FBA-AD25-11D0-98A8-0800361B1103}<*_*><*_*>0<*_*>";
                    public const string CONTROL_PANEL = "Control Panel<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}<*_*><*_*>0<*_*>";
                    public const string COMMAND_PROMPT = "Command Prompt<*_*><*_*>CMD<*_*><*_*><*_*>0<*_*>";
                }

                public static class VGAControl
                {
                    /// <summary>
                    /// These static fields are built when the class is first used, so they capture
                    /// UtilPath.Path_SusiParser as it was at that moment. BRIGHT_SET carries the
                    /// literal token VALUE in its arguments.
                    /// </summary>
                    public static string SCREEN_ON = "Screen On" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-v -1<*_*>Hidden<*_*>0<*_*>";
                    public static string SCREEN_OFF = "Screen Off" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-v -0<*_*>Hidden<*_*>0<*_*>";
                    public static string BRIGHT_UP = "Brightness Up" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-b -up<*_*>Hidden<*_*>0<*_*>";
                    public static string BRIGHT_DOWN = "Brightness Down" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-b -dn<*_*>Hidden<*_*>0<*_*>";
                    public static string BRIGHT_60 = "Brightness 60%" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-b -60<*_*>Hidden<*_*>0<*_*>";
                    public static string BRIGHT_SET = "Set Brightness" + "<*_*><*_*>" + UtilPath.Path_SusiParser + "<*_*>-b -VALUE<*_*>Hidden<*_*>0<*_*>";
                }
                public static class Shutdown
                {
                    /// <summary>
                    /// The same layout using UtilPath.Path_SusiShutdown; the presets differ only in
                    /// the argument, -0 through -5, with FORCE_SHUTDOWN adding -f.
                    /// </summary>
                    public static string LOCKUP = "Lockup" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-0<*_*>Hidden<*_*>0<*_*>";
                    public static string LOGOFF = "Logoff" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-1<*_*>Hidden<*_*>0<*_*>";
                    public static string REBOOT = "Reboot" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-2<*_*>Hidden<*_*>0<*_*>";
                    public static string SUSPEND = "Suspend" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-3<*_*>Hidden<*_*>0<*_*>";
                    public static string HIBERNATE = "Hibernate" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-4<*_*>Hidden<*_*>0<*_*>";
                    public static string SHUTDOWN = "Shutdown" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-5<*_*>Hidden<*_*>0<*_*>";
                    public static string FORCE_SHUTDOWN = "Forcible Shutdown" + "<*_*><*_*>" + UtilPath.Path_SusiShutdown + "<*_*>-5 -f<*_*>Hidden<*_*>0<*_*>";
                }
            }
        }
    }
}
