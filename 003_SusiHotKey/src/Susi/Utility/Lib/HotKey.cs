/*
 * Keeps the program's hotkeys in static lists. Initialize reads them from the registry, one Hotkey
 * per subkey, and fires them by starting a program, or by re-centring it when it already runs.
 * KeyNumber and ModifierNumber turn key description text into numeric codes. GPIO hotkeys are
 * polled by a background thread that reads pin states through a GPIOHK subclass, General by
 * default. Initialize needs a window handle and ends with gpioHK.Check, which starts or stops that
 * thread from HotkeyManager.maskGPIOHK. Each scan compares every pin with its last stored state,
 * fires the hotkey named "GPIO n" on a 0-to-1 change, and, while the add or edit dialog is open,
 * feeds the pin name into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Win32;
using Susi.Collections.API;
using static Susi.Collections.Config.Settings;
using SusiHotKey;

namespace Susi.Utility.Lib
{
    public class HotKey
    {
        /// <summary>
        /// The stored integer is cast without any range check, so a setting outside 1 to 3 becomes
        /// an unnamed EHK_TYPE value rather than an error.
        /// </summary>
        static public EHK_TYPE HotkeyType = (EHK_TYPE)SusiHotKey.Properties.Settings.Default.HotkeyType;
        
        public enum EHK_TYPE
        {
            EKB_HK = 1,
            EGPIO_HK = 2,
            /// <summary>
            /// 3 is the bitwise OR of EKB_HK (1) and EGPIO_HK (2).
            /// </summary>
            EBOTH_HK = 3
        }

        /// <summary>
        /// Initialize adds one Hotkey per registry subkey not already listed, and appends a
        /// matching entry to Buffer at the same time, so Buffer[i] describes HotKeys[i].
        /// </summary>
        static public List<HotkeyManager.Hotkey> HotKeys = new List<HotkeyManager.Hotkey>();
        /// <summary>
        /// Each entry is Hk.Detail followed by the entry's index in HotKeys; on reinitialisation
        /// the text before the first "&lt;*_*&gt;" is compared with registry subkey names.
        /// </summary>
        static public List<string> Buffer = new List<string>();
        /// <summary>
        /// Stays null until assigned elsewhere; Initialize calls Check on it only when it is set.
        /// </summary>
        static public GPIOHKMonitor gpioHK = null;        
        static public IntPtr hwnd;
        /// <summary>
        /// The last Hotkey built by Initialize, including one whose name was already in Buffer and
        /// so was not added.
        /// </summary>
        static public HotkeyManager.Hotkey Hk;
        static public Susi.Collections.API.Susi SusiLib = null;
        static public Boolean AdvantechBIOS = true;
        /// <summary>
        /// Add and Edit are read by the GPIO scan thread: while either is true, a pressed pin that
        /// ran no hotkey is written into the add/edit dialog.
        /// </summary>
        static public Boolean Add = false;
        static public Boolean Edit = false;
        static public Boolean Sett = false;
        static public Boolean Abouts = false;
        /// <summary>
        /// Both helper paths are built from the folder the running executable was started from.
        /// </summary>
        public static string Path_SusiShutdown = Application.StartupPath + @"\SusiShutdown.exe";
        public static string Path_SusiParser = Application.StartupPath + @"\SusiParser.exe";
        static public RegistryKey Reg;
        /// <summary>
        /// Used as the prefix of the error box that Run shows when starting or centring a program
        /// throws.
        /// </summary>
        static public string FileError = "The file/folder couldn't be found.";
        static public string DeleteItem = "Are you sure want to delete ";
        static public string DeleteAllItems = "Are you sure want to delete \"All Keys\" ?";

        [DllImport("Susi.dll", EntryPoint = "SusiInit")]
        public static extern bool SusiInit();
        [DllImport("Susi.dll", EntryPoint = "SusiUnInit")]
        public static extern bool SusiUnInit();

        /// <summary>
        /// Walks every subkey of the hotkey config key and builds a Hotkey for each valid name.
        /// With ReInit true, names already present in Buffer are skipped, so calling this again
        /// only appends new hotkeys and keeps existing indexes. The reused listed flag must be
        /// cleared after every skipped name, or the next name would be skipped too.
        /// </summary>
        static public void Initialize(IntPtr handle, Boolean ReInit)
        {
            hwnd = handle;
            Boolean listed = false;
            // Opened writable because the loop deletes subkeys named "-" or "".
            Reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Advantech\\Utility\\HotkeyManager\\Config", true);
            foreach (string aHK in Reg.GetSubKeyNames())
            {
                // Subkeys with these names are removed from the registry and never turned into
                // hotkeys.
                if (aHK == "-" || aHK == "")
                    Reg.DeleteSubKey(aHK);
                else
                {
                    if (ReInit)
                    {
                        foreach (string aBuf in Buffer)
                        {
                            // Case-insensitive match on the first "<*_*>" field: subkey "MyKey"
                            // against entry "mykey<*_*>...2" sets listed.
                            if (aHK.ToUpper() == aBuf.Split(new string[] { "<*_*>" }, StringSplitOptions.None)[0].ToUpper())
                            {
                                listed = true;
                                break;
                            }
                        }                        
                    }
                    Hk = new HotkeyManager.Hotkey(hwnd, aHK);                    
                    if (!listed)
                    {
                        HotKeys.Add(Hk);
                        // The suffix is the index just added: for the third hotkey HotKeys.Count
                        // is 3, so the entry ends in "2".
                        Buffer.Add(Hk.Detail + Convert.ToString(HotKeys.Count - 1));
                    }
                    else
                        listed = false;                   
                }
            }

            // Re-evaluates the GPIO polling thread now that the hotkey set may have changed.
            if(gpioHK != null)
                gpioHK.Check();
            Reg.Close();
        } // Initialize()

        /// <summary>
        /// Calls Delete on the entry but leaves it in HotKeys, so the indexes of later hotkeys and
        /// their Buffer entries stay the same.
        /// </summary>
        static public void DeleteHotKey(int HKIndex)
        {
            HotKeys[HKIndex].Delete();            
        } // DeleteHotKey()

        /// <summary>
        /// HKIndex indexes HotKeys directly; an index outside the list makes List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        static public void EnableHotKey(int HKIndex, Boolean Enabled)
        {
            if (Enabled)
                HotKeys[HKIndex].Enable();
            else
                HotKeys[HKIndex].Disable();
        } // EnableHotKey()

        /// <summary>
        /// Starts the program at Path unless a process with the same executable name is already
        /// running. When one is running, Run starts another instance only if Arg holds arguments.
        /// Otherwise it brings the first running instance's main window to the screen centre via
        /// CenterWindow.
        /// </summary>
        static public void Run(string Path, string Arg, ProcessWindowStyle Style)
        {
            try
            {
                List<Process> process_list = new List<Process>();
                // Matches by file name only, e.g. "C:\Tools\notepad.exe" gives "notepad", so any
                // running process with that name counts, whatever its folder.
                process_list.AddRange(Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Path)));

                if (process_list.Count == 0) // app not run
                {
                    Process process = new Process();                   
                    process.StartInfo.FileName = Path;
                    process.StartInfo.Arguments = Arg;
                    process.StartInfo.WindowStyle = Style;
                    process.Start();
                } // if count == 0
                else
                {
                    // With arguments a new instance is always started, even while others run, so
                    // the command is passed to the program.
                    if (Arg.Trim() != "") // app on command
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = Path;
                        process.StartInfo.Arguments = Arg;
                        process.StartInfo.WindowStyle = Style;
                        process.Start();
                    } // if
                    else // app run
                    {
                        // No arguments and already running: the window of process_list[0] is
                        // centred and set topmost instead of launching a duplicate.
                        new CenterWindow().Move(process_list);
                    } // else
                } // else count > 0
            }
            catch (Exception ex)                
            {
                // Any exception, such as Process.Start failing on a missing file, is shown in a
                // message box and not rethrown.
                MessageBox.Show(FileError + " (exception:" + ex.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        } // Run

        /// <summary>
        /// Maps the modifier prefix of a key description to a code from 1 to 7, or 8 when no
        /// modifier is found. Matching is case-sensitive and by substring, so longer combinations
        /// are tested first. "Control + Alt + Shift + " also contains "Alt + Shift + ", and
        /// "Control + Shift + X" must not stop at "Shift + ". Example: "Control + Shift + A" gives
        /// 5.
        /// </summary>
        static public int ModifierNumber(string Keyx)
        {
            if (Keyx.Contains("Control + Alt + Shift + "))
                return 7;
            else if (Keyx.Contains("Alt + Shift + "))
                return 6;
            else if (Keyx.Contains("Control + Shift + "))
                return 5;
            else if (Keyx.Contains("Control + Alt + "))
                return 4;
            else if (Keyx.Contains("Shift + "))
                return 3;
            else if (Keyx.Contains("Alt + "))
                return 2;
            else if (Keyx.Contains("Control + "))
                return 1;
            else
                return 8;
        } // ModifierNumber()

        /// <summary>
        /// Cuts off everything after the last "+": "Control + Alt + F5" splits into "Control ", "
        /// Alt ", " F5", and dropping the last piece's 3 characters leaves "Control + Alt +", with
        /// the trailing plus kept. Without a "+", the single piece is the whole string and the
        /// result is empty.
        /// </summary>
        static public string ModifierName(string Keyx)
        {
            string[] k = Keyx.Split(new string[] { "+" }, StringSplitOptions.None);
            return Keyx.Substring(0, Keyx.Length - k[k.Length - 1].Length);
        } // ModifierName()

        static public int KeyNumber(string Keyx)
        {
            // Uppercasing makes every test below case-insensitive, and the ASCII fallback then
            // always yields an uppercase letter code.
            Keyx = Keyx.ToUpper();

            // Tests are substring matches, so the first hit wins and names containing another name
            // come first. BROWSERBACK precedes BACK, MEDIAPLAYPAUSE precedes PAUSE, and F10 to F19
            // precede F1 so "F12" does not return F1's 112. Modifier words stay in the string
            // during these tests.
            if (Keyx.Contains("NONE"))
                return 0;
            else if (Keyx.Contains("CANCEL"))
                return 3;
            else if (Keyx.Contains("OEMBACKSLASH"))
                return 226;
            else if (Keyx.Contains("BROWSERBACK"))
                return 166;
            else if (Keyx.Contains("BACK"))
                return 8;
            else if (Keyx.Contains("TAB"))
                return 9;
            else if (Keyx.Contains("CAPITAL"))
                return 20;
            else if (Keyx.Contains("LINEFEED"))
                return 10;
            else if (Keyx.Contains("OEMCLEAR"))
                return 254;
            else if (Keyx.Contains("CLEAR"))
                return 12;
            else if (Keyx.Contains("RETURN") || Keyx.Contains("ENTER"))
                return 13;
            else if (Keyx.Contains("MEDIAPLAYPAUSE"))
                return 179;
            else if (Keyx.Contains("PAUSE"))
                return 19;
            else if (Keyx.Contains("PLAY"))
                return 250;
            else if (Keyx.Contains("CAPSLOCK"))
                return 20;
            else if (Keyx.Contains("HANGUELMODE") || Keyx.Contains("HANGULMODE") || Keyx.Contains("KANAMODE"))
                return 21;
            else if (Keyx.Contains("JUNJAMODE"))
                return 23;
            else if (Keyx.Contains("FINALMODE"))
                return 24;
            else if (Keyx.Contains("HANJAMODE") || Keyx.Contains("KANJIMODE"))
                return 25;
            else if (Keyx.Contains("ESCAPE"))
                return 27;
            else if (Keyx.Contains("IMECONVERT"))
                return 28;
            else if (Keyx.Contains("IMENONCONVERT"))
                return 29;
            else if (Keyx.Contains("IMEACCEPT") || Keyx.Contains("IMEACEEPT"))
                return 30;
            else if (Keyx.Contains("IMEMODECHANGE"))
                return 31;
            else if (Keyx.Contains("SPACE"))
                return 32;
            else if (Keyx.Contains("PRIOR"))
                return 33;
            else if (Keyx.Contains("MEDIANEXTTRACK"))
                return 176;
            else if (Keyx.Contains("NEXT"))
                return 34;
            else if (Keyx.Contains("PAGEDOWN"))
                return 34;
            else if (Keyx.Contains("VOLUMEDOWN"))
                return 174;
            else if (Keyx.Contains("DOWN"))
                return 40;
            else if (Keyx.Contains("END"))
                return 35;
            else if (Keyx.Contains("LEFT"))
                return 37;
            else if (Keyx.Contains("PAGEUP"))
                return 33;
            else if (Keyx.Contains("VOLUMEUP"))
                return 175;
            else if (Keyx.Contains("UP"))
                return 38;
            else if (Keyx.Contains("BROWSERHOME"))
                return 172;
            else if (Keyx.Contains("HOME"))
                return 36;
            else if (Keyx.Contains("RIGHT"))
                return 39;
            else if (Keyx.Contains("SELECTMEDIA"))
                return 181;
            else if (Keyx.Contains("SELECT"))
                return 41;
            else if (Keyx.Contains("PRINTSCREEN"))
                return 44;
            else if (Keyx.Contains("PRINT"))
                return 42;
            else if (Keyx.Contains("EXECUTE"))
                return 43;
            else if (Keyx.Contains("SNAPSHOT"))
                return 44;
            else if (Keyx.Contains("INSERT"))
                return 45;
            else if (Keyx.Contains("DELETE"))
                return 46;
            else if (Keyx.Contains("HELP"))
                return 47;
            else if (Keyx.Contains("NUMPAD0"))
                return 96;
            else if (Keyx.Contains("NUMPAD1"))
                return 97;
            else if (Keyx.Contains("NUMPAD2"))
                return 98;
            else if (Keyx.Contains("NUMPAD3"))
                return 99;
            else if (Keyx.Contains("NUMPAD4"))
                return 100;
            else if (Keyx.Contains("NUMPAD5"))
                return 101;
            else if (Keyx.Contains("NUMPAD6"))
                return 102;
            else if (Keyx.Contains("NUMPAD7"))
                return 103;
            else if (Keyx.Contains("NUMPAD8"))
                return 104;
            else if (Keyx.Contains("NUMPAD9"))
                return 105;
            else if (Keyx.Contains("D0"))
                return 48;
            else if (Keyx.Contains("D1"))
                return 49;
            else if (Keyx.Contains("D2"))
                return 50;
            else if (Keyx.Contains("D3"))
                return 51;
            else if (Keyx.Contains("D4"))
                return 52;
            else if (Keyx.Contains("D5"))
                return 53;
            else if (Keyx.Contains("D6"))
                return 54;
            else if (Keyx.Contains("D7"))
                return 55;
            else if (Keyx.Contains("D8"))
                return 56;
            else if (Keyx.Contains("D9"))
                return 57;
            else if (Keyx.Contains("APPS"))
                return 93;
            else if (Keyx.Contains("SLEEP"))
                return 95;
            else if (Keyx.Contains("MULTIPLY"))
                return 106;
            else if (Keyx.Contains("ADD"))
                return 107;
            else if (Keyx.Contains("SEPARATOR"))
                return 108;
            else if (Keyx.Contains("SUBTRACT"))
                return 109;
            else if (Keyx.Contains("DECIMAL"))
                return 110;
            else if (Keyx.Contains("DIVIDE"))
                return 111;
            else if (Keyx.Contains("F10"))
                return 121;
            else if (Keyx.Contains("F11"))
                return 122;
            else if (Keyx.Contains("F12"))
                return 123;
            else if (Keyx.Contains("F13"))
                return 124;
            else if (Keyx.Contains("F14"))
                return 125;
            else if (Keyx.Contains("F15"))
                return 126;
            else if (Keyx.Contains("F16"))
                return 127;
            else if (Keyx.Contains("F17"))
                return 128;
            else if (Keyx.Contains("F18"))
                return 129;
            else if (Keyx.Contains("F19"))
                return 130;
            else if (Keyx.Contains("F1"))
                return 112;
            else if (Keyx.Contains("F20"))
                return 131;
            else if (Keyx.Contains("F21"))
                return 132;
            else if (Keyx.Contains("F22"))
                return 133;
            else if (Keyx.Contains("F23"))
                return 134;
            else if (Keyx.Contains("F24"))
                return 135;
            else if (Keyx.Contains("F2"))
                return 113;
            else if (Keyx.Contains("F3"))
                return 114;
            else if (Keyx.Contains("F4"))
                return 115;
            else if (Keyx.Contains("F5"))
                return 116;
            else if (Keyx.Contains("F6"))
                return 117;
            else if (Keyx.Contains("F7"))
                return 118;
            else if (Keyx.Contains("F8"))
                return 119;
            else if (Keyx.Contains("F9"))
                return 120;
            else if (Keyx.Contains("NUMLOCK"))
                return 144;
            else if (Keyx.Contains("SCROLL"))
                return 145;
            else if (Keyx.Contains("LMENU"))
                return 164;
            else if (Keyx.Contains("RMENU"))
                return 165;
            else if (Keyx.Contains("BROWSERFORWARD"))
                return 167;
            else if (Keyx.Contains("BROWSERREFRESH"))
                return 168;
            else if (Keyx.Contains("BROWSERSTOP"))
                return 169;
            else if (Keyx.Contains("BROWSERSEARCH"))
                return 170;
            else if (Keyx.Contains("BROWSERFAVORITES"))
                return 171;
            else if (Keyx.Contains("VOLUMEMUTE"))
                return 173;
            else if (Keyx.Contains("MEDIAPREVIOUSTRACK"))
                return 177;
            else if (Keyx.Contains("MEDIASTOP"))
                return 178;
            else if (Keyx.Contains("LAUNCHMAIL"))
                return 180;
            else if (Keyx.Contains("LAUNCHAPPLICATION1"))
                return 182;
            else if (Keyx.Contains("LAUNCHAPPLICATION2"))
                return 183;
            else if (Keyx.Contains("OEM102"))
                return 226;
            else if (Keyx.Contains("OEM1"))
                return 186;
            else if (Keyx.Contains("OEMSEMICOLON"))
                return 186;
            else if (Keyx.Contains("OEMPLUS"))
                return 187;
            else if (Keyx.Contains("OEMCOMMA"))
                return 188;
            else if (Keyx.Contains("OEMMINUS"))
                return 189;
            else if (Keyx.Contains("OEMPERIOD"))
                return 190;
            else if (Keyx.Contains("OEM2") || Keyx.Contains("OEMQUESTION"))
                return 191;
            else if (Keyx.Contains("OEM3") || Keyx.Contains("OEMTILDE"))
                return 192;
            else if (Keyx.Contains("OEM4") || Keyx.Contains("OEMOPENBRACKETS"))
                return 219;
            else if (Keyx.Contains("OEM5") || Keyx.Contains("OEMPIPE"))
                return 220;
            else if (Keyx.Contains("OEM6") || Keyx.Contains("OEMCLOSEBRACKETS"))
                return 221;
            else if (Keyx.Contains("OEM7") || Keyx.Contains("OEMQUOTES"))
                return 222;
            else if (Keyx.Contains("OEM8"))
                return 223;
            else if (Keyx.Contains("PROCESSKEY"))
                return 229;
            else if (Keyx.Contains("PACKET"))
                return 231;
            else if (Keyx.Contains("ATTN"))
                return 246;
            else if (Keyx.Contains("CRSEL"))
                return 247;
            else if (Keyx.Contains("EXSEL"))
                return 248;
            else if (Keyx.Contains("ERASEEOF"))
                return 249;
            else if (Keyx.Contains("ZOOM"))
                return 251;
            else if (Keyx.Contains("NONAME"))
                return 252;
            else if (Keyx.Contains("PA1"))
                return 253;
            else
            {
                // No named key matched: the modifier prefixes are stripped and the first remaining
                // character's ASCII code is returned, e.g. "CONTROL + A" gives "A" and 65.
                Byte[] b = System.Text.Encoding.ASCII.GetBytes(Keyx.Replace("CONTROL + ", "").
                    Replace("SHIFT + ", "").Replace("ALT + ", "").ToUpper());
                return b[0];
            }
        } // KeyNumber()

        /// <summary>
        /// Plain cast with no range check; any integer becomes a Keys value.
        /// </summary>
        public static Keys Key(int Keyx)
        {
            return (Keys)Keyx;
        } // Key()

        #region GPIO HotKey

        //=====================================================================
        public abstract class GPIOHK
        {
            /// <summary>
            /// Static, so one pin count is shared by every GPIOHK instance and subclass; the
            /// subclass constructor sets it and PinArrayList and the scan loops read it.
            /// </summary>
            public static int KeyCount;
            public PinArrayList Pin;
            protected static UInt64 HKGPIOPinMask;


            [DllImport("Susi.dll", EntryPoint = "SusiIOReadMulti")]
            public static extern unsafe bool SusiIOReadMulti(UInt32 pins, UInt32* statuses);

            /// <summary>
            /// Initialize is virtual and runs from this base constructor, so an override runs
            /// before the subclass constructor body has set KeyCount.
            /// </summary>
            public GPIOHK()
            {
                Initialize();
            } // ()

            /// <summary>
            /// Drops the pin list first, then lets the subclass release its hardware access through
            /// Deinitialize.
            /// </summary>
            public void Close()
            {
                this.Pin = null;
                Deinitialize();
            } // Close()

            /// <summary>
            /// Bit i of the returned mask is pin i's state; the base reports every pin as 0.
            /// </summary>
            protected virtual UInt64 StatusMask
            {
                get { return 0; }
            } // StatusMask()

            /// <summary>
            /// Copies the mask into the pin list bit by bit: a mask of 0b00101 with KeyCount 5 sets
            /// pins 0 and 2 to 1 and the rest to 0. Pin must already hold KeyCount entries.
            /// </summary>
            public void GetStatus()
            {
                UInt64 nStatus = StatusMask; // Get IO status

                // Set All GPIO status
                for (int i = 0; i < KeyCount; i++)
                {
                    this.Pin[i].Status = (Byte)((nStatus & ((UInt64)1 << i)) > 0 ? 1 : 0);
                } // for i
            } // GetStatus()

            public class PinAttribute
            {
                public Byte Status;

                public PinAttribute(Byte byStatus)
                {
                    this.Status = byStatus;
                } // PinAttribute()
            } // PinAttribute

            //-----------------------------------------------------------------
            public class PinArrayList : ArrayList
            {
                /// <summary>
                /// nStatus is fixed at 0, so every one of the KeyCount entries starts with Status
                /// 0; KeyCount must therefore be set before the list is built.
                /// </summary>
                public PinArrayList()
                {
                    UInt32 nStatus = 0; byte bStatus;

                    for (int i = 0; i < KeyCount; i++)
                    {
                        bStatus = (Byte)((nStatus & ((UInt32)1 << i)) > 0 ? 1 : 0);
                        Add(new PinAttribute(bStatus));
                    } // for i
                } // ()

                /// <summary>
                /// Hides ArrayList's indexer to return PinAttribute directly, and rejects indexes
                /// at or above KeyCount with its own message; negative indexes reach the base
                /// indexer.
                /// </summary>
                new public PinAttribute this[int i]
                {
                    get
                    {
                        if (i >= KeyCount)
                            throw new Exception("GPIOHK - Pin index must not exceed " + KeyCount.ToString() + "!");

                        return (PinAttribute) base[i];
                    }
                }
            } // PinArrayList

            /// <summary>
            /// No-op hooks for subclasses that must open or close hardware access around their use.
            /// </summary>
            protected virtual void Initialize() { }
            protected virtual void Deinitialize() { }
        } // GPIOHK

        //=====================================================================        
        public class GPIOHKMonitor
        {
            /// <summary>
            /// Worker thread that calls Scan repeatedly, pausing with Sleep(100) between calls.
            /// </summary>
            internal class TaskThread : MultithreadingWorker.ThreadWrapperBase
            {
                public TaskThread() 
                {                
                }
                protected override void DoTask()
                {
                    // The loop has no exit of its own; it ends only through StopTask on the
                    // wrapper.
                    while (true)
                    {
                        Scan();
                        Sleep(100);
                    }
                } // DoTask()
                protected override void OnCompleted()
                {
                }

                /// <summary>
                /// Detects one pin press per call and fires the GPIO hotkey bound to it.
                /// </summary>
                internal static void Scan()
                {
                    // Inside this nested class, gpioHK and GPIOHKStatus resolve to the monitor's
                    // static reader and status array, not to HotKey.gpioHK.
                    gpioHK.GetStatus();
                    for (int i = 0; i < HotKey.GPIOHK.KeyCount; i++)
                    {
                        // Only a rising edge counts: the pin reads 1 now and its stored state
                        // differs, so holding a pin fires once.
                        if (gpioHK.Pin[i].Status == 1 && gpioHK.Pin[i].Status != GPIOHKStatus[i])
                        { 
                            Boolean ran = false;
                            // Iterates a copy, so changes to HotKeys made by the UI during the
                            // loop do not invalidate the enumeration.
                            foreach (HotkeyManager.Hotkey hk in HotKeys.ToArray())
                            {
                                // A GPIO hotkey is bound through its ModifierName, which must be
                                // exactly "GPIO " plus the pin index, e.g. "GPIO 2".
                                if (hk.HKType == HotkeyManager.TYPE_HK.GPIO && hk.ModifierName == "GPIO " + i.ToString())
                                {
                                    if (hk.Enabled)
                                    {
                                        HotKey.Run(hk.Path, hk.Arg, hk.Style);
                                        ran = true;
                                    }
                                    // Stops at the first matching hotkey whether or not it is
                                    // enabled, so a disabled first match hides any later one for
                                    // the same pin.
                                    break;
                                } // if HKType == GPIO
                            } // foreach                                
                            // While the add or edit dialog is open and no hotkey ran, the pressed
                            // pin name is written into the dialog, on the dialog's own thread, so
                            // it can be captured as a new binding.
                            if (HotKey.Edit || HotKey.Add)
                            {
                                AddEdit dialog = SusiHotKeys.addedit;
                                string pin = "GPIO " + i.ToString();
                                if (!ran && dialog != null)
                                    dialog.BeginInvoke((MethodInvoker)delegate
                                    {
                                        if (dialog.comboBoxKeyType.SelectedIndex == 1)
                                            dialog.TextBox2.Text = pin;
                                    });
                            }
                            // After handling one edge the loop breaks, leaving later pins' stored
                            // states untouched. If pins 1 and 3 go high together, pin 1 fires now
                            // and pin 3, still stored as 0, fires on the next scan.
                            GPIOHKStatus[i] = gpioHK.Pin[i].Status;
                            break;
                        } // if Status == 1 && Status != GPIOHKStatus[i]
                        // Pins without a rising edge store their current state, so a release to 0
                        // re-arms the pin for its next press.
                        GPIOHKStatus[i] = gpioHK.Pin[i].Status;
                    } // for i
                } // Scan()

            } // TaskThread

            /// <summary>
            /// All three fields are static, so every monitor instance shares one thread, one status
            /// array and one pin reader.
            /// </summary>
            internal static TaskThread Task;
            internal static byte[] GPIOHKStatus;
            internal static GPIOHK gpioHK = null;

            public GPIOHKMonitor()
            {
                // A General reader is created only when none exists; a reader set earlier is
                // reused.
                if (gpioHK == null)
                    gpioHK = new General();

                // Each construction replaces the pin list with a fresh one whose pins all read 0.
                gpioHK.Pin = new GPIOHK.PinArrayList();

                // Allocated once, sized by KeyCount at first construction.
                if (GPIOHKStatus == null)
                    GPIOHKStatus = new Byte[GPIOHK.KeyCount];
            } // ()

            /// <summary>
            /// Closes and clears the shared reader, then stops the thread only if its status is
            /// Running.
            /// </summary>
            public void Close()
            {
                // Close gpioHK
                if (gpioHK != null)
                {
                    gpioHK.Close();
                    gpioHK = null;
                } // if gpioHK

                if (Task != null)
                {
                    if (Task.Status == MultithreadingWorker.StatusState.Running)
                    {
                        Task.StopTask();
                        Task = null;
                    } // if
                } // if Task
            }

            //-----------------------------------------------------------------

            public void StartThread()
            {
                // The current pin states are stored before the thread starts, so pins already held
                // down at start are not taken as presses.
                if (Task == null)
                {
                    Task = new TaskThread();
                    InitPinStatus();
                    Task.Sleep(100);
                    Task.Start();
                } // if Task
            } 

            public void StopThread()
            {
                // Stopping and clearing Task lets a later StartThread create a new thread.
                if (Task != null)
                {
                    Task.StopTask();
                    Task = null;
                } // if
            } // StopThread()

            //-----------------------------------------------------------------

            public void InitPinStatus()
            {
                // Get status of all GPIO pins
                gpioHK.GetStatus();

                // Save status of all GPIO pins
                for (int i = 0; i < HotKey.GPIOHK.KeyCount; i++)
                    GPIOHKStatus[i] = gpioHK.Pin[i].Status;
            } // InitPinStatus()

            //-----------------------------------------------------------------
            public void Check()
            {
                // Polling runs only while HotkeyManager.maskGPIOHK is positive; otherwise any
                // running thread is stopped.
                if (HotkeyManager.maskGPIOHK > 0)
                    StartThread();
                else
                    StopThread();
            } // Check()

        } // GPIOHKMonitor
        
        /// <summary>
        /// Default pin reader: reads the first five pins from the Susi library's GPIO pin list.
        /// </summary>
        public class General : GPIOHK
        {
            public const Int32 PinCount = 5;

            public General()
            {
                // Sets the shared KeyCount so pin lists and scans cover five pins.
                KeyCount = PinCount;
            } // ()
            protected override UInt64 StatusMask
            {
                get
                {
                    UInt32 nStatus = 0;

                    // Refreshes the library's pin states before they are read one by one.
                    Susi.Collections.API.Susi.GPIO.Pin.GetStatus();

                    // Pin i with Status 1 sets bit i: pins 0 and 3 high give 0b1001, which is 9.
                    for (int i = 0; i < PinCount; i++)
                    {
                        if (Susi.Collections.API.Susi.GPIO.Pin[i].Status == 1)
                            nStatus |= (UInt32) (1 << i);
                        else
                            nStatus &= (UInt32)~(1 << i);
                    } // for i

                    return nStatus;
                } // StatusMask()
            }
        } // General

        /// <summary>
        /// Pin reader that takes its five pins from one register read at CS5536_GPIO_BASE plus a
        /// read-back offset, instead of the library pin list.
        /// </summary>
        public class Trek743 : GPIOHK
        {
            public const Int32 PinCount = 5;

            [DllImport("Susi.dll", EntryPoint = "SusiDllInit")]
            internal static extern Int32 SusiDllInit();
            [DllImport("Susi.dll", EntryPoint = "SusiDllUnInit")]
            internal static extern Int32 SusiDllUnInit();
            [DllImport("Susi.dll", EntryPoint = "SusiCoreReadULongIO")]
            public static extern unsafe Boolean SusiCoreReadULongIO(UInt32 addr, UInt32* value);
            [DllImport("Susi.dll", EntryPoint = "SusiCoreWriteULongIO")]
            public static extern Boolean SusiCoreWriteULongIO(UInt32 addr, UInt32 value);
            private const UInt32 CS5536_GPIO_BASE = 0x00006100;
            private const UInt32 CS5536_LOW_BANK_INPUT_ENABLE_OFFSET = 0x20;
            private const UInt32 CS5536_LOW_BANK_INPUT_INVERT_ENABLE_OFFSET = 0x24;
            private const UInt32 CS5536_LOW_BANK_INPUT_FILTER_ENABLE_OFFSET = 0x28;
            private const UInt32 CS5536_LOW_BANK_INPUT_EVENT_COUNT_ENABLE_OFFSET = 0x2C;
            private const UInt32 CS5536_LOW_BANK_READ_BACK_OFFSET = 0x30;
            public Trek743()
            {
                KeyCount = PinCount;
            } // ()
            protected override unsafe UInt64 StatusMask
            {                
                get
                {
                    UInt32 nSus = 0, nStatus = 0, test;
                    
                    // A single read returns the states of all mapped pins at once.
                    SusiCoreReadULongIO(CS5536_GPIO_BASE + CS5536_LOW_BANK_READ_BACK_OFFSET, &nSus);
                    // Pin i is register bit nSusi[i]: pin 0 is bit 6 and pin 4 is bit 12.
                    byte[] nSusi = { 6, 8, 9, 11, 12 };
                    for (int i = 0; i < PinCount; i++)
                    {
                        // A cleared register bit reports the pin as 1: with only bit 8 clear, pin
                        // 1 is pressed and the mask is 2.
                        test = (UInt32)((nSus & (1 << nSusi[i])) == 0 ? 1 : 0);
                        if (test == 1)
                            nStatus |= (UInt32)(1 << i);
                        else
                            nStatus &= (UInt32)~(1 << i);
                    } // for i
                    
                    return nStatus;
                } // StatusMask()
            }
            /// <summary>
            /// Runs from the GPIOHK constructor: a failed SusiDllInit throws and stops
            /// construction, while a failed register write only shows a message and setup
            /// continues.
            /// </summary>
            protected override void  Initialize()
            {
                if (SusiDllInit() == 0)
                    throw new Exception("SusiDllInit failed!");
                UInt32 HWGPIO = 0x1B400000;
                if (!SusiCoreWriteULongIO(CS5536_GPIO_BASE + CS5536_LOW_BANK_INPUT_INVERT_ENABLE_OFFSET, HWGPIO))
                    MessageBox.Show("Trek743 HotkeyInitialize fail!!");

                if (!SusiCoreWriteULongIO(CS5536_GPIO_BASE + CS5536_LOW_BANK_INPUT_FILTER_ENABLE_OFFSET, HWGPIO))
                    MessageBox.Show("Trek743 HotkeyInitialize fail!!");

                if (!SusiCoreWriteULongIO(CS5536_GPIO_BASE + CS5536_LOW_BANK_INPUT_EVENT_COUNT_ENABLE_OFFSET, HWGPIO))
                    MessageBox.Show("Trek743 HotkeyInitialize fail!!");

                // Shifted right by 16 the value becomes 0x1B40, whose set bits 6, 8, 9, 11 and 12
                // are the same bits StatusMask reads.
                HWGPIO = 0x1B400000 >> 16;
                SusiCoreWriteULongIO(CS5536_GPIO_BASE + CS5536_LOW_BANK_INPUT_ENABLE_OFFSET, HWGPIO);
            }
            protected override void  Deinitialize()
            {
                // Reverses the SusiDllInit done in Initialize.
                SusiDllUnInit();
            }
        }
        //---------------------------------------------------------------------
        #endregion
    } // class HotKey
} // namespace
