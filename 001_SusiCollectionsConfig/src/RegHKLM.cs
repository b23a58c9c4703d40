/*
 * Exposes the settings tree under HKLM\SOFTWARE as static typed properties, plus routines that
 * build, wipe and bit-encode those settings; the nested classes mirror the registry keys. Each
 * property in the SOFTWARE class tree reopens its key on every get or set through the shared Reg
 * field and converts the raw value with the Convert class. On any exception it shows a modal
 * dialog through ShowException and then returns or keeps a fallback instead of throwing. The
 * accessors find their keys only after Initialize has created them; Initialize fills in only
 * values that are missing or empty, and it skips everything below the root once KeyInitialized
 * reads true, while Clear deletes the tree so that a later Initialize rebuilds it. Tag,
 * BinString8ToString and StringToBinString8 turn ASCII text into strings of eight-digit binary
 * groups and back, which is the form of the Config value Rat under the EPlatformFlash utility key.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Susi.Collections.Config
{
    /// <summary>
    /// LOCAL_MACHINE\
    /// </summary>
    public class RegHKLM
    {
        #region Helper

        /// <summary>
        /// Shared error sink for every property accessor in the SOFTWARE tree. It only reports;
        /// each caller's catch block chooses the fallback that follows. MessageBox.Show is modal,
        /// so the accessor returns its fallback only after the user closes the dialog, and a run of
        /// failing reads shows one dialog per read.
        /// </summary>
        public static void ShowException(string keyPath, string value, Exception ex)
        {
            // The message names the full value path and the exception text. For example, keyPath
            // "SOFTWARE\X\Driver\WDT" with value "Version" gives "Registry value
            // HKLM\SOFTWARE\X\Driver\WDT\Version access error! (except:...)", where ex.ToString()
            // adds the exception type, its message and the stack trace.
            MessageBox.Show("Registry value HKLM\\" + keyPath + "\\" + value + " access error! (except:" + ex.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion


        #region Key & Value//

        /// <summary>
        /// Root of the constant and accessor tree, in which each nested static class stands for one
        /// registry key. Key* constants are names relative to the parent key, which Initialize
        /// passes to CreateSubKey on the parent's handle. PathKey* constants are full paths from
        /// HKLM, which the accessors pass to OpenSubKey. A Key/PathKey pair has to be changed
        /// together, or the accessors open a key that Initialize never created.
        /// </summary>
        public static class SOFTWARE
        {
            /// <summary>
            /// Relative name that Clear and Initialize use under the handle opened on KeySOFTWARE.
            /// The full path beside it must equal KeySOFTWARE, a backslash and this name.
            /// </summary>
            public const string KeyAdvantech = @"Advantech";                    // Registry Sub Key: "SOFTWARE\Advantech"   
            public const string PathKeyAdvantech = @"SOFTWARE\Advantech";

            /// <summary>
            /// Holds the four values stored directly on the root key, and in nested classes the six
            /// child keys that Initialize creates under it.
            /// </summary>
            public static class Advantech
            {
                /// <summary>
                /// Gate flag for Initialize. A true value makes Initialize return right after it
                /// opens the root key. Initialize writes true here only as its very last step, so
                /// an exception partway through leaves the flag false and the next call fills in
                /// values again.
                /// </summary>
                public const string ValKeyInitialized = @"KeyInitialized";
                /// <summary>
                /// Initialize writes false here when the value is missing or empty.
                /// </summary>
                public const string ValSystemProbed = @"SystemProbed";          // True: System configuration has been probed.
                /// <summary>
                /// Initialize writes "-" here when the value is missing or empty. The getter also
                /// falls back to "-", but only when the key cannot be read.
                /// </summary>
                public const string ValSUSIInstallPath = @"SUSIInstallPath";
                /// <summary>
                /// Unlike the other flags on the root key, Initialize writes true here rather than
                /// false.
                /// </summary>
                public const string ValAdvantechPlatform = @"AdvantechPlatform";    // True: Advantech platform

                /// <summary>
                /// Child key names. Initialize creates each one with CreateSubKey on the root
                /// handle before it writes that child's own values. CreateSubKey opens a key that
                /// already exists, so repeated runs do not fail at this step.
                /// </summary>
                public const string KeySUSIInterface = @"SUSIInterface";        // Registry Sub Key: "SOFTWARE\Advantech\SUSIInterface" 
                public const string KeyLibrary = @"Library";                    // Registry Sub Key: "SOFTWARE\Advantech\Library" 
                public const string KeyDriver = @"Driver";                      // Registry Sub Key: "SOFTWARE\Advantech\Driver"
                public const string KeyService = @"Service";                    // Registry Sub Key: "SOFTWARE\Advantech\Service"
                public const string KeyUtility = @"Utility";                    // Registry Sub Key: "SOFTWARE\Advantech\Utility"
                public const string KeyHardwareInfo = @"HardwareInfo";          // Registry Sub Key: "SOFTWARE\Advantech\HardwareInfo" 

                /// <summary>
                /// Full HKLM paths that the accessors open. Until Initialize has created a key,
                /// OpenSubKey returns null for it, and every accessor on that key ends in its catch
                /// block.
                /// </summary>
                public const string PathKeySUSIInterface = @"SOFTWARE\Advantech\SUSIInterface";
                public const string PathKeyLibrary = @"SOFTWARE\Advantech\Library";
                public const string PathKeyDriver = @"SOFTWARE\Advantech\Driver";
                public const string PathKeyService = @"SOFTWARE\Advantech\Service";
                public const string PathKeyUtility = @"SOFTWARE\Advantech\Utility";
                public const string PathKeyHardwareInfo = @"SOFTWARE\Advantech\HardwareInfo";

                /// PathKey: "SOFTWARE\Advantech"           
                public static bool KeyInitialized
                {
                    // Read path shared by the bool getters in this tree: open the key read-only,
                    // fetch the raw value, convert it. If the key is missing, the handle is null
                    // and GetValue throws NullReferenceException, which is caught, reported and
                    // turned into false. If only the value is missing, GetValue returns null and
                    // Convert.ToBoolean(null) is false, with no dialog. Text such as "True" or
                    // "false" parses in any letter case, while other text, including "" or "-",
                    // throws FormatException and also ends as false after a dialog.
                    get
                    {
                        try
                        {
                            // The argument false asks for read access only, so reading works for a
                            // user who cannot write to HKLM.
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, false);
                            // GetValue returns the stored object. After the setter has run, this
                            // is the text "True" or "False", which Convert.ToBoolean parses back
                            // into the flag.
                            return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValKeyInitialized));
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValKeyInitialized, ex);
                            return false;
                        }
                    }
                    // Write path shared by the setters in this tree: open the key for writing,
                    // then call SetValue. Passing a bool makes SetValue store its ToString() text,
                    // "True" or "False", as a string value, which the getter parses back. Failures
                    // are caught and reported but never rethrown, so a caller learns of a failed
                    // write only from the dialog.
                    set
                    {
                        try
                        {
                            // The argument true requests write access. Without rights to HKLM,
                            // OpenSubKey throws a security exception; if the key does not exist,
                            // it returns null and SetValue throws. Both cases end in ShowException
                            // with nothing written.
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, true);
                            RegHKLM.Reg.SetValue(ValKeyInitialized, value);
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValKeyInitialized, ex);
                        }
                    }
                }

                /// PathKey: "SOFTWARE\Advantech"           
                public static bool SystemProbed
                {
                    // Same read rules as KeyInitialized, on the root key. After a normal
                    // Initialize run the value holds "False" until something sets it, and a
                    // missing value reads as false without a dialog.
                    get
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, false);
                            return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSystemProbed));
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValSystemProbed, ex);
                            return false;
                        }
                    }
                    // Stores the flag on the root key as "True" or "False" text. If the root key
                    // is missing, nothing is created and the write is dropped after the dialog.
                    set
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, true);
                            RegHKLM.Reg.SetValue(ValSystemProbed, value);
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValSystemProbed, ex);
                        }
                    }
                }

                /// PathKey: "SOFTWARE\Advantech"           
                public static string SUSIInstallPath
                {
                    // String read. Convert.ToString turns a missing value (null) into "", not "-",
                    // so the "-" fallback appears only when the key cannot be opened or another
                    // exception occurs. A DWORD value would come back as its decimal text.
                    get
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, false);
                            return Convert.ToString(RegHKLM.Reg.GetValue(ValSUSIInstallPath));
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValSUSIInstallPath, ex);
                            // "-" is the same placeholder Initialize writes for unset text values,
                            // so a never-filled value and an unreadable key both reach the caller
                            // as "-".
                            return "-";
                        }
                    }
                    // Text is stored as a string value. A null value makes SetValue throw
                    // ArgumentNullException, which lands in the catch block and leaves the old
                    // value unchanged.
                    set
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, true);
                            RegHKLM.Reg.SetValue(ValSUSIInstallPath, value);
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValSUSIInstallPath, ex);
                        }
                    }
                }

                /// PathKey: "SOFTWARE\Advantech"           
                public static bool AdvantechPlatform
                {
                    // Read like the other root flags, but because Initialize writes true here,
                    // this reads true after Initialize until someone sets it otherwise. A deleted
                    // value still reads false.
                    get
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, false);
                            return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValAdvantechPlatform));
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValAdvantechPlatform, ex);
                            return false;
                        }
                    }
                    // Writes "True" or "False" text on the root key; a failure only shows the
                    // dialog.
                    set
                    {
                        try
                        {
                            RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyAdvantech, true);
                            RegHKLM.Reg.SetValue(ValAdvantechPlatform, value);
                        }
                        catch (Exception ex)
                        {
                            ShowException(PathKeyAdvantech, ValAdvantechPlatform, ex);
                        }
                    }
                }

                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\SUSIInterface"
                /// </summary>
                public static class SUSIInterface
                {
                    /// <summary>
                    /// Returned by TypeID when the stored text matches none of the three type names
                    /// or when the read fails. The setter never writes it, since it maps to no
                    /// name.
                    /// </summary>
                    public const int INVALID = -1;

                    /// <summary>
                    /// Numeric IDs paired one to one with the sz* names below. The registry holds
                    /// only the text, and TypeID converts between the two forms.
                    /// </summary>
                    public const int ABSENT = 0;                                // No SUSI interface
                    public const int DISCRETE_DRIVERS = 1;                      // In this case, the corresponding sub registry keys will be created by installer or driver.
                    public const int INTEGRATED_BIOS_BRIDGE = 2;                // SUSI will be installed together with BIOS. (Off-Board)

                    /// <summary>
                    /// These exact texts are what the Type value holds, and TypeID and TypeName
                    /// compare against them case-sensitively. If a spelling is edited here, values
                    /// already in the registry read as INVALID and the TypeName setter refuses
                    /// them.
                    /// </summary>
                    public const string szABSENT = "-";                         // No SUSI interface
                    public const string szDISCRETE_DRIVERS = @"Discrete Drivers";       // In this case, the corresponding sub registry keys will be created by installer or driver.
                    public const string szINTEGRATED_BIOS_BRIDGE = @"Intergrated BIOS Bridge";   // SUSI will be installed together with BIOS.

                    /// <summary>
                    /// Value names on the interface key. Type holds one of the sz* texts. The six
                    /// *Support flags are read and written by the Feature class, and Initialize
                    /// writes false to each.
                    /// </summary>
                    public const string ValType = @"Type";
                    public const string ValWDTSupport = @"WDTSupport";
                    public const string ValGPIOSupport = @"GPIOSupport";
                    public const string ValSMBusSupport = @"SMBusSupport";
                    public const string ValIICSupport = @"IICSupport";
                    public const string ValVCSupport = @"VCSupport";
                    public const string ValHWMSupport = @"HWMSupport";

                    /// <summary>
                    /// Numeric view of the Type value. For example, stored text "Discrete Drivers"
                    /// reads as DISCRETE_DRIVERS (1), and setting INTEGRATED_BIOS_BRIDGE (2) writes
                    /// its matching text.
                    /// </summary>
                    public static int TypeID
                    {
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                // Convert.ToString maps a missing value to "", which falls to the
                                // default case and gives INVALID without a dialog. The switch
                                // compares exact, case-sensitive text.
                                switch (Convert.ToString(RegHKLM.Reg.GetValue(ValType)))
                                {
                                    // This literal equals szABSENT, the text Initialize writes, so
                                    // a freshly initialized key reads as ABSENT (0).
                                    case "-":
                                        return ABSENT;
                                    case szDISCRETE_DRIVERS:
                                        return DISCRETE_DRIVERS;
                                    case szINTEGRATED_BIOS_BRIDGE:
                                        return INTEGRATED_BIOS_BRIDGE;
                                    default:
                                        return INVALID;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A read failure also gives INVALID, so the return value alone
                                // cannot tell an unreadable key from unknown text; only the dialog
                                // does.
                                ShowException(PathKeySUSIInterface, ValType, ex);
                                return INVALID;
                            }
                        }
                        // Reverse mapping from ID to text. An unknown ID such as INVALID or 7
                        // leaves the stored value untouched without any dialog. The key is still
                        // opened for writing first, so a missing key still reports an error.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                string typeName;
                                switch (value)
                                {
                                    case ABSENT:
                                        typeName = szABSENT;
                                        break;
                                    case DISCRETE_DRIVERS:
                                        typeName = szDISCRETE_DRIVERS;
                                        break;
                                    case INTEGRATED_BIOS_BRIDGE:
                                        typeName = szINTEGRATED_BIOS_BRIDGE;
                                        break;
                                    default:
                                        // "" marks an ID with no mapping. No valid name is empty,
                                        // since szABSENT is "-", so the test below skips only
                                        // unknown IDs.
                                        typeName = "";
                                        break;
                                }
                                if (typeName != "")
                                {
                                    RegHKLM.Reg.SetValue(ValType, typeName);
                                }
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeySUSIInterface, ValType, ex);
                            }
                        }
                    }

                    /// <summary>
                    /// Raw text view of the same Type value, with no mapping to IDs. A missing
                    /// value reads as "", and szABSENT is returned only when the key cannot be
                    /// opened.
                    /// </summary>
                    public static string TypeName
                    {
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                return Convert.ToString(RegHKLM.Reg.GetValue(ValType));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeySUSIInterface, ValType, ex);
                                return szABSENT;
                            }
                        }
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                // Only the three known texts are written, compared exactly. Any
                                // other text, including a null value, matches no case and is
                                // ignored with no dialog.
                                switch (value)
                                {
                                    case szABSENT:
                                    case szDISCRETE_DRIVERS:
                                    case szINTEGRATED_BIOS_BRIDGE:
                                        RegHKLM.Reg.SetValue(ValType, value);
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeySUSIInterface, ValType, ex);
                            }
                        }
                    }

                    /// <summary>
                    /// Feature Support
                    /// </summary>
                    public static class Feature
                    {
                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool WDT
                        {
                            // Reads the WDTSupport flag on the interface key. Initialize writes
                            // false here; a missing value reads false without a dialog, and
                            // unparseable text reads false after one.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValWDTSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValWDTSupport, ex);
                                    return false;
                                }
                            }
                            // Stores "True" or "False" under WDTSupport. The Feature setters are
                            // independent of the Type value, so nothing here checks which
                            // interface type is recorded.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValWDTSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValWDTSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool GPIO
                        {
                            // Reads GPIOSupport with the same rules as the WDT flag; Initialize
                            // writes false here.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValGPIOSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValGPIOSupport, ex);
                                    return false;
                                }
                            }
                            // Writes GPIOSupport as text. A failed open or write keeps the old
                            // value and shows the dialog.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValGPIOSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValGPIOSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool SMBus
                        {
                            // Reads SMBusSupport on the interface key. This flag is separate from
                            // HardwareInfo.SMBus, which reads the SMBusType text under the
                            // HardwareInfo key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSMBusSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValSMBusSupport, ex);
                                    return false;
                                }
                            }
                            // Writes SMBusSupport as "True" or "False" text on the interface key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValSMBusSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValSMBusSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool IIC
                        {
                            // Reads IICSupport. Initialize writes false here, and a missing value
                            // reads false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValIICSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValIICSupport, ex);
                                    return false;
                                }
                            }
                            // Writes IICSupport as text; failures are reported only through the
                            // dialog.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValIICSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValIICSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool VC
                        {
                            // Reads VCSupport with the same fallbacks as the other five flags on
                            // this key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValVCSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValVCSupport, ex);
                                    return false;
                                }
                            }
                            // Writes VCSupport as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValVCSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValVCSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\SUSIInterface"           
                        public static bool HWM
                        {
                            // Reads HWMSupport, the last of the six flags that Initialize sets to
                            // false on the interface key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValHWMSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValHWMSupport, ex);
                                    return false;
                                }
                            }
                            // Writes HWMSupport as text on the interface key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySUSIInterface, true);
                                    RegHKLM.Reg.SetValue(ValHWMSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySUSIInterface, ValHWMSupport, ex);
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\Library"
                /// </summary>
                public static class Library
                {
                    /// <summary>
                    /// Value names used on the library subkey. Initialize writes false to Installed
                    /// and "-" to Version.
                    /// </summary>
                    public const string ValInstalled = @"Installed";
                    public const string ValVersion = @"Version";

                    /// <summary>
                    /// Relative name that Initialize creates under the Library key. The full path
                    /// beside it must stay equal to PathKeyLibrary, a backslash and this name.
                    /// </summary>
                    public const string KeySusiDll = @"SusiDll";                // Registry Sub Key: "SOFTWARE\Advantech\Library\SusiDll"
                    public const string PathKeySusiDll = @"SOFTWARE\Advantech\Library\SusiDll";

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Library\SusiDll" (Value: Installed, Version)
                    /// </summary>
                    public static class SusiDll
                    {
                        /// PathKey: "SOFTWARE\Advantech\Library\SusiDll" 
                        public static bool Installed
                        {
                            // Reads Installed from the library subkey. A missing subkey gives a
                            // dialog and false; a missing value gives false silently.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySusiDll, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySusiDll, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed on the library subkey as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySusiDll, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySusiDll, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Library\SusiDll"
                        public static string Version
                        {
                            // Reads Version as text. A missing value reads as "", while a subkey
                            // that cannot be opened reads as "-" after a dialog.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySusiDll, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySusiDll, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Stores the given text as it is, with no format check. A null value
                            // fails inside the try block and is reported.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySusiDll, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySusiDll, ValVersion, ex);
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\Driver"
                /// </summary>
                public static class Driver
                {
                    /// <summary>
                    /// One pair of value names shared by all eight driver subkeys. Each subkey
                    /// keeps its own Installed and Version, which Initialize sets to false and "-".
                    /// </summary>
                    public const string ValInstalled = @"Installed";
                    public const string ValVersion = @"Version";

                    /// <summary>
                    /// Relative names that Initialize creates under the Driver key. Each nested
                    /// class below reads the matching PathKey* path.
                    /// </summary>
                    public const string KeyCORE = @"CORE";                      // Registry Sub Key: "SOFTWARE\Advantech\Driver\CORE" 
                    public const string KeyWDT = @"WDT";                        // Registry Sub Key: "SOFTWARE\Advantech\Driver\WDT"
                    public const string KeyGPIO = @"GPIO";                      // Registry Sub Key: "SOFTWARE\Advantech\Driver\GPIO"
                    public const string KeySMBus = @"SMBus";                     // Registry Sub Key: "SOFTWARE\Advantech\Driver\SMBus"
                    public const string KeyIIC = @"IIC";                        // Registry Sub Key: "SOFTWARE\Advantech\Driver\IIC"
                    public const string KeyVC = @"VC";                          // Registry Sub Key: "SOFTWARE\Advantech\Driver\VC"
                    public const string KeyHWM = @"HWM";                        // Registry Sub Key: "SOFTWARE\Advantech\Driver\HWM"
                    /// <summary>
                    /// The registry name held here differs from the constant and class name IBB, so
                    /// finding this key in a registry editor needs this text, not the class name.
                    /// </summary>
                    public const string KeyIBB = @"SUSIBIOS";                   // Registry Sub Key: "SOFTWARE\Advantech\Driver\SUSIBIOS"

                    /// <summary>
                    /// Full HKLM paths, one per driver subkey. Each equals PathKeyDriver, a
                    /// backslash and the matching Key* name above.
                    /// </summary>
                    public const string PathKeyCORE = @"SOFTWARE\Advantech\Driver\CORE";
                    public const string PathKeyWDT = @"SOFTWARE\Advantech\Driver\WDT";
                    public const string PathKeyGPIO = @"SOFTWARE\Advantech\Driver\GPIO";
                    public const string PathKeySMBus = @"SOFTWARE\Advantech\Driver\SMBus";
                    public const string PathKeyIIC = @"SOFTWARE\Advantech\Driver\IIC";
                    public const string PathKeyVC = @"SOFTWARE\Advantech\Driver\VC";
                    public const string PathKeyHWM = @"SOFTWARE\Advantech\Driver\HWM";
                    public const string PathKeyIBB = @"SOFTWARE\Advantech\Driver\SUSIBIOS";

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\CORE" (Value: Installed, Version)
                    /// </summary>
                    public static class CORE
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\CORE" 
                        public static bool Installed
                        {
                            // Reads Installed on the CORE driver subkey, with the same null-handle
                            // and null-value rules as the root flags.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCORE, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCORE, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed on the CORE subkey only. Each driver subkey is
                            // written on its own, so setting one leaves the others as they were.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCORE, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCORE, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\CORE" 
                        public static string Version
                        {
                            // Reads the CORE Version text: "" when the value is missing, "-" when
                            // the subkey cannot be opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCORE, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCORE, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the CORE Version text unchanged; a null value is caught and
                            // reported.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCORE, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCORE, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\WDT" (Value: Installed, Version)
                    /// </summary>
                    public static class WDT
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\WDT" 
                        public static bool Installed
                        {
                            // Reads Installed on the WDT driver subkey. After Initialize it reads
                            // false until the setter stores "True".
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyWDT, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyWDT, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the WDT Installed flag as text. A missing WDT subkey makes
                            // OpenSubKey return null, and the write ends in the dialog.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyWDT, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyWDT, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\WDT" 
                        public static string Version
                        {
                            // Reads the WDT Version text; "-" here can be either the value
                            // Initialize wrote or the failure fallback.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyWDT, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyWDT, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the WDT Version text as given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyWDT, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyWDT, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\GPIO" (Value: Installed, Version)
                    /// </summary>
                    public static class GPIO
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\GPIO" 
                        public static bool Installed
                        {
                            // Reads Installed on the GPIO driver subkey; a missing value reads
                            // false without a dialog.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyGPIO, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyGPIO, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the GPIO Installed flag as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyGPIO, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyGPIO, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\GPIO" 
                        public static string Version
                        {
                            // Reads the GPIO Version text: "" when missing, "-" when the subkey
                            // cannot be opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyGPIO, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyGPIO, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the GPIO Version text; nothing checks its format.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyGPIO, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyGPIO, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\SMBus" (Value: Installed, Version)
                    /// </summary>
                    public static class SMBus
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\SMBus" 
                        public static bool Installed
                        {
                            // Reads Installed on the SMBus driver subkey. This key is separate
                            // from both the SMBusSupport flag and the HardwareInfo SMBusType
                            // value.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySMBus, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySMBus, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the SMBus driver Installed flag as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySMBus, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySMBus, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\SMBus" 
                        public static string Version
                        {
                            // Reads the SMBus driver Version text with the usual "" and "-" cases.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySMBus, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySMBus, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the SMBus driver Version text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeySMBus, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeySMBus, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\IIC" (Value: Installed, Version)
                    /// </summary>
                    public static class IIC
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\IIC" 
                        public static bool Installed
                        {
                            // Reads Installed on the IIC driver subkey with the shared flag rules.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIIC, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIIC, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the IIC Installed flag as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIIC, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIIC, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\IIC" 
                        public static string Version
                        {
                            // Reads the IIC Version text.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIIC, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIIC, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the IIC Version text; null is caught and reported.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIIC, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIIC, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\VC" (Value: Installed, Version)
                    /// </summary>
                    public static class VC
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\VC" 
                        public static bool Installed
                        {
                            // Reads Installed on the VC driver subkey.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyVC, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyVC, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the VC Installed flag as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyVC, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyVC, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\VC" 
                        public static string Version
                        {
                            // Reads the VC Version text: "" when missing, "-" on failure.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyVC, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyVC, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the VC Version text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyVC, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyVC, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\HWM" (Value: Installed, Version)
                    /// </summary>
                    public static class HWM
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\HWM" 
                        public static bool Installed
                        {
                            // Reads Installed on the HWM driver subkey.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHWM, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHWM, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the HWM Installed flag as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHWM, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHWM, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\HWM" 
                        public static string Version
                        {
                            // Reads the HWM Version text.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHWM, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHWM, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the HWM Version text as given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHWM, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHWM, ValVersion, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Driver\SUSIBIOS" (Value: Installed, Version)
                    /// </summary>
                    public static class IBB
                    {
                        /// PathKey: "SOFTWARE\Advantech\Driver\SUSIBIOS" 
                        public static bool Installed
                        {
                            // Reads Installed on the subkey named by KeyIBB, which is not named
                            // IBB in the registry.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIBB, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIBB, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes the Installed flag on that subkey. A missing subkey is
                            // reported, not created.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIBB, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIBB, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Driver\SUSIBIOS" 
                        public static string Version
                        {
                            // Reads the Version text on the KeyIBB subkey: "" when the value is
                            // missing, "-" when the subkey cannot be opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIBB, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIBB, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text on the KeyIBB subkey.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyIBB, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyIBB, ValVersion, ex);
                                }
                            }
                        }
                    }
                }


                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\Service"
                /// </summary>
                public static class Service
                {
                    /// <summary>
                    /// Value names used on the central-manager key. Initialize writes false to
                    /// Installed and "-" to Version there, directly on that key rather than on any
                    /// child of it.
                    /// </summary>
                    public const string ValInstalled = @"Installed";
                    public const string ValVersion = @"Version";

                    /// <summary>
                    /// Relative name that Initialize creates under the Service key. The nested
                    /// class below reaches it through PathKeyCentralManager.
                    /// </summary>
                    public const string KeySUSICentralManager = @"SUSICentralManager";      // Registry Sub Key: "SOFTWARE\Advantech\Service\SUSICentralManager"

                    /// <summary>
                    /// Full path opened by every accessor of the class below. Initialize also opens
                    /// it before creating the BootCounter and RunTimer children.
                    /// </summary>
                    public const string PathKeyCentralManager = @"SOFTWARE\Advantech\Service\SUSICentralManager";

                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Service\SUSICentralManager" (Value: Installed, Version, LuxTimerRunning)
                    /// </summary>
                    public static class SUSICentralManager
                    {
                        /// <summary>
                        /// Third flag on the central-manager key. Initialize writes false here,
                        /// next to Installed and Version.
                        /// </summary>
                        public const string ValLuxTimerRunning = @"LuxTimerRunning";

                        /// <summary>
                        /// Child key names. Initialize creates them on the central-manager handle
                        /// before writing their own values.
                        /// </summary>
                        public const string KeyBootCounter = @"BootCounter";        // Registry Sub Key: "SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter"
                        public const string KeyRunTimer = @"RunTimer";        // Registry Sub Key: "SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer"

                        /// <summary>
                        /// Full paths read by the BootCounter and RunTimer classes.
                        /// </summary>
                        public const string PathKeyBootCounter = @"SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter";
                        public const string PathKeyRunTimer = @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer";

                        /// PathKey: "SOFTWARE\Advantech\Service\SUSICentralManager" 
                        public static bool Installed
                        {
                            // Reads Installed on the central-manager key; a missing value reads
                            // false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed on the central-manager key as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Service\SUSICentralManager" 
                        public static string Version
                        {
                            // Reads the Version text: "" when missing, "-" when the key cannot be
                            // opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text on the central-manager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager"
                        public static bool LuxTimerRunning
                        {
                            // Reads the LuxTimerRunning flag on the central-manager key, which
                            // Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValLuxTimerRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValLuxTimerRunning, ex);
                                    return false;
                                }
                            }
                            // Writes LuxTimerRunning as "True" or "False" text. Nothing here
                            // starts or stops anything; the flag is only stored.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyCentralManager, true);
                                    RegHKLM.Reg.SetValue(ValLuxTimerRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyCentralManager, ValLuxTimerRunning, ex);
                                }
                            }
                        }

                        /// <summary>
                        /// Registry Key: "SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter" (Value: Enabled, Count)
                        /// </summary>
                        public static class BootCounter
                        {
                            /// <summary>
                            /// Value names on the BootCounter key. Initialize writes false to
                            /// Enabled and the integer 0 to Count.
                            /// </summary>
                            public const string ValEnabled = @"Enabled";
                            public const string ValCount = @"Count";

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter" 
                            public static bool Enabled
                            {
                                // Reads Enabled with the same fallbacks as the other flags.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBootCounter, false);
                                        return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValEnabled));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyBootCounter, ValEnabled, ex);
                                        return false;
                                    }
                                }
                                // Writes Enabled as text on the BootCounter key.
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBootCounter, true);
                                        RegHKLM.Reg.SetValue(ValEnabled, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyBootCounter, ValEnabled, ex);
                                    }
                                }
                            }

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter" 
                            public static uint Count
                            {
                                // Convert.ToUInt32 accepts either a DWORD number, as Initialize
                                // writes (int 0), or decimal text, as the setter writes. A missing
                                // value gives 0 without a dialog. Text that is negative, too large
                                // or not a number throws and returns uint.MaxValue after the
                                // dialog.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBootCounter, false);
                                        return Convert.ToUInt32(RegHKLM.Reg.GetValue(ValCount));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyBootCounter, ValCount, ex);
                                        // 4294967295 serves as the failure marker, so a caller can
                                        // spot a failed read by comparing with uint.MaxValue.
                                        return uint.MaxValue;
                                    }
                                }
                                // SetValue infers a DWORD only for an int, so a uint is stored as
                                // its decimal text; for example, 5 is stored as "5". The getter
                                // parses either form back.
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBootCounter, true);
                                        RegHKLM.Reg.SetValue(ValCount, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyBootCounter, ValCount, ex);
                                    }
                                }
                            }

                        }

                        /// <summary>
                        /// Registry Key: @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer" (Value: AutoRun, Running, ContinualRunTime, TotalRunTime)
                        /// </summary>
                        public static class RunTimer
                        {
                            /// <summary>
                            /// Value names on the RunTimer key. Initialize writes false to AutoRun
                            /// and Running and the integer 0 to both run-time counters.
                            /// </summary>
                            public const string ValAutoRun = @"AutoRun";
                            public const string ValRunning = @"Running";
                            public const string ValContinualRunTime = @"ContinualRunTime";
                            public const string ValTotalRunTime = @"TotalRunTime";

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer" 
                            public static bool AutoRun
                            {
                                // Reads AutoRun on the RunTimer key. Unlike the Utility Autorun
                                // setters, nothing in this class touches the per-user Run key.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, false);
                                        return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValAutoRun));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValAutoRun, ex);
                                        return false;
                                    }
                                }
                                // Writes AutoRun as "True" or "False" text, on this key only.
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, true);
                                        RegHKLM.Reg.SetValue(ValAutoRun, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValAutoRun, ex);
                                    }
                                }
                            }

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer" 
                            public static bool Running
                            {
                                // Reads the Running flag; a missing value reads false without a
                                // dialog.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, false);
                                        return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValRunning, ex);
                                        return false;
                                    }
                                }
                                // Writes Running as text.
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, true);
                                        RegHKLM.Reg.SetValue(ValRunning, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValRunning, ex);
                                    }
                                }
                            }

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer" 
                            public static uint ContinualRunTime
                            {
                                // Reads ContinualRunTime with the same number rules as
                                // BootCounter.Count: a DWORD or decimal text is accepted, a
                                // missing value reads 0, and a failure reads uint.MaxValue.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, false);
                                        return Convert.ToUInt32(RegHKLM.Reg.GetValue(ValContinualRunTime));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValContinualRunTime, ex);
                                        return uint.MaxValue;
                                    }
                                }
                                // Stores the count as decimal text; for example, 3600 is stored as
                                // "3600".
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, true);
                                        RegHKLM.Reg.SetValue(ValContinualRunTime, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValContinualRunTime, ex);
                                    }
                                }
                            }

                            /// PathKey: @"SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer" 
                            public static uint TotalRunTime
                            {
                                // Reads TotalRunTime with the same rules as ContinualRunTime.
                                // After Initialize it reads 0 from the DWORD written there.
                                get
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, false);
                                        return Convert.ToUInt32(RegHKLM.Reg.GetValue(ValTotalRunTime));
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValTotalRunTime, ex);
                                        return uint.MaxValue;
                                    }
                                }
                                // Writes TotalRunTime as decimal text; a failed write keeps the
                                // previous value.
                                set
                                {
                                    try
                                    {
                                        RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyRunTimer, true);
                                        RegHKLM.Reg.SetValue(ValTotalRunTime, value);
                                    }
                                    catch (Exception ex)
                                    {
                                        ShowException(PathKeyRunTimer, ValTotalRunTime, ex);
                                    }
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\Utility"
                /// </summary>
                public static class Utility
                {
                    /// <summary>
                    /// Single-bit IDs (1, 2, 4, 8, 16), so they can be OR-ed into one mask. For
                    /// example, ControlManager | PowerManager is 0x05, and mask &amp; 0x04 being
                    /// non-zero finds PowerManager. Each utility class republishes its bit as ID.
                    /// </summary>
                    public const int ID_CONTROL_MANAGER = 0x01;
                    public const int ID_HOTKEY_MANAGER = 0x02;
                    public const int ID_POWER_MANAGER = 0x04;
                    public const int ID_BRIGHT_MANAGER = 0x08;
                    public const int ID_EPLATFORM_FLASH = 0x10;

                    /// <summary>
                    /// Value names shared by the five utility keys. Not every utility uses every
                    /// name; for example, Initialize writes Autorun only for HotkeyManager and
                    /// BrightnessManager.
                    /// </summary>
                    public const string ValSupport = @"Support";
                    public const string ValInstalled = @"Installed";
                    public const string ValAutorun = @"Autorun";
                    public const string ValVersion = @"Version";
                    public const string ValRunning = @"Running";

                    /// <summary>
                    /// Relative names that Initialize creates under the Utility key.
                    /// KeyHotkeyManager also serves as the Run entry name passed to SetAutoRun. The
                    /// text in KeyBrightManager is "BrightnessManager", which differs from the
                    /// constant's name.
                    /// </summary>
                    public const string KeyControlManager = @"ControlManager";      // Registry Sub Key: "SOFTWARE\Advantech\Utility\ControlManager"
                    public const string KeyHotkeyManager = @"HotkeyManager";      // Registry Sub Key: "SOFTWARE\Advantech\Utility\HotkeyManager"
                    public const string KeyPowerManager = @"PowerManager";      // Registry Sub Key: "SOFTWARE\Advantech\Utility\PowerManager"
                    public const string KeyBrightManager = @"BrightnessManager";  // Registry Sub Key: "SOFTWARE\Advantech\Utility\BrightnessManager"
                    public const string KeyEPlatformFlash = @"EPlatformFlash";   // Registry Sub Key: "SOFTWARE\Advantech\Utility\EPlatformFlash"
                    /// <summary>
                    /// Name of the child key that Initialize creates under each of the five utility
                    /// keys. The Config paths are built by joining a PathKey* path, a backslash and
                    /// this name.
                    /// </summary>
                    public const string KeyConfig = @"Config";               // Registry Sub Key: @"(Key Name)\Config" 

                    /// <summary>
                    /// Path of the Run key. SetAutoRun opens it under Registry.CurrentUser, not
                    /// under HKLM; registry names ignore case, so the "Software" spelling still
                    /// matches.
                    /// </summary>
                    public const string PathKeyAutorun = @"Software\Microsoft\Windows\CurrentVersion\Run";
                    /// <summary>
                    /// Full HKLM paths, one per utility key.
                    /// </summary>
                    public const string PathKeyControlManager = @"SOFTWARE\Advantech\Utility\ControlManager";
                    public const string PathKeyHotkeyManager = @"SOFTWARE\Advantech\Utility\HotkeyManager";
                    public const string PathKeyPowerManager = @"SOFTWARE\Advantech\Utility\PowerManager";
                    public const string PathKeyBrightManager = @"SOFTWARE\Advantech\Utility\BrightnessManager";
                    public const string PathKeyEPlatformFlash = @"SOFTWARE\Advantech\Utility\EPlatformFlash";


                    #region Helper
                    /// <summary>
                    /// Adds or removes the Run value named UtilName in the current user's hive.
                    /// When autorun is true it writes ExePath as that value with no try block, so
                    /// an error passes up to the caller, whose catch reports it through
                    /// ShowException. When autorun is false the delete is wrapped, so failures such
                    /// as a missing Run key show this method's own dialog instead.
                    /// </summary>
                    private static void SetAutoRun(bool autorun, string UtilName, string ExePath)
                    {
                        if (autorun)
                        {
                            // The Run key is opened for writing on each call. If it is missing,
                            // the handle is null and SetValue throws up to the caller.
                            RegHKLM.Reg = Registry.CurrentUser.OpenSubKey(PathKeyAutorun, true);
                            RegHKLM.Reg.SetValue(UtilName, ExePath);
                        }
                        else
                        {
                            // The handle is obtained outside the try block, but a null handle
                            // fails only at DeleteValue, which is inside it.
                            RegHKLM.Reg = Registry.CurrentUser.OpenSubKey(PathKeyAutorun, true);
                            try
                            {
                                // A Run entry that is not there is nothing to remove.
                                RegHKLM.Reg.DeleteValue(UtilName, false);
                            }
                            catch (Exception ex)
                            {
                                // Reports the utility name and the exception text. The caller has
                                // already written its HKLM Autorun flag before calling, so that
                                // flag stays as written.
                                MessageBox.Show("SetAutoRun - Cancel " + UtilName + " autorun failed (exception:" + ex.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    #endregion /Helper



                    /// <summary>
                    /// Utility "Control Manager"
                    /// Registry Key: "SOFTWARE\Advantech\Utility\ControlManager" (Value: Support, Installed, Version, Running)
                    /// </summary>
                    public static class ControlManager
                    {
                        /// <summary>
                        /// Republishes this utility's single-bit ID for mask tests.
                        /// </summary>
                        public const int ID = ID_CONTROL_MANAGER;

                        /// PathKey: "SOFTWARE\Advantech\Utility\ControlManager"
                        public static bool Support
                        {
                            // Reads Support on the ControlManager key; Initialize writes true
                            // here.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValSupport, ex);
                                    return false;
                                }
                            }
                            // Writes Support as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, true);
                                    RegHKLM.Reg.SetValue(ValSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\ControlManager"
                        public static bool Installed
                        {
                            // Reads Installed, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed as text on the ControlManager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\ControlManager"
                        public static string Version
                        {
                            // Reads the Version text: "" when the value is missing, "-" on failure
                            // or when Initialize's value was never replaced.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text as given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\ControlManager"
                        public static bool Running
                        {
                            // Reads Running, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValRunning, ex);
                                    return false;
                                }
                            }
                            // Writes Running as text. Only the stored flag changes.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyControlManager, true);
                                    RegHKLM.Reg.SetValue(ValRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyControlManager, ValRunning, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Utility "Hotkey Manager"
                    /// Registry Key: "SOFTWARE\Advantech\Utility\HotkeyManager" (Value: Support, Installed, Autorun, Version, Running)
                    /// </summary>
                    public static class HotkeyManager
                    {
                        /// <summary>
                        /// Republishes this utility's single-bit ID (0x02) for mask tests.
                        /// </summary>
                        public const int ID = ID_HOTKEY_MANAGER;

                        /// PathKey: "SOFTWARE\Advantech\Utility\HotkeyManager"
                        public static bool Support
                        {
                            // Reads Support on the HotkeyManager key; Initialize writes true here.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValSupport, ex);
                                    return false;
                                }
                            }
                            // Writes Support as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, true);
                                    RegHKLM.Reg.SetValue(ValSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\HotkeyManager"
                        public static bool Installed
                        {
                            // Reads Installed; a missing value reads false without a dialog.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed as text on the HotkeyManager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\HotkeyManager"
                        public static bool Autorun
                        {
                            // Reads only the HKLM Autorun flag. It does not look at whether a Run
                            // entry exists for the current user.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValAutorun));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValAutorun, ex);
                                    return false;
                                }
                            }
                            // Two writes in order: first the HKLM flag, then the per-user Run
                            // entry through SetAutoRun. If the first write fails, the catch skips
                            // the second. If SetAutoRun throws, the flag keeps its new value and
                            // the dialog names the HKLM value.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, true);
                                    RegHKLM.Reg.SetValue(ValAutorun, value);
                                    // The Run entry's name is the key name in KeyHotkeyManager and
                                    // its data is UtilPath.HotkeyManager; turning autorun off
                                    // deletes the entry with that name.
                                    SetAutoRun(value, KeyHotkeyManager, UtilPath.HotkeyManager);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValAutorun, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\HotkeyManager"
                        public static string Version
                        {
                            // Reads the Version text with the usual "" and "-" cases.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text on the HotkeyManager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\HotkeyManager"
                        public static bool Running
                        {
                            // Reads Running, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValRunning, ex);
                                    return false;
                                }
                            }
                            // Writes Running as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHotkeyManager, true);
                                    RegHKLM.Reg.SetValue(ValRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHotkeyManager, ValRunning, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Utility Config "Power Manager"
                    /// Registry Key: "SOFTWARE\Advantech\Utility\PowerManager" (Value: Support, Installed, Version, Running)
                    /// </summary>
                    public static class PowerManager
                    {
                        /// <summary>
                        /// Republishes this utility's single-bit ID (0x04) for mask tests.
                        /// </summary>
                        public const int ID = ID_POWER_MANAGER;

                        /// PathKey: "SOFTWARE\Advantech\Utility\PowerManager"
                        public static bool Support
                        {
                            // Reads Support on the PowerManager key; Initialize writes true here.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValSupport, ex);
                                    return false;
                                }
                            }
                            // Writes Support as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, true);
                                    RegHKLM.Reg.SetValue(ValSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\PowerManager"
                        public static bool Installed
                        {
                            // Reads Installed, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed as text on the PowerManager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\PowerManager"
                        public static string Version
                        {
                            // Reads the Version text: "" when missing, "-" when the key cannot be
                            // opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text as given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\PowerManager"
                        public static bool Running
                        {
                            // Reads Running on the PowerManager key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValRunning, ex);
                                    return false;
                                }
                            }
                            // Writes Running as "True" or "False" text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyPowerManager, true);
                                    RegHKLM.Reg.SetValue(ValRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyPowerManager, ValRunning, ex);
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Same layout as the other utility classes, with an Autorun flag added.
                    /// Initialize writes false to Support here and creates a Config child holding
                    /// ActiveConfiguration.
                    /// </summary>
                    public static class BrightnessManager
                    {
                        /// <summary>
                        /// Republishes this utility's single-bit ID (0x08) for mask tests.
                        /// </summary>
                        public const int ID = ID_BRIGHT_MANAGER;

                        /// PathKey: "SOFTWARE\Advantech\Utility\BrightnessManager"
                        public static bool Support
                        {
                            // Reads Support on the BrightnessManager key, which Initialize sets to
                            // false, unlike the three utilities before it.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValSupport, ex);
                                    return false;
                                }
                            }
                            // Writes Support as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, true);
                                    RegHKLM.Reg.SetValue(ValSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\BrightnessManager"
                        public static bool Installed
                        {
                            // Reads Installed, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed as text on the BrightnessManager key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\BrightnessManager"
                        public static bool Autorun
                        {
                            // Reads the HKLM Autorun flag on the BrightnessManager key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValAutorun));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValAutorun, ex);
                                    return false;
                                }
                            }
                            // Writes only the HKLM flag. Unlike HotkeyManager.Autorun it does not
                            // call SetAutoRun, so no Run entry is added or removed.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, true);
                                    RegHKLM.Reg.SetValue(ValAutorun, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValAutorun, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\BrightnessManager"
                        public static string Version
                        {
                            // Reads the Version text with the usual "" and "-" cases.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\BrightnessManager"
                        public static bool Running
                        {
                            // Reads Running on the BrightnessManager key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValRunning, ex);
                                    return false;
                                }
                            }
                            // Writes Running as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyBrightManager, true);
                                    RegHKLM.Reg.SetValue(ValRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyBrightManager, ValRunning, ex);
                                }
                            }
                        }
                    }



                    /// <summary>
                    /// Registry Key: "SOFTWARE\Advantech\Utility\EPlatformFlash" (Value: Support, Installed, Version, Running)
                    /// </summary>
                    public static class EPlatformFlash
                    {
                        /// <summary>
                        /// Republishes this utility's single-bit ID (0x10) for mask tests.
                        /// </summary>
                        public const int ID = ID_EPLATFORM_FLASH;

                        /// PathKey: "SOFTWARE\Advantech\Utility\EPlatformFlash"
                        public static bool Support
                        {
                            // Reads Support on the EPlatformFlash key; Initialize writes false
                            // here.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValSupport));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValSupport, ex);
                                    return false;
                                }
                            }
                            // Writes Support as text.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, true);
                                    RegHKLM.Reg.SetValue(ValSupport, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValSupport, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\EPlatformFlash"
                        public static bool Installed
                        {
                            // Reads Installed, which Initialize sets to false.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValInstalled));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValInstalled, ex);
                                    return false;
                                }
                            }
                            // Writes Installed as text on the EPlatformFlash key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, true);
                                    RegHKLM.Reg.SetValue(ValInstalled, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValInstalled, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\EPlatformFlash"
                        public static string Version
                        {
                            // Reads the Version text: "" when missing, "-" on failure.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValVersion));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValVersion, ex);
                                    return "-";
                                }
                            }
                            // Writes the Version text as given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, true);
                                    RegHKLM.Reg.SetValue(ValVersion, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValVersion, ex);
                                }
                            }
                        }

                        /// PathKey: "SOFTWARE\Advantech\Utility\EPlatformFlash"
                        public static bool Running
                        {
                            // Reads Running on the EPlatformFlash key.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValRunning));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValRunning, ex);
                                    return false;
                                }
                            }
                            // Writes Running as "True" or "False" text. The Rat value in this
                            // key's Config child is handled by Tag, not by this class.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyEPlatformFlash, true);
                                    RegHKLM.Reg.SetValue(ValRunning, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyEPlatformFlash, ValRunning, ex);
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Registry Key: "SOFTWARE\Advantech\HardwareInfo"
                /// </summary>
                public static class HardwareInfo
                {
                    /// <summary>
                    /// Fallback for the three brightness numbers, and also the value Initialize
                    /// writes to them, so -1 means either never set or read failed.
                    /// </summary>
                    public const int INVALID = -1;

                    /// <summary>
                    /// Value names on the HardwareInfo key. Initialize writes "-" to the two texts
                    /// and false to the flags.
                    /// </summary>
                    public const string ValPlatformName = @"PlatformName";
                    public const string ValBIOSVersion = @"BIOSVersion";
                    public const string ValIntegratedBIOSBridge = @"IntegratedBIOSBridge";
                    public const string ValThrottling = @"Throttling";

                    /// <summary>
                    /// The flag is read by Brightness.BrightnessControl and the three numbers by
                    /// Max, Min and Step. All four live on the HardwareInfo key itself, even though
                    /// they sit in a nested class.
                    /// </summary>
                    public const string ValVGAControl = @"VGAControl";
                    public const string ValBrightnessControl = @"BrightnessControl";
                    public const string ValBrightnessMax = @"BrightnessMax";
                    public const string ValBrightnessMin = @"BrightnessMin";
                    public const string ValBrightnessStep = @"BrightnessStep";

                    /// <summary>
                    /// Flag read by LitSensor; Initialize sets it to false.
                    /// </summary>
                    public const string ValLitSensor = @"LitSensor";

                    /// <summary>
                    /// Holds one of the SMBus class's sz* texts. Initialize writes "-", which
                    /// equals szNONE.
                    /// </summary>
                    public const string ValSMBusType = @"SMBusType";

                    /// <summary>
                    /// Read by BIOSUpdate; Initialize sets it to false.
                    /// </summary>
                    public const string ValBIOSUpdate = @"BIOSUpdate";

                    /// Platform's name
                    public static string PlatformName
                    {
                        // Reads PlatformName as text: "" when missing, "-" after a failed read,
                        // which matches the value Initialize writes.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToString(RegHKLM.Reg.GetValue(ValPlatformName));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValPlatformName, ex);
                                return "-";
                            }
                        }
                        // Writes the platform name as given; a null value is caught and reported.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValPlatformName, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValPlatformName, ex);
                            }
                        }
                    }

                    /// BIOS Version
                    public static string BIOSVersion
                    {
                        // Reads BIOSVersion as text with the same "" and "-" cases.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToString(RegHKLM.Reg.GetValue(ValBIOSVersion));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValBIOSVersion, ex);
                                return "-";
                            }
                        }
                        // Writes BIOSVersion text as given.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValBIOSVersion, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValBIOSVersion, ex);
                            }
                        }
                    }

                    /// True: the platform is off-board BIOS bridge
                    public static bool IntegratedBIOSBridge
                    {
                        // Reads the IntegratedBIOSBridge flag. This code does not tie it to the
                        // Type text on the interface key.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValIntegratedBIOSBridge));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValIntegratedBIOSBridge, ex);
                                return false;
                            }
                        }
                        // Writes IntegratedBIOSBridge as "True" or "False" text.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValIntegratedBIOSBridge, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValIntegratedBIOSBridge, ex);
                            }
                        }
                    }

                    /// True: the platform support Throttling feature
                    public static bool Throttling
                    {
                        // Reads the Throttling flag; a missing value reads false without a dialog.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValThrottling));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValThrottling, ex);
                                return false;
                            }
                        }
                        // Writes Throttling as text.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValThrottling, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValThrottling, ex);
                            }
                        }
                    }

                    /// True: if the platform EEPROM can store VGA parameters.
                    public static bool VGAControl
                    {
                        // Reads the VGAControl flag, which Initialize sets to false.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValVGAControl));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValVGAControl, ex);
                                return false;
                            }
                        }
                        // Writes VGAControl as text.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValVGAControl, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValVGAControl, ex);
                            }
                        }
                    }

                    /// True: the platform use ambient light sensor device to control VGA brightness.
                    public static bool LitSensor
                    {
                        // Reads the LitSensor flag with the shared flag rules.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValLitSensor));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValLitSensor, ex);
                                return false;
                            }
                        }
                        // Writes LitSensor as text.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValLitSensor, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValLitSensor, ex);
                            }
                        }
                    }

                    /// <summary>
                    /// Flag stored under the BIOSUpdate value of the HardwareInfo key. Initialize
                    /// sets it to false, and it is read and written with the same rules as the
                    /// other flags here.
                    /// </summary>
                    public static bool BIOSUpdate
                    {
                        // Missing value reads false; unparseable text reads false after a dialog.
                        get
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValBIOSUpdate));
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValBIOSUpdate, ex);
                                return false;
                            }
                        }
                        // Writes BIOSUpdate as "True" or "False" text.
                        set
                        {
                            try
                            {
                                RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                RegHKLM.Reg.SetValue(ValBIOSUpdate, value);
                            }
                            catch (Exception ex)
                            {
                                ShowException(PathKeyHardwareInfo, ValBIOSUpdate, ex);
                            }
                        }
                    }

                    /// <summary>
                    /// VGA brightness
                    /// </summary>
                    public static class Brightness
                    {
                        /// True: if the VGA brightness is controllable.
                        public static bool BrightnessControl
                        {
                            // Reads the BrightnessControl flag from the HardwareInfo key itself;
                            // no separate brightness key is opened.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    return Convert.ToBoolean(RegHKLM.Reg.GetValue(ValBrightnessControl));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessControl, ex);
                                    return false;
                                }
                            }
                            // Writes BrightnessControl as text on the HardwareInfo key.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    RegHKLM.Reg.SetValue(ValBrightnessControl, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessControl, ex);
                                }
                            }
                        }

                        /// VGA Brightness maximum
                        public static int Max
                        {
                            // Convert.ToInt32 reads the DWORD that Initialize writes (-1) or that
                            // the setter writes. A missing value gives 0 without a dialog, so 0
                            // indicates a deleted value while -1 indicates a value never set.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    return Convert.ToInt32(RegHKLM.Reg.GetValue(ValBrightnessMax));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessMax, ex);
                                    // Returns INVALID (-1) on failure, the same number Initialize
                                    // writes, so callers test for -1 to learn that no maximum is
                                    // known.
                                    return INVALID;
                                }
                            }
                            // An int is stored as a DWORD, so the number round-trips; for example,
                            // Max = 100 stores DWORD 100. Nothing checks it against Min or Step.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    RegHKLM.Reg.SetValue(ValBrightnessMax, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessMax, ex);
                                }
                            }
                        }

                        /// VGA Brightness minimum
                        public static int Min
                        {
                            // Reads the minimum with the same rules as Max: a DWORD or numeric
                            // text is accepted, a missing value reads 0, and a failure reads -1.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    return Convert.ToInt32(RegHKLM.Reg.GetValue(ValBrightnessMin));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessMin, ex);
                                    return INVALID;
                                }
                            }
                            // Stores the minimum as a DWORD; nothing here checks that it stays at
                            // or below Max.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    RegHKLM.Reg.SetValue(ValBrightnessMin, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessMin, ex);
                                }
                            }
                        }

                        /// VGA Brightness step
                        public static int Step
                        {
                            // Reads the step with the same rules as Max and Min.
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    return Convert.ToInt32(RegHKLM.Reg.GetValue(ValBrightnessStep));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessStep, ex);
                                    return INVALID;
                                }
                            }
                            // Stores the step as a DWORD; a zero or negative step is written as
                            // given.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    RegHKLM.Reg.SetValue(ValBrightnessStep, value);
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValBrightnessStep, ex);
                                }
                            }
                        }
                    }

                    /// Description for SMBUS controller
                    public static class SMBus
                    {
                        /// <summary>
                        /// INVALID is returned for unknown text. NONE covers the no-controller case
                        /// and, unlike in SUSIInterface.TypeID, is also the result of a failed
                        /// read.
                        /// </summary>
                        public const int INVALID = -1;
                        public const int NONE = 0;
                        public const int INTEL = 1;
                        public const int VIA = 2;
                        public const int AMD = 3;

                        /// <summary>
                        /// Stored texts, compared exactly and case-sensitively. szNONE equals the
                        /// "-" that Initialize writes.
                        /// </summary>
                        public const string szNONE = "-";
                        public const string szINTEL = "Intel";
                        public const string szVIA = "VIA";
                        public const string szAMD = "AMD";

                        /// <summary>
                        /// Numeric view of SMBusType. For example, "-" reads as NONE (0), and a
                        /// missing value reads as "" and gives INVALID (-1).
                        /// </summary>
                        public static int TypeID
                        {
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    // Same mapping pattern as SUSIInterface.TypeID, but over four
                                    // names.
                                    switch (Convert.ToString(RegHKLM.Reg.GetValue(ValSMBusType)))
                                    {
                                        case szNONE:
                                            return NONE;
                                        case szINTEL:
                                            return INTEL;
                                        case szVIA:
                                            return VIA;
                                        case szAMD:
                                            return AMD;
                                        default:
                                            return INVALID;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValSMBusType, ex);
                                    // On an exception this returns NONE (0), not INVALID, so the
                                    // number alone cannot tell a machine with no controller from
                                    // an unreadable key.
                                    return NONE;
                                }
                            }
                            // Reverse mapping. Unknown IDs, including INVALID, write nothing and
                            // raise no dialog.
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    string typeName;
                                    switch (value)
                                    {
                                        case NONE:
                                            typeName = szNONE;
                                            break;
                                        case INTEL:
                                            typeName = szINTEL;
                                            break;
                                        case VIA:
                                            typeName = szVIA;
                                            break;
                                        case AMD:
                                            typeName = szAMD;
                                            break;
                                        default:
                                            // "" marks no mapping; szNONE is "-", so NONE is still
                                            // written.
                                            typeName = "";
                                            break;
                                    }
                                    if (typeName != "")
                                    {
                                        RegHKLM.Reg.SetValue(ValSMBusType, typeName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValSMBusType, ex);
                                }
                            }
                        }

                        /// <summary>
                        /// Raw text view of SMBusType: "" when the value is missing, szNONE when
                        /// the key cannot be opened.
                        /// </summary>
                        public static string TypeName
                        {
                            get
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, false);
                                    return Convert.ToString(RegHKLM.Reg.GetValue(ValSMBusType));
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValSMBusType, ex);
                                    return szNONE;
                                }
                            }
                            set
                            {
                                try
                                {
                                    RegHKLM.Reg = Registry.LocalMachine.OpenSubKey(PathKeyHardwareInfo, true);
                                    // Only the four sz* texts are written; any other text, or
                                    // null, is ignored silently.
                                    switch (value)
                                    {
                                        case szNONE:
                                        case szINTEL:
                                        case szVIA:
                                        case szAMD:
                                            RegHKLM.Reg.SetValue(ValSMBusType, value);
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ShowException(PathKeyHardwareInfo, ValSMBusType, ex);
                                }
                            }
                        }
                    }
                }

            }
        }
        #endregion //Key & Value


        #region SUSI Deployment

        /// <summary>
        /// Texts equal to the Utility.Val* value names (Support, Installed, Autorun, Version,
        /// Running), private to RegHKLM.
        /// </summary>
        private const string szSUPPORT = @"Support";
        private const string szINSTALLED = @"Installed";
        private const string szAUTORUN = @"Autorun";
        private const string szVERSION = @"Version";
        private const string szRUNNING = @"Running";

        /// <summary>
        /// Name of the HKLM child that Clear and Initialize open for writing as the parent of the
        /// root key.
        /// </summary>
        public const string KeySOFTWARE = @"SOFTWARE";         // Registry Key: "SOFTWARE"
        public const string PathKeySOFTWARE = @"SOFTWARE";

        /// <summary>
        /// Single handle shared by every accessor and routine in this file. Each one assigns a
        /// fresh OpenSubKey result before use, so none depends on what an earlier call left here.
        /// </summary>
        private static Microsoft.Win32.RegistryKey Reg;

        /// <summary>
        /// Use this method to wipe out the HKLM\SOFTWARE\Advantech entries.
        /// </summary>
        public static void Clear()
        {
            /// Goal: Use this method to wipe out the HKLM\SOFTWARE\Advantech entries.
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(KeySOFTWARE, true);
            // CreateSubKey first makes sure the key exists, because DeleteSubKeyTree with a name
            // throws when that subkey is missing; this lets Clear run on a machine that was never
            // initialized. Opening SOFTWARE for writing needs rights to HKLM, and no exception is
            // caught in this method.
            Reg.CreateSubKey(SOFTWARE.KeyAdvantech);
            // Removes the root key with all of its child keys and values, KeyInitialized included,
            // so the next Initialize runs every step.
            Reg.DeleteSubKeyTree(SOFTWARE.KeyAdvantech);
        }

        /// <summary>
        /// Goal: Use this method to initialize the registry hierarchy required by SUSI
        /// </summary>
        public static void Initialize()
        {
            /// SOFTWARE
            ///     |- Advantech
            ///     |   |- SUSIInterface            
            ///     |   |- Library
            ///     |   |- Driver 
            ///     |   |- Service
            ///     |   |- Utility 
            ///     |   |- HardwareInfo 


            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(KeySOFTWARE, true);
            // Has to run before the next OpenSubKey, which would otherwise return null on a first
            // run and make the calls after it throw.
            Reg.CreateSubKey(SOFTWARE.KeyAdvantech);

            /// [HKLM\SOFTWARE\Advantech]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.PathKeyAdvantech, true);
            // A missing value or empty text becomes false, so the gate test below never sees null.
            // Existing text, even "False", is left as it is.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.ValKeyInitialized)) == "") Reg.SetValue(SOFTWARE.Advantech.ValKeyInitialized, false);
            // Gate: once an earlier run has finished and stored true, Initialize stops here and
            // checks none of the child values again. Text that is not a boolean throws
            // FormatException out of Initialize, since nothing in this method catches.
            if (Convert.ToBoolean(Reg.GetValue(SOFTWARE.Advantech.ValKeyInitialized))) return;

            // Each value-writing line follows one rule. Convert.ToString yields "" for a missing
            // value, so only missing or empty values get a default, while values holding data are
            // kept, including a DWORD 0 read as "0". A run that stopped partway can therefore be
            // repeated without overwriting data.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.ValSystemProbed)) == "") Reg.SetValue(SOFTWARE.Advantech.ValSystemProbed, false);
            // The text "-" matches the fallback that the install-path getter returns.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.ValSUSIInstallPath)) == "") Reg.SetValue(SOFTWARE.Advantech.ValSUSIInstallPath, "-");
            // The only root flag that Initialize sets to true.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.ValAdvantechPlatform)) == "") Reg.SetValue(SOFTWARE.Advantech.ValAdvantechPlatform, true);
            // The six child keys are created before any of them is opened below; CreateSubKey on
            // an existing key just opens it.
            Reg.CreateSubKey(SOFTWARE.Advantech.KeySUSIInterface);
            Reg.CreateSubKey(SOFTWARE.Advantech.KeyLibrary);
            Reg.CreateSubKey(SOFTWARE.Advantech.KeyDriver);
            Reg.CreateSubKey(SOFTWARE.Advantech.KeyService);
            Reg.CreateSubKey(SOFTWARE.Advantech.KeyUtility);
            Reg.CreateSubKey(SOFTWARE.Advantech.KeyHardwareInfo);

            /// [HKLM\SOFTWARE\Advantech\SUSIInterface]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeySUSIInterface, true);
            // Sets Type to szABSENT, so TypeID reads ABSENT, and the six support flags below to
            // false, stored as "False" text.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValType)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValType, SOFTWARE.Advantech.SUSIInterface.szABSENT);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValWDTSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValWDTSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValGPIOSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValGPIOSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValSMBusSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValSMBusSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValIICSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValIICSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValVCSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValVCSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.SUSIInterface.ValHWMSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.SUSIInterface.ValHWMSupport, false);

            /// [HKLM\SOFTWARE\Advantech\Library]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeyLibrary, true);
            // Creates the library child before its full path is opened on the next step.
            Reg.CreateSubKey(SOFTWARE.Advantech.Library.KeySusiDll);

            /// [HKLM\SOFTWARE\Advantech\Library\SusiDll]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Library.PathKeySusiDll, true);
            // Installed becomes "False" and Version "-", the same pair written on every driver
            // subkey below.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Library.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Library.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Library.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Library.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeyDriver, true);
            // All eight driver subkeys exist before the eight blocks below open them by full path.
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyCORE);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyWDT);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyGPIO);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeySMBus);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyIIC);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyVC);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyHWM);
            Reg.CreateSubKey(SOFTWARE.Advantech.Driver.KeyIBB);

            /// [HKLM\SOFTWARE\Advantech\Driver\CORE]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyCORE, true);
            // Each driver block below repeats these two values on its own subkey: false for
            // Installed and "-" for Version.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\WDT]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyWDT, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\GPIO]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyGPIO, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\SMBus]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeySMBus, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\IIC]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyIIC, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\VC]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyVC, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\HWM]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyHWM, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Driver\SUSIBIOS]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Driver.PathKeyIBB, true);
            // The last driver block opens PathKeyIBB, whose registry name differs from the IBB
            // class name.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Driver.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Driver.ValVersion, "-");

            /// [HKLM\SOFTWARE\Advantech\Service]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeyService, true);
            // Creates the central-manager child, which must exist before its full path is opened
            // next.
            Reg.CreateSubKey(SOFTWARE.Advantech.Service.KeySUSICentralManager);

            /// [HKLM\SOFTWARE\Advantech\Service\SUSICentralManager]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Service.PathKeyCentralManager, true);
            // The two children are created on the central-manager handle. The three values written
            // after them go on the central-manager key itself.
            Reg.CreateSubKey(SOFTWARE.Advantech.Service.SUSICentralManager.KeyBootCounter);
            Reg.CreateSubKey(SOFTWARE.Advantech.Service.SUSICentralManager.KeyRunTimer);
            // Uses Service.ValInstalled and Service.ValVersion, the names that the
            // SUSICentralManager accessors read.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.ValLuxTimerRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.ValLuxTimerRunning, false);

            /// [HKLM\SOFTWARE\Advantech\Service\SUSICentralManager\BootCounter]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Service.SUSICentralManager.PathKeyBootCounter, true);
            // Enabled becomes "False" text.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.ValEnabled)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.ValEnabled, false);
            // The int 0 is stored as a DWORD; the Count getter reads it back as 0 through
            // Convert.ToUInt32.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.ValCount)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.BootCounter.ValCount, 0);

            /// [HKLM\SOFTWARE\Advantech\Service\SUSICentralManager\RunTimer]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Service.SUSICentralManager.PathKeyRunTimer, true);
            // AutoRun and Running become "False" text on the RunTimer key.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValAutoRun)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValAutoRun, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValRunning, false);
            // Both run-time counters start as DWORD 0; a later setter call replaces each with
            // decimal text.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValTotalRunTime)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValTotalRunTime, 0);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValContinualRunTime)) == "") Reg.SetValue(SOFTWARE.Advantech.Service.SUSICentralManager.RunTimer.ValContinualRunTime, 0);

            /// [HKLM\SOFTWARE\Advantech\Utility]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeyUtility, true);
            // Creates the five utility keys before any of their blocks below opens them.
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyControlManager);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyHotkeyManager);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyPowerManager);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyBrightManager);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyEPlatformFlash);


            /// [HKLM\SOFTWARE\Advantech\Utility]
            ///     |- ControlManager      "SOFTWARE\Advantech\Utility\ControlManager"
            ///         |- Config          @"SOFTWARE\Advantech\Utility\ControlManager\Config"
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyControlManager, true);
            // Each utility block creates its Config child on the utility handle first, then writes
            // that utility's own values.
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyConfig);
            // Support is set to true for ControlManager, HotkeyManager and PowerManager, and to
            // false for BrightnessManager and EPlatformFlash.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValSupport, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValRunning, false);

            /// [HKLM\SOFTWARE\Advantech\Utility]
            ///     |- HotkeyManager  "SOFTWARE\Advantech\Utility\HotkeyManager"
            ///         |- Config     @"SOFTWARE\Advantech\Utility\HotkeyManager\Config"
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyHotkeyManager, true);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyConfig);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValSupport, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValInstalled, false);
            // Writes only the HKLM Autorun flag; no Run entry is created here.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValAutorun)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValAutorun, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValRunning, false);

            /// [HKLM\SOFTWARE\Advantech\Utility\HotkeyManager\Config]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyHotkeyManager + @"\" + SOFTWARE.Advantech.Utility.KeyConfig, true);
            // Opens the Config child created just above, then sets ListViewColumnLength from
            // Settings.HotkeyManager.DEF_LVCOLLENGTH if it is missing.
            if (Convert.ToString(Reg.GetValue(@"ListViewColumnLength")) == "")
                Reg.SetValue(@"ListViewColumnLength", Settings.HotkeyManager.DEF_LVCOLLENGTH);
            // The default here is itself "", so this test stays true on every run that reaches it
            // and writes the same empty text again.
            if (Convert.ToString(Reg.GetValue(@"GPIOHKPinNum")) == "")
                Reg.SetValue(@"GPIOHKPinNum", "");
            // The int 0 is stored as a DWORD, which reads back as "0", so later runs keep it.
            if (Convert.ToString(Reg.GetValue(@"GPIOHKPinStatus")) == "")
                Reg.SetValue(@"GPIOHKPinStatus", 0);

            /// [HKLM\SOFTWARE\Advantech\Utility]
            ///     |- PowerManager  "SOFTWARE\Advantech\Utility\PowerManager"
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyPowerManager, true);
            // The PowerManager Config child is created, but this method writes no values into it.
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyConfig);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValSupport, true);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValRunning, false);



            /// [HKLM\SOFTWARE\Advantech\Utility]
            ///     |- BrightnessManager  "SOFTWARE\Advantech\Utility\BrightnessManager"
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyBrightManager, true);
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyConfig);
            // BrightnessManager starts with Support false, unlike the three utilities above.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValAutorun)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValAutorun, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValRunning, false);

            /// [HKLM\SOFTWARE\Advantech\Utility\BrightnessManager\Config]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyBrightManager + @"\" + SOFTWARE.Advantech.Utility.KeyConfig, true);
            // The BrightnessManager Config child gets ActiveConfiguration "Default" when that
            // value is missing or empty.
            if (Convert.ToString(Reg.GetValue(@"ActiveConfiguration")) == "")
                Reg.SetValue(@"ActiveConfiguration", "Default");



            /// [HKLM\SOFTWARE\Advantech\Utility]
            ///     |- EPlatformFlash  "SOFTWARE\Advantech\Utility\EPlatformFlash"
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyEPlatformFlash, true);
            // Creates the EPlatformFlash Config child that holds Rat, which Tag opens by the
            // joined path.
            Reg.CreateSubKey(SOFTWARE.Advantech.Utility.KeyConfig);
            // EPlatformFlash also starts with Support false.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValSupport)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValSupport, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValInstalled)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValInstalled, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.Utility.ValRunning)) == "") Reg.SetValue(SOFTWARE.Advantech.Utility.ValRunning, false);

            /// [HKLM\SOFTWARE\Advantech\Utility\EPlatformFlash\Config]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyEPlatformFlash + @"\" + SOFTWARE.Advantech.Utility.KeyConfig, true);
            // Writes Rat only when it is missing or empty, storing the StringToBinString8 form of
            // a fixed ASCII text as eight-digit binary groups; the Tag getter turns it back into
            // text.
            if (Convert.ToString(Reg.GetValue(@"Rat")) == "")
                Reg.SetValue(@"Rat", StringToBinString8("Advantech's Jordan is the writter"));

            /// [HKLM\SOFTWARE\Advantech\HardwareInfo]
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.PathKeyHardwareInfo, true);
            // PlatformName and BIOSVersion start as "-", the same text their getters return on
            // failure.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValPlatformName)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValPlatformName, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBIOSVersion)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBIOSVersion, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValIntegratedBIOSBridge)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValIntegratedBIOSBridge, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValThrottling)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValThrottling, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValVGAControl)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValVGAControl, false);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessControl)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessControl, false);
            // The three brightness numbers start as DWORD -1 (INVALID), which Max, Min and Step
            // read back as -1.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessMax)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessMax, SOFTWARE.Advantech.HardwareInfo.INVALID);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessMin)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessMin, SOFTWARE.Advantech.HardwareInfo.INVALID);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessStep)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBrightnessStep, SOFTWARE.Advantech.HardwareInfo.INVALID);
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValLitSensor)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValLitSensor, false);
            // "-" equals szNONE, so SMBus.TypeID reads NONE after Initialize.
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValSMBusType)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValSMBusType, "-");
            if (Convert.ToString(Reg.GetValue(SOFTWARE.Advantech.HardwareInfo.ValBIOSUpdate)) == "") Reg.SetValue(SOFTWARE.Advantech.HardwareInfo.ValBIOSUpdate, false);

            // Reopens the root key because Reg now points at HardwareInfo. Writing KeyInitialized
            // last means that an exception anywhere above leaves the gate false, so the next call
            // repeats every step.
            Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.PathKeyAdvantech, true);
            Reg.SetValue(SOFTWARE.Advantech.ValKeyInitialized, true);
        }


        /// <summary>
        /// Reads or writes the Config value Rat under the EPlatformFlash key, doing the same
        /// conversion as BinString8ToString and StringToBinString8 inline. Unlike the SOFTWARE
        /// accessors it catches nothing, so a missing key or a non-binary character throws to the
        /// caller.
        /// </summary>
        public static string Tag
        {
            get
            {
                // The key is opened with write access even though the getter only reads, so
                // reading also needs write rights on HKLM.
                Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyEPlatformFlash + @"\" + SOFTWARE.Advantech.Utility.KeyConfig, true);
                // A missing value becomes "", which passes the length test and decodes to "".
                string rat = Convert.ToString(Reg.GetValue(@"Rat"));
                string byteStr = "";
                // Every byte takes exactly eight characters. For example, 20 characters fail this
                // test and return "-" after a dialog.
                if ((rat.Length % 8) != 0)
                {
                    MessageBox.Show("Invalid rat!");
                    return "-";
                }
                // Number of bytes to decode; for example, 24 characters give 3.
                int count = rat.Length / 8;
                byte[] bytes = new byte[count];
                for (int i = 0; i < count; i++)
                {
                    byteStr = rat.Substring(8 * i, 8);
                    // Parses one group as base 2; for example, "01000001" gives 65. A character
                    // other than 0 or 1 throws FormatException, which is not caught here.
                    bytes[i] = Convert.ToByte(byteStr, 2);
                }
                string result;
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                // ASCII decoding maps 65 to "A"; bytes above 127 decode as "?".
                result = encoding.GetString(bytes);
                return result;
            }
            // Builds one eight-digit group per ASCII byte, joins them and writes the result as
            // Rat. A null value throws from GetByteCount before anything is written.
            set
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                int byteCount = asciiEncoding.GetByteCount(value);
                byte[] bytes = asciiEncoding.GetBytes(value);
                string bits = "";
                for (int i = 0; i < byteCount; i++)
                {
                    // Convert.ToString with base 2 omits leading zeros; for example, 5 gives
                    // "101".
                    string byteBits = Convert.ToString(bytes[i], 2);
                    // Pads on the left to eight digits, so "101" becomes "00000101". A byte never
                    // needs more than eight digits, so the loop always ends.
                    while (byteBits.Length != 8)
                        byteBits = "0" + byteBits;
                    bits += byteBits;
                }
                // Replaces Rat with the new bits. If the Config key is missing, the handle is null
                // and SetValue throws to the caller.
                Reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SOFTWARE.Advantech.Utility.PathKeyEPlatformFlash + @"\" + SOFTWARE.Advantech.Utility.KeyConfig, true);
                Reg.SetValue(@"Rat", bits);
            }
        }

        /// <summary>
        /// Turns a string of eight-digit binary groups back into ASCII text. For example,
        /// "0100000101000010" gives the bytes 65 and 66 and returns "AB"; empty input returns "".
        /// </summary>
        public static string BinString8ToString(string bin8Str)
        {
            string byteStr = "";
            // A length that is not a multiple of 8 shows a dialog and returns "-". Callers cannot
            // tell this from a successful decode of "00101101", which also yields "-".
            if ((bin8Str.Length % 8) != 0)
            {
                MessageBox.Show("Invalid bin8Str length!");
                return "-";
            }

            // Number of eight-character groups, which is also the number of bytes decoded.
            int count = bin8Str.Length / 8;
            byte[] bytes = new byte[count];

            for (int i = 0; i < count; i++)
            {
                byteStr = bin8Str.Substring(8 * i, 8);
                // Each group is parsed in base 2. A character other than 0 or 1 throws
                // FormatException out of this method.
                bytes[i] = Convert.ToByte(byteStr, 2);
            }

            string result;
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            // Bytes 0 to 127 become the matching ASCII characters; higher bytes become "?".
            result = encoding.GetString(bytes);
            return result;
        }

        /// <summary>
        /// Inverse of BinString8ToString. For example, "AB" gives the bytes 65 and 66 and returns
        /// "0100000101000010". A character outside ASCII is encoded as "?" (63), giving "00111111",
        /// and a null argument throws ArgumentNullException.
        /// </summary>
        public static string StringToBinString8(string Str)
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            // ASCIIEncoding uses one byte per character, so this count equals the string's length.
            int byteCount = asciiEncoding.GetByteCount(Str);
            byte[] bytes = asciiEncoding.GetBytes(Str);
            string bits = "";
            for (int i = 0; i < byteCount; i++)
            {
                // Binary text of one byte, without leading zeros; for example, 66 gives "1000010".
                string byteBits = Convert.ToString(bytes[i], 2);
                // Pads on the left to exactly eight digits, so "1000010" becomes "01000010".
                while (byteBits.Length != 8)
                    byteBits = "0" + byteBits;
                // Appends the groups in input order, so character i occupies positions 8*i to
                // 8*i+7.
                bits += byteBits;
            }
            // The result is always 8 characters per input character, so passing it to
            // BinString8ToString gives back the input when that input is pure ASCII.
            return bits;
        }

        #endregion //SUSI Deployment

    }
}
