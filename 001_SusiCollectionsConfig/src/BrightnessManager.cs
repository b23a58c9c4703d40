/*
 * Stores brightness-manager settings in the local-machine registry. Static properties read or
 * write single values under PathKeyConfig, and Export/Import copy the whole config key to and from
 * a backup file. Config mirrors one named configuration stored as a subkey of PathKeyConfig; every
 * constructor takes its ID from the shared LastID counter, builds a Detail string of its fields
 * joined by "<*_*>" for list display, and writes itself to the registry. All static accessors
 * reuse the shared Settings.Registry field, so each call replaces the key held there. Accessor
 * failures go to RegHKLM.ShowException and return a fallback, while Config load and save failures
 * go to Dispatcher.Log.
 */
using System;

using Microsoft.Win32;

using System.Runtime.InteropServices;

using System.Windows.Forms;



using Susi.Collections.Win32;

using Susi.Ipc.Messaging;


namespace Susi.Collections.Config
{
    public partial class Settings
    {
        /// <summary>
        /// Holds only static state and constants; per-configuration data lives in the nested Config
        /// objects it creates.
        /// </summary>
        public static class BrightnessManager
        {
            //---------------------------------------------------------
            //       Shared CONSTANT variables
            //---------------------------------------------------------

            /// <summary>
            /// Default file name of the backup file
            /// </summary>
            public const string DEF_FILENAME = "BrightMgr.adv";
            /// <summary>
            /// Filter of the OpenFileDialog and SaveFileDialog components
            /// </summary>
            public const string szDIAG_FILTER = "Configuration Files (*.adv)|*.adv";
            /// <summary>
            /// Header of the backup file
            /// </summary>
            private const string szCFGFILE_HEADER = "Advantech Brightness Manager For Windows XP";

            /// <summary>
            /// Name of value to get from Registry
            /// </summary>
            public const string ValActiveConfiguration = "ActiveConfiguration";
            /// <summary>
            /// Name of value to get from Registry
            /// </summary>
            public const string ValCurrentMode = "CurrentMode";
            /// <summary>
            /// Path - the configuration 
            /// </summary>
            public const string PathKeyConfig = "SOFTWARE\\Advantech\\Utility\\BrightnessManager\\Config";

            /// <summary>
            /// Gives names to the boolean kept in CurrentMode and in each Config's DefaultMode:
            /// false is MANUAL and true is AUTO. Code can then compare a value read from the
            /// registry with MODE.AUTO rather than with a bare true.
            /// </summary>
            public static class MODE
            {
                public const bool MANUAL = false;
                public const bool AUTO = true;
            }

            /// <summary>
            /// Three presets ordered so the slower name carries the larger number (1200 &gt; 800
            /// &gt; 400); FS_MEDIUM has the same value as DEF_SAMPLERATE.
            /// </summary>
            public const int FS_SLOW = 1200;
            public const int FS_MEDIUM = 800;
            public const int FS_FAST = 400;

            /// <summary>
            /// Delete switches ActiveConfiguration back to this name when the configuration being
            /// removed is the active one.
            /// </summary>
            public const string DEF_ACTIVECONFIGURATION = "Default";
            /// <summary>
            /// These defaults feed Default() and the per-value fallbacks in Load. DefaultEmptyCfg
            /// repeats several of them as literal numbers rather than referencing the constants, so
            /// change both places together.
            /// </summary>
            public const int DEF_MANUALINITBRIGHTNESS = 60;
            public const bool DEF_MANUALWINDOWHIDE = false;
            public const int DEF_MANUALHIDEDELAY = 3;
            public const bool DEF_AUTOWINDOWHIDE = false;
            public const int DEF_AUTOHIDEDELAY = 3;
            public const int DEF_SAMPLERATE = 800;
            public const bool DEF_INTERMEDIATEFILTER = true;
            public const bool DEF_TRANSIENTFILTER = true;
            public const bool DEF_MOVINGAVERAGE = true;
            /// <summary>
            /// Eight comma-separated numbers kept as one string; this file stores and passes the
            /// map as text and never splits it.
            /// </summary>
            public const string DEF_AUTOBRIGHTNESSMAP = "30,40,50,60,70,80,90,100";

            /// <summary>
            /// Shared counter for Config IDs. Each constructor copies the current value to ID and
            /// then increments it, so IDs follow creation order from 0 within a process run, and
            /// Delete never lowers the counter.
            /// </summary>
            public static int LastID = 0;
            /// <summary>
            /// Unlike the const defaults, this is read at runtime from the hardware-info flag
            /// LitSensor when the class is first touched. Default(), Load and DefaultEmptyCfg all
            /// use the value captured at that moment.
            /// </summary>
            public static bool DEF_MODE = RegHKLM.SOFTWARE.Advantech.HardwareInfo.LitSensor;
            /// <summary>
            /// Detail tail for a configuration with default values. It begins with the separator so
            /// that Default() can put the name in front. With the name "Night" the result is
            /// "Night&lt;*_*&gt;60&lt;*_*&gt;False&lt;*_*&gt;3&lt;*_*&gt;…&lt;*_*&gt;30,40,50,60,70,80,90,100&lt;*_*&gt;",
            /// the same 12-field layout the constructors build. Convert.ToString of a bool yields
            /// "True"/"False", matching the bool.ToString() used there.
            /// </summary>
            public static string DefaultEmptyCfg = "<*_*>" + System.Convert.ToString(DEF_MANUALINITBRIGHTNESS)
                                                       + "<*_*>" + System.Convert.ToString(false)
                                                       + "<*_*>" + System.Convert.ToString(3)
                                                       + "<*_*>" + System.Convert.ToString(DEF_MODE)
                                                       + "<*_*>" + System.Convert.ToString(false)
                                                       + "<*_*>" + System.Convert.ToString(3)
                                                       + "<*_*>" + System.Convert.ToString(800)
                                                       + "<*_*>" + System.Convert.ToString(true)
                                                       + "<*_*>" + System.Convert.ToString(true)
                                                       + "<*_*>" + System.Convert.ToString(true)
                                                       + "<*_*>30,40,50,60,70,80,90,100<*_*>";

            //---------------------------------------------------------
            //
            //    Export / Import the whole settings
            //
            //---------------------------------------------------------
            public static void Export()
            {
                // DEF_FILENAME is a relative path, so the file lands in the process's current
                // working directory. The header argument joins szCFGFILE_HEADER and the version
                // read from the registry at call time, separated by "<*_*>".
                RegistryUtilities.ExportConfigurationFile(DEF_FILENAME,
                                                          "HKEY_LOCAL_MACHINE\\SOFTWARE\\Advantech\\Utility\\BrightnessManager\\Config",
                                                          szCFGFILE_HEADER + "<*_*>" + RegHKLM.SOFTWARE.Advantech.Utility.BrightnessManager.Version);
            }
            /// <summary>
            /// Same as Export() but writes to a file chosen by the caller, for example a path
            /// picked through a dialog using szDIAG_FILTER.
            /// </summary>
            public static void Export(string FileName)
            {
                RegistryUtilities.ExportConfigurationFile(FileName,
                                                          "HKEY_LOCAL_MACHINE\\SOFTWARE\\Advantech\\Utility\\BrightnessManager\\Config",
                                                          szCFGFILE_HEADER + "<*_*>" + RegHKLM.SOFTWARE.Advantech.Utility.BrightnessManager.Version);
            }
            /// <summary>
            /// Passes the header and the current version as two separate arguments, whereas Export
            /// writes them as one joined string; matching the two forms is left to
            /// RegistryUtilities.
            /// </summary>
            public static void Import(string FileName)
            {
                RegistryUtilities.ImportREG(FileName, szCFGFILE_HEADER, RegHKLM.SOFTWARE.Advantech.Utility.BrightnessManager.Version);
            }


            //****//
            public static string ActiveConfiguration
            {
                // Opens the key read-only. A missing key gives a null RegistryKey, so GetValue
                // throws and the getter returns "-". A missing value returns the empty string,
                // because Convert.ToString of a null object gives "".
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValActiveConfiguration));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValActiveConfiguration,
                                               e);
                        return "-";
                    }
                }
                // Opens the key writable, which requires write access to the local-machine hive.
                // On any failure the exception is reported and the stored value stays as it was.
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValActiveConfiguration, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValActiveConfiguration,
                                               e);
                    }
                }
            }//

            /// <summary>
            /// SetValue stores a bool as the text "True"/"False", which Convert.ToBoolean parses
            /// back. A missing value therefore reads as false (MODE.MANUAL), and a failed read also
            /// returns false, so a caller cannot tell the two apart.
            /// </summary>
            public static bool CurrentMode
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValCurrentMode));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCurrentMode,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValCurrentMode, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCurrentMode,
                                               e);
                    }
                }
            }

            /// <summary>
            /// One named configuration. Its fields mirror the values under
            /// PathKeyConfig\&lt;Name&gt;, and both constructors write the registry as a side
            /// effect, so building one always creates or updates a subkey.
            /// </summary>
            public class Config
            {
                /// <summary>
                /// Reused by Load, Save and Delete for the key they currently have open; on their
                /// normal path each one closes it before returning.
                /// </summary>
                private Microsoft.Win32.RegistryKey reg;

                private int TheID;

                private string TheName;
                public string Name { get { return TheName; } set { TheName = value; } }

                private int TheManualInitBright;
                public int ManualInitBright { get { return TheManualInitBright; } set { TheManualInitBright = value; } }
                private bool TheManualWindowHide;
                public bool ManualWindowHide { get { return TheManualWindowHide; } set { TheManualWindowHide = value; } }
                private int TheManualHideDelay;
                public int ManualHideDelay { get { return TheManualHideDelay; } set { TheManualHideDelay = value; } }
                private bool TheDefaultMode;
                public bool DefaultMode { get { return TheDefaultMode; } set { TheDefaultMode = value; } }
                private bool TheAutoWindowHide;
                public bool AutoWindowHide { get { return TheAutoWindowHide; } set { TheAutoWindowHide = value; } }
                private int TheAutoHideDelay;
                public int AutoHideDelay { get { return TheAutoHideDelay; } set { TheAutoHideDelay = value; } }
                private int TheSampleRate;
                public int SampleRate { get { return TheSampleRate; } set { TheSampleRate = value; } }
                private bool TheIntermediateFilter;
                public bool IntermediateFilter { get { return TheIntermediateFilter; } set { TheIntermediateFilter = value; } }
                private bool TheTransientFilter;
                public bool TransientFilter { get { return TheTransientFilter; } set { TheTransientFilter = value; } }
                private bool TheMovingAverage;
                public bool MovingAverage { get { return TheMovingAverage; } set { TheMovingAverage = value; } }
                private string TheAutoBrightnessMap;
                public string AutoBrightnessMap { get { return TheAutoBrightnessMap; } set { TheAutoBrightnessMap = value; } }

                /// <summary>
                ///  to Sort the Configurations by ID
                /// </summary>
                public int ID { get { return TheID; } set { TheID = value; } }
                /// <summary>
                ///  for ListView's display
                /// </summary>
                private string TheDetail;
                /// <summary>
                /// Built only by the constructors, Load and Default(). Setting Name or any other
                /// field through its property does not rebuild it, so the displayed text stays
                /// stale until the caller sets Detail itself.
                /// </summary>
                public string Detail { get { return TheDetail; } set { TheDetail = value; } }

                private string ThePathKeyName;
                /// <summary>
                /// Set from the name at construction or load time; changing Name afterwards does
                /// not update it.
                /// </summary>
                public string PathKeyName { get { return ThePathKeyName; } set { ThePathKeyName = value; } }

                //---------------------------------------------------------
                //        CTOR
                //---------------------------------------------------------

                public Config(string szName,
                              int nManualInitBright,
                              bool isManualWindowHide,
                              int nManualHideDelay,

                              bool DefaultMode,

                              bool isAutoWindowHide,
                              int nAutoHideDelay,

                              int nSampleRate,
                              bool isIntermediateFilter,
                              bool isTransientFilter,
                              bool isMovingAverage,
                              string szAutoModeBrightMap
                              )
                {
                    // First, set member data
                    TheName = szName;
                    // Stores the parameters unchecked: no range test is applied to brightness,
                    // delays or the sample rate.
                    TheManualInitBright = nManualInitBright;
                    TheManualWindowHide = isManualWindowHide;
                    TheManualHideDelay = nManualHideDelay;
                    TheDefaultMode = DefaultMode;
                    TheAutoWindowHide = isAutoWindowHide;
                    TheAutoHideDelay = nAutoHideDelay;
                    TheSampleRate = nSampleRate;
                    TheIntermediateFilter = isIntermediateFilter;
                    TheTransientFilter = isTransientFilter;
                    TheMovingAverage = isMovingAverage;
                    TheAutoBrightnessMap = szAutoModeBrightMap;

                    // Takes the counter's value before the increment at the end of the
                    // constructor, so the first Config created gets ID 0.
                    TheID = LastID;
                    // Twelve fields, each followed by the separator. Splitting on "<*_*>"
                    // therefore gives 13 pieces, the last one empty; list code that indexes the
                    // pieces relies on this order.
                    TheDetail = TheName
                                + "<*_*>" + TheManualInitBright.ToString()
                                + "<*_*>" + isManualWindowHide.ToString()
                                + "<*_*>" + nManualHideDelay.ToString()
                                + "<*_*>" + DefaultMode.ToString()
                                + "<*_*>" + isAutoWindowHide.ToString()
                                + "<*_*>" + nAutoHideDelay.ToString()
                                + "<*_*>" + nSampleRate.ToString()
                                + "<*_*>" + isIntermediateFilter.ToString()
                                + "<*_*>" + isTransientFilter.ToString()
                                + "<*_*>" + isMovingAverage.ToString()
                                + "<*_*>" + szAutoModeBrightMap
                                + "<*_*>";

                    //  Reset the full name
                    ThePathKeyName = PathKeyConfig + "\\" + TheName;

                    //  Save the values to registry, then increase "LastID"
                    Save();

                    // The counter advances even when Save only logged a failure, so IDs are never
                    // reused.
                    LastID++;
                }

                /// <summary>
                /// To load configuration by "Config Name"; a configuration not yet in the registry is saved with default values
                /// </summary>
                public Config(string szName)
                {
                    // Load returns true when the subkey had no Name value, meaning a new or empty
                    // entry. Save then writes the defaults Load filled in, so the registry entry
                    // ends up complete; an existing entry is not rewritten.
                    if (Load(szName))
                        Save();

                    // Advances whether or not Load succeeded; only a successful Load copies the
                    // counter into ID.
                    LastID++;
                }

                /// <summary>
                /// To delete specific configuration
                /// <remarks>
                /// return value - if the item deleted was the same with the PathKeyConfig.ValActiveConfiguration
                /// </remarks>
                /// </summary>
                public bool Delete()
                {
                    // Returns true only when this configuration was the active one, so the caller
                    // knows the active selection has changed.
                    bool ret = false;
                    reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                    // Exact, case-sensitive string comparison between the stored active name and
                    // this object's name.
                    if (Convert.ToString(reg.GetValue(ValActiveConfiguration)) == TheName)
                    {
                        ret = true;
                        // After Delete, the default configuration is used by Brightness Manager
                        ActiveConfiguration = DEF_ACTIVECONFIGURATION;
                    }
                    // DeleteSubKey throws if the subkey is missing or still has subkeys of its
                    // own. Nothing here catches those exceptions, so they propagate to the caller.
                    reg.DeleteSubKey(TheName);
                    reg.Close();
                    return ret;
                }

                /// <summary>
                /// Resets the values in memory only; Name, ID and PathKeyName are kept, and nothing
                /// reaches the registry until Save is called.
                /// </summary>
                public void Default()
                {
                    TheManualInitBright = DEF_MANUALINITBRIGHTNESS;
                    TheManualWindowHide = DEF_MANUALWINDOWHIDE;
                    TheManualHideDelay = DEF_MANUALHIDEDELAY;
                    TheDefaultMode = DEF_MODE;
                    TheAutoWindowHide = DEF_AUTOWINDOWHIDE;
                    TheAutoHideDelay = DEF_AUTOHIDEDELAY;
                    TheSampleRate = DEF_SAMPLERATE;
                    TheIntermediateFilter = DEF_INTERMEDIATEFILTER;
                    TheTransientFilter = DEF_TRANSIENTFILTER;
                    TheMovingAverage = DEF_MOVINGAVERAGE;
                    TheAutoBrightnessMap = DEF_AUTOBRIGHTNESSMAP;
                    TheDetail = TheName + DefaultEmptyCfg;
                }


                /// <summary>
                /// szKeyName - if it does not exist, create a new configuration at registry and default vaules in memory
                ///             if it does exist, get values from registry
                /// </summary>
                private bool Load(string KeyName)
                {
                    // Becomes true when the subkey has no stored Name, the signal for the caller
                    // to write defaults.
                    bool nameissame = false;

                    try
                    {
                        // CreateSubKey opens an existing subkey or creates an empty one. The
                        // handle it returns is closed at once, and the subkey is then reopened by
                        // its full path for reading.
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(KeyName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + KeyName, true);

                        // "-" marks a missing Name. A stored name that is literally "-" is treated
                        // the same way, which matches Save refusing to write that name.
                        TheName = Convert.ToString(reg.GetValue("Name", "-"));
                        if (TheName == "-")
                        {
                            nameissame = true;
                            TheName = KeyName;
                        }
                        // Each value falls back to its DEF_ constant when absent. A value that is
                        // present but does not parse throws, jumps to the catch and leaves the
                        // later fields unset. The value name is spelled "ManaualInitBrightness" in
                        // both Load and Save and must stay identical in both.
                        TheManualInitBright = Convert.ToInt32(reg.GetValue("ManaualInitBrightness", DEF_MANUALINITBRIGHTNESS));
                        TheManualWindowHide = Convert.ToBoolean(reg.GetValue("ManualWindowHide", DEF_MANUALWINDOWHIDE));
                        TheManualHideDelay = Convert.ToInt32(reg.GetValue("ManualHideDelay", DEF_MANUALHIDEDELAY));
                        TheDefaultMode = Convert.ToBoolean(reg.GetValue("DefaultMode", DEF_MODE));
                        TheAutoWindowHide = Convert.ToBoolean(reg.GetValue("AutoWindowHide", DEF_AUTOWINDOWHIDE));
                        TheAutoHideDelay = Convert.ToInt32(reg.GetValue("AutoHideDelay", DEF_AUTOHIDEDELAY));
                        TheSampleRate = Convert.ToInt32(reg.GetValue("SampleRate", DEF_SAMPLERATE));
                        TheIntermediateFilter = Convert.ToBoolean(reg.GetValue("IntermediateFilter", DEF_INTERMEDIATEFILTER));
                        TheTransientFilter = Convert.ToBoolean(reg.GetValue("TransientFilter", DEF_TRANSIENTFILTER));
                        TheMovingAverage = Convert.ToBoolean(reg.GetValue("MovingAverage", DEF_MOVINGAVERAGE));
                        TheAutoBrightnessMap = Convert.ToString(reg.GetValue("AutoBrightnessMap", DEF_AUTOBRIGHTNESSMAP));
                        reg.Close();

                        // Same ID and Detail rules as the full constructor, built from the values
                        // just loaded.
                        TheID = LastID;
                        TheDetail = TheName + "<*_*>" + TheManualInitBright.ToString()
                                            + "<*_*>" + TheManualWindowHide.ToString()
                                            + "<*_*>" + TheManualHideDelay.ToString()
                                            + "<*_*>" + TheDefaultMode.ToString()
                                            + "<*_*>" + TheAutoWindowHide.ToString()
                                            + "<*_*>" + TheAutoHideDelay.ToString()
                                            + "<*_*>" + TheSampleRate.ToString()
                                            + "<*_*>" + TheIntermediateFilter.ToString()
                                            + "<*_*>" + TheTransientFilter.ToString()
                                            + "<*_*>" + TheMovingAverage.ToString()
                                            + "<*_*>" + TheAutoBrightnessMap
                                            + "<*_*>";

                        // Uses the name read from the registry, which can differ from KeyName when
                        // the stored Name value differs from the subkey name.
                        ThePathKeyName = PathKeyConfig + "\\" + TheName;

                        return nameissame;

                    }
                    catch (Exception ex)
                    {
                        // If the failure comes after the Name check set the flag to true, the
                        // constructor still calls Save with whatever fields were filled in.
                        Dispatcher.Log("SB", "Load Brightness configuration failed (exception:" + ex.ToString() + ")");
                        return nameissame;
                    }
                }
                public void Save()
                {
                    // Refuses the "-" marker that Load and the accessors use for a missing or
                    // unreadable name.
                    if (TheName == "-")
                    {
                        Dispatcher.Log("SB", "Save config error - invalid Name!!");
                        return;
                    }
                    try
                    {
                        // Creates the subkey if needed, closes it, then reopens it by full path
                        // for writing, the same pattern Load uses.
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.CreateSubKey(TheName).Close();
                        reg.Close();
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig + "\\" + TheName, true);

                        // int values are stored as DWORD, while bools and strings are stored as
                        // text; Load's Convert calls accept both forms.
                        reg.SetValue("Name", TheName);
                        reg.SetValue("ManaualInitBrightness", TheManualInitBright);
                        reg.SetValue("ManualWindowHide", TheManualWindowHide);
                        reg.SetValue("ManualHideDelay", TheManualHideDelay);
                        reg.SetValue("DefaultMode", TheDefaultMode);
                        reg.SetValue("AutoWindowHide", TheAutoWindowHide);
                        reg.SetValue("AutoHideDelay", TheAutoHideDelay);
                        reg.SetValue("SampleRate", TheSampleRate);
                        reg.SetValue("IntermediateFilter", TheIntermediateFilter);
                        reg.SetValue("TransientFilter", TheTransientFilter);
                        reg.SetValue("MovingAverage", TheMovingAverage);
                        reg.SetValue("AutoBrightnessMap", TheAutoBrightnessMap);
                        reg.Close();

                    }
                    catch (Exception ex)
                    {
                        // A failed write is only logged; the fields in memory keep their values
                        // and the caller is not told.
                        Dispatcher.Log("SB", "Save error(exception:" + ex.ToString() + ")");
                    }
                }
                /// <summary>
                /// To activate specific configuration - change the value of "ActiveConfiguration"
                /// </summary>
                public void Activate()
                {
                    // Writes only the active name through the static setter; it does not check
                    // that a subkey with this name exists.
                    ActiveConfiguration = TheName;
                }
            }
        }
    }
}
