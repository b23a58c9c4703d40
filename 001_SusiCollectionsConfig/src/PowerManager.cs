/*
 * Holds power-management settings. Parameters builds option tables for the lists, Policy mirrors
 * one power policy kept under the current user's power config key, CheckPowerSource reports AC or
 * battery, and static properties read or write single values under the local-machine
 * PathKeyConfig. One Policy constructor writes a new policy; the other loads one while taking CPU
 * and idle values from the caller. Both give the policy a Detail string joined by "<*_*>" and an
 * ID from LastID. SaveToConfig copies a policy's throttle and brightness values into the machine
 * config, where the static getters read them back.
 */
using System;

using Microsoft.Win32;

using System.Windows.Forms;   // To get PowerStatus 
using Susi.Ipc.Messaging;
using static Susi.Collections.API.Susi.CORE.CPU;

namespace Susi.Collections.Config
{
    public partial class Settings
    {
        public static class PowerManager
        {
            /// <summary>
            /// Result of CheckPowerSource; UNKNOWN covers a status that is unreported or is neither
            /// online nor offline.
            /// </summary>
            public enum POWER_SOURCE
            {
                AC_POWERED,
                DC_POWERED,
                UNKNOWN
            }
            /// <summary>
            /// Stored as a DWORD: READ_ONLY is 0 and READ_WRITE is 1. The load constructor falls
            /// back to READ_ONLY when the value is missing.
            /// </summary>
            public enum ALLOW_MOD : uint
            {
                READ_ONLY,
                READ_WRITE
            }

            /// <summary>
            /// Has no instance state. Constructing one fills the static tables below, and each new
            /// instance rebuilds them.
            /// </summary>
            public class Parameters
            {
                //  ***  IMPETANT *****    //
                //
                //  If modify the Cpu Speed , please check whole project////
                //
                public enum CPUPolicy
                {
                    /// <summary>
                    /// Numbered 0–5, so PO_THROTTLE_ADAPTIVE_SPEEDSMART + 1 gives the 6 slots of
                    /// szaCPUSpeed; index i in that array is the label for policy i.
                    /// </summary>
                    PO_THROTTLE_NONE = 0,
                    PO_THROTTLE_CONSTANT = 1,
                    PO_THROTTLE_DEGRADE = 2,
                    PO_THROTTLE_ADAPTIVE = 3,
                    PO_THROTTLE_SPEEDSMART = 4,
                    PO_THROTTLE_ADAPTIVE_SPEEDSMART= 5

                }
                /// <summary>
                /// Labels placed into szaCPUSpeed in the same order as the CPUPolicy values.
                /// </summary>
                public static string SZ_CPUSPEED_HIGHTEST= "Highest";
                public static string SZ_CPUSPEED_ADAPTIVE = "Adaptive";
                public static string SZ_CPUSPEED_LOW = "Low";
                public static string SZ_CPUSPEED_LOWEST = "Lowest";
                public static string SZ_CPUSPEED_SPEEDSMART= "SpeedSmart";
                public static string SZ_CPUSPEED_ADAPTIVE_SPEEDSMART = "Adaptive SpeedSmart";

               
                /// <summary>
                /// Brightness labels; szaBrtness[i] and iaBrtness[i] describe the same level.
                /// </summary>
                public static string SZ_BRIGHTNESS_0 = "0%";
                public static string SZ_BRIGHTNESS_10 = "10%";
                public static string SZ_BRIGHTNESS_20 = "20%";
                public static string SZ_BRIGHTNESS_30 = "30%";
                public static string SZ_BRIGHTNESS_40 = "40%";
                public static string SZ_BRIGHTNESS_50 = "50%";
                public static string SZ_BRIGHTNESS_60 = "60%";
                public static string SZ_BRIGHTNESS_70 = "70%";
                public static string SZ_BRIGHTNESS_80 = "80%";
                public static string SZ_BRIGHTNESS_90 = "90%";
                public static string SZ_BRIGHTNESS_100 = "100%";

                /// <summary>
                /// Levels in steps of 10 from 0 to 100, so iaBrtness[i] equals 10 × i.
                /// </summary>
                public static int BRIGHTNESS_0 = 0;
                public static int BRIGHTNESS_10 = 10;
                public static int BRIGHTNESS_20 = 20;
                public static int BRIGHTNESS_30 = 30;
                public static int BRIGHTNESS_40 = 40;
                public static int BRIGHTNESS_50 = 50;
                public static int BRIGHTNESS_60 = 60;
                public static int BRIGHTNESS_70 = 70;
                public static int BRIGHTNESS_80 = 80;
                public static int BRIGHTNESS_90 = 90;
                public static int BRIGHTNESS_100 = 100;

                /// <summary>
                /// Labels for the timeout lists; each list picks its own subset, so an index means
                /// different timeouts in different lists.
                /// </summary>
                public static string SZ_IDLETIMEOUT_30_SEC = "After 30 seconds";
                public static string SZ_IDLETIMEOUT_1_MIN = "After 1 minute";
                public static string SZ_IDLETIMEOUT_2_MIN = "After 2 minutes";
                public static string SZ_IDLETIMEOUT_3_MIN = "After 3 minutes";
                public static string SZ_IDLETIMEOUT_5_MIN = "After 5 minutes";
                public static string SZ_IDLETIMEOUT_10_MIN = "After 10 minutes";
                public static string SZ_IDLETIMEOUT_15_MIN = "After 15 minutes";
                public static string SZ_IDLETIMEOUT_20_MIN = "After 20 minutes";
                public static string SZ_IDLETIMEOUT_25_MIN = "After 25 minutes";
                public static string SZ_IDLETIMEOUT_30_MIN = "After 30 minutes";
                public static string SZ_IDLETIMEOUT_45_MIN = "After 45 minutes";
                public static string SZ_IDLETIMEOUT_1_HOUR = "After 1 hour";
                public static string SZ_IDLETIMEOUT_2_HOUR = "After 2 hour";
                public static string SZ_IDLETIMEOUT_3_HOUR = "After 3 hour";
                public static string SZ_IDLETIMEOUT_4_HOUR = "After 4 hour";
                public static string SZ_IDLETIMEOUT_5_HOUR = "After 5 hour";
                public static string SZ_IDLETIMEOUT_6_HOUR = "After 6 hour";
                public static string SZ_IDLETIMEOUT_NEVER = "Never";

                /// <summary>
                /// Timeouts in seconds, for example 45 minutes is 2700 and 6 hours is 21600; Never
                /// is 0.
                /// </summary>
                public static int IDLETIMEOUT_30_SEC= 30;
                public static int IDLETIMEOUT_1_MIN = 60 ;
                public static int IDLETIMEOUT_2_MIN = 120 ;
                public static int IDLETIMEOUT_3_MIN = 180 ;
                public static int IDLETIMEOUT_5_MIN = 300 ;
                public static int IDLETIMEOUT_10_MIN = 600 ;
                public static int IDLETIMEOUT_15_MIN = 900 ;
                public static int IDLETIMEOUT_20_MIN = 1200 ;
                public static int IDLETIMEOUT_25_MIN = 1500 ;
                public static int IDLETIMEOUT_30_MIN = 1800 ;
                public static int IDLETIMEOUT_45_MIN = 2700 ;
                public static int IDLETIMEOUT_1_HOUR = 3600 ;
                public static int IDLETIMEOUT_2_HOUR = 7200 ;
                public static int IDLETIMEOUT_3_HOUR = 10800 ;
                public static int IDLETIMEOUT_4_HOUR = 14400 ;
                public static int IDLETIMEOUT_5_HOUR = 18000 ;
                public static int IDLETIMEOUT_6_HOUR = 21600;
                public static int IDLETIMEOUT_NEVER = 0 ;

                /// <summary>
                /// Duty labels falling by 12.5% per step from 100% to 12.5%, paired with
                /// thaCPUSpeedDown by index.
                /// </summary>
                public static string SZ_THTL_DTY_FULL = "100%";
                public static string SZ_THTL_DTY_87_5 = "87.5%";
                public static string SZ_THTL_DTY_75_0 = "75%";
                public static string SZ_THTL_DTY_62_5 = "62.5%";
                public static string SZ_THTL_DTY_50_0 = "50%";
                public static string SZ_THTL_DTY_37_5 = "37.5%";
                public static string SZ_THTL_DTY_25_0 = "25%";
                public static string SZ_THTL_DTY_12_5 = "12.5%";

                #region "Global Variables - string,int,THROTTLING_DUTY"

                #region "Array"
                /// <summary>
                /// Null until a Parameters object has been constructed; code reading these tables
                /// needs one built first.
                /// </summary>
                public static string[] szaCPUSpeed = null;
                /// <summary>
                /// Starts at 6 to cover every policy; the constructor lowers it to 4 when
                /// throttling is not available.
                /// </summary>
                public static int lenaCPUSpeed = (int)CPUPolicy.PO_THROTTLE_ADAPTIVE_SPEEDSMART + 1;//shows all, will do check in constructor.

                public static string[] szaCPUSpeedDown = null;
                /// <summary>
                /// Parallel to szaCPUSpeedDown: index i holds the duty value whose label is
                /// szaCPUSpeedDown[i].
                /// </summary>
                public static THROTTLING_DUTY[] thaCPUSpeedDown = null;
                /// <summary>
                /// Eight duty steps, so valid CPUSpeedDownAC/DC indices are 0–7.
                /// </summary>
                public static int lenaCPUSpeedDown = 8;

                public static string[] szaBrtness = null;
                public static int[] iaBrtness = null;
                /// <summary>
                /// Eleven levels, 0% to 100%.
                /// </summary>
                public static int lenaBrtness = 11;

                public static string[] szaIdleBrtness = null;
                public static int[] iaIdleBrtness = null;
                /// <summary>
                /// Eleven choices: ten timeouts from 1 to 45 minutes, plus Never.
                /// </summary>
                public static int lenaIdleBrtness = 11;

                public static string[] szaIdleDisplay = null;
                /// <summary>
                /// Each length equals the number of entries its constructor region fills: display
                /// 16, disk 15, standby 16, hibernation 17 (which adds 6 hours).
                /// </summary>
                public static int lenaIdleDisplay = 16;

                public static string[] szaIdleDisk = null;
                public static int lenaIdleDisk = 15;

                public static string[] szaIdleSystemStandby = null;
                public static int lenaIdleSystemStandby = 16;

                public static string[] szaIdleSystemHibernation = null;
                public static int lenaIdleSystemHibernation = 17;

                public static string[] szaShutdownEvent=null;
                public static int lenaShutdownEvent = 7;
                #endregion
                #endregion
            
                public Parameters()
                {
                    #region "CPU Policy"
                    szaCPUSpeed = new String[lenaCPUSpeed];
                    szaCPUSpeed[0] = SZ_CPUSPEED_HIGHTEST;
                    szaCPUSpeed[1] = SZ_CPUSPEED_ADAPTIVE;
                    szaCPUSpeed[2] = SZ_CPUSPEED_LOW;
                    szaCPUSpeed[3] = SZ_CPUSPEED_LOWEST;
                    // When the hardware-info Throttling flag is false, the two extra policies are
                    // left unset and lenaCPUSpeed drops to 4. The array keeps six slots with the
                    // last two null, so loops should be bounded by lenaCPUSpeed rather than
                    // Length.
                    if (RegHKLM.SOFTWARE.Advantech.HardwareInfo.Throttling)
                    {
                        szaCPUSpeed[4]=SZ_CPUSPEED_SPEEDSMART;
                        szaCPUSpeed[5] = SZ_CPUSPEED_ADAPTIVE_SPEEDSMART;
                    }
                    else
                        lenaCPUSpeed = 4;
#endregion

                #region "CPU Throttling" 
                // Index 0 is full speed and each later index removes another 12.5%.
                szaCPUSpeedDown = new String[lenaCPUSpeedDown];
                szaCPUSpeedDown[0] = SZ_THTL_DTY_FULL;
                szaCPUSpeedDown[1] = SZ_THTL_DTY_87_5;
                szaCPUSpeedDown[2] = SZ_THTL_DTY_75_0;
                szaCPUSpeedDown[3] = SZ_THTL_DTY_62_5;
                szaCPUSpeedDown[4] = SZ_THTL_DTY_50_0;
                szaCPUSpeedDown[5] = SZ_THTL_DTY_37_5;
                szaCPUSpeedDown[6] = SZ_THTL_DTY_25_0;
                szaCPUSpeedDown[7] = SZ_THTL_DTY_12_5;

                //To use Susi's parameters 
                thaCPUSpeedDown = new THROTTLING_DUTY[lenaCPUSpeedDown];
                // For example, index 3 pairs "62.5%" with T625; CPUSpeedDownAC/DC values select
                // from these two arrays.
                thaCPUSpeedDown[0] = THROTTLING_DUTY.TFULL;
                thaCPUSpeedDown[1] = THROTTLING_DUTY.T875;
                thaCPUSpeedDown[2] = THROTTLING_DUTY.T750;
                thaCPUSpeedDown[3] = THROTTLING_DUTY.T625;
                thaCPUSpeedDown[4] = THROTTLING_DUTY.T500;
                thaCPUSpeedDown[5] = THROTTLING_DUTY.T375;
                thaCPUSpeedDown[6] = THROTTLING_DUTY.T250;
                thaCPUSpeedDown[7] = THROTTLING_DUTY.T125;
                #endregion


                #region "Display: Brightness / Idle display time"

                #region "Brightness"
                // Labels 0%–100%, filled in the same order as iaBrtness.
                szaBrtness = new String[lenaBrtness];
                szaBrtness[0] = SZ_BRIGHTNESS_0; 
                szaBrtness[1] = SZ_BRIGHTNESS_10;
                szaBrtness[2] = SZ_BRIGHTNESS_20;
                szaBrtness[3] = SZ_BRIGHTNESS_30;
                szaBrtness[4] = SZ_BRIGHTNESS_40;
                szaBrtness[5] = SZ_BRIGHTNESS_50;
                szaBrtness[6] = SZ_BRIGHTNESS_60;
                szaBrtness[7] = SZ_BRIGHTNESS_70;
                szaBrtness[8] = SZ_BRIGHTNESS_80;
                szaBrtness[9] = SZ_BRIGHTNESS_90;
                szaBrtness[10] = SZ_BRIGHTNESS_100;

                // Numeric levels matching the labels above; for example index 6 is "60%" and 60.
                iaBrtness = new int[lenaBrtness];
                iaBrtness[0]=BRIGHTNESS_0; 
                iaBrtness[1] = BRIGHTNESS_10;
                iaBrtness[2] = BRIGHTNESS_20;
                iaBrtness[3] = BRIGHTNESS_30;
                iaBrtness[4] = BRIGHTNESS_40;
                iaBrtness[5] = BRIGHTNESS_50;
                iaBrtness[6] = BRIGHTNESS_60;
                iaBrtness[7] = BRIGHTNESS_70;
                iaBrtness[8] = BRIGHTNESS_80;
                iaBrtness[9] = BRIGHTNESS_90;
                iaBrtness[10]= BRIGHTNESS_100;
                #endregion


                #region "Idle Brightness Time"
                // Starts at 1 minute and ends with Never. For example, index 4 pairs "After 10
                // minutes" with 600 seconds in iaIdleBrtness.
                szaIdleBrtness = new String[lenaIdleBrtness];
                szaIdleBrtness[0] = SZ_IDLETIMEOUT_1_MIN;
                szaIdleBrtness[1] = SZ_IDLETIMEOUT_2_MIN;
                szaIdleBrtness[2] = SZ_IDLETIMEOUT_3_MIN;
                szaIdleBrtness[3] = SZ_IDLETIMEOUT_5_MIN;
                szaIdleBrtness[4] = SZ_IDLETIMEOUT_10_MIN;
                szaIdleBrtness[5] = SZ_IDLETIMEOUT_15_MIN;
                szaIdleBrtness[6] = SZ_IDLETIMEOUT_20_MIN;
                szaIdleBrtness[7] = SZ_IDLETIMEOUT_25_MIN;
                szaIdleBrtness[8] = SZ_IDLETIMEOUT_30_MIN;
                szaIdleBrtness[9] = SZ_IDLETIMEOUT_45_MIN;
                szaIdleBrtness[10] = SZ_IDLETIMEOUT_NEVER;

                // Seconds matching szaIdleBrtness by index; the Never entry at index 10 is 0.
                iaIdleBrtness = new int[lenaIdleBrtness];
                iaIdleBrtness[0] = IDLETIMEOUT_1_MIN;
                iaIdleBrtness[1] = IDLETIMEOUT_2_MIN;
                iaIdleBrtness[2] = IDLETIMEOUT_3_MIN;
                iaIdleBrtness[3] = IDLETIMEOUT_5_MIN;
                iaIdleBrtness[4] = IDLETIMEOUT_10_MIN;
                iaIdleBrtness[5] = IDLETIMEOUT_15_MIN;
                iaIdleBrtness[6] = IDLETIMEOUT_20_MIN;
                iaIdleBrtness[7] = IDLETIMEOUT_25_MIN;
                iaIdleBrtness[8] = IDLETIMEOUT_30_MIN;
                iaIdleBrtness[9] = IDLETIMEOUT_45_MIN;
                iaIdleBrtness[10] = IDLETIMEOUT_NEVER;
#endregion

                #region "Idle display time"
                // Display timeouts have labels only; no seconds table is built for them here.
                szaIdleDisplay = new String[lenaIdleDisplay];
                szaIdleDisplay[0] = SZ_IDLETIMEOUT_1_MIN;
                szaIdleDisplay[1] = SZ_IDLETIMEOUT_2_MIN;
                szaIdleDisplay[2] = SZ_IDLETIMEOUT_3_MIN;
                szaIdleDisplay[3] = SZ_IDLETIMEOUT_5_MIN;
                szaIdleDisplay[4] = SZ_IDLETIMEOUT_10_MIN;
                szaIdleDisplay[5] = SZ_IDLETIMEOUT_15_MIN;
                szaIdleDisplay[6] = SZ_IDLETIMEOUT_20_MIN;
                szaIdleDisplay[7] = SZ_IDLETIMEOUT_25_MIN;
                szaIdleDisplay[8] = SZ_IDLETIMEOUT_30_MIN;
                szaIdleDisplay[9] = SZ_IDLETIMEOUT_45_MIN;
                szaIdleDisplay[10] = SZ_IDLETIMEOUT_1_HOUR;
                szaIdleDisplay[11] = SZ_IDLETIMEOUT_2_HOUR;
                szaIdleDisplay[12] = SZ_IDLETIMEOUT_3_HOUR;
                szaIdleDisplay[13] = SZ_IDLETIMEOUT_4_HOUR;
                szaIdleDisplay[14] = SZ_IDLETIMEOUT_5_HOUR;
                szaIdleDisplay[15] = SZ_IDLETIMEOUT_NEVER;
#endregion
                #endregion

                #region "Storage: Idle Disk time"
                // Disk timeouts start at 30 seconds and skip 1 and 2 minutes, so index 1 is 3
                // minutes here but 2 minutes in the display list.
                szaIdleDisk = new String[lenaIdleDisk];
                szaIdleDisk[0] = SZ_IDLETIMEOUT_30_SEC;
                szaIdleDisk[1] = SZ_IDLETIMEOUT_3_MIN;
                szaIdleDisk[2] = SZ_IDLETIMEOUT_5_MIN;
                szaIdleDisk[3] = SZ_IDLETIMEOUT_10_MIN;
                szaIdleDisk[4] = SZ_IDLETIMEOUT_15_MIN;
                szaIdleDisk[5] = SZ_IDLETIMEOUT_20_MIN;
                szaIdleDisk[6] = SZ_IDLETIMEOUT_25_MIN;
                szaIdleDisk[7] = SZ_IDLETIMEOUT_30_MIN;
                szaIdleDisk[8] = SZ_IDLETIMEOUT_45_MIN;
                szaIdleDisk[9] = SZ_IDLETIMEOUT_1_HOUR;
                szaIdleDisk[10] = SZ_IDLETIMEOUT_2_HOUR;
                szaIdleDisk[11] = SZ_IDLETIMEOUT_3_HOUR;
                szaIdleDisk[12] = SZ_IDLETIMEOUT_4_HOUR;
                szaIdleDisk[13] = SZ_IDLETIMEOUT_5_HOUR;
                szaIdleDisk[14] = SZ_IDLETIMEOUT_NEVER;
#endregion

                #region "Idle System Standby time"
                // The same sixteen choices as the display list, ending with Never.
                szaIdleSystemStandby = new String[lenaIdleSystemStandby];
                szaIdleSystemStandby[0] = SZ_IDLETIMEOUT_1_MIN;
                szaIdleSystemStandby[1] = SZ_IDLETIMEOUT_2_MIN;
                szaIdleSystemStandby[2] = SZ_IDLETIMEOUT_3_MIN;
                szaIdleSystemStandby[3] = SZ_IDLETIMEOUT_5_MIN;
                szaIdleSystemStandby[4] = SZ_IDLETIMEOUT_10_MIN;
                szaIdleSystemStandby[5] = SZ_IDLETIMEOUT_15_MIN;
                szaIdleSystemStandby[6] = SZ_IDLETIMEOUT_20_MIN;
                szaIdleSystemStandby[7] = SZ_IDLETIMEOUT_25_MIN;
                szaIdleSystemStandby[8] = SZ_IDLETIMEOUT_30_MIN;
                szaIdleSystemStandby[9] = SZ_IDLETIMEOUT_45_MIN;
                szaIdleSystemStandby[10] = SZ_IDLETIMEOUT_1_HOUR;
                szaIdleSystemStandby[11] = SZ_IDLETIMEOUT_2_HOUR;
                szaIdleSystemStandby[12] = SZ_IDLETIMEOUT_3_HOUR;
                szaIdleSystemStandby[13] = SZ_IDLETIMEOUT_4_HOUR;
                szaIdleSystemStandby[14] = SZ_IDLETIMEOUT_5_HOUR;
                szaIdleSystemStandby[15] = SZ_IDLETIMEOUT_NEVER;
#endregion

                #region"Idle System Hibernation Time"
                // Like the standby list but with an extra 6-hour entry before Never, giving 17
                // entries.
                szaIdleSystemHibernation = new String[lenaIdleSystemHibernation];
                szaIdleSystemHibernation[0] = SZ_IDLETIMEOUT_1_MIN;
                szaIdleSystemHibernation[1] = SZ_IDLETIMEOUT_2_MIN;
                szaIdleSystemHibernation[2] = SZ_IDLETIMEOUT_3_MIN;
                szaIdleSystemHibernation[3] = SZ_IDLETIMEOUT_5_MIN;
                szaIdleSystemHibernation[4] = SZ_IDLETIMEOUT_10_MIN;
                szaIdleSystemHibernation[5] = SZ_IDLETIMEOUT_15_MIN;
                szaIdleSystemHibernation[6] = SZ_IDLETIMEOUT_20_MIN;
                szaIdleSystemHibernation[7] = SZ_IDLETIMEOUT_25_MIN;
                szaIdleSystemHibernation[8] = SZ_IDLETIMEOUT_30_MIN;
                szaIdleSystemHibernation[9] = SZ_IDLETIMEOUT_45_MIN;
                szaIdleSystemHibernation[10] = SZ_IDLETIMEOUT_1_HOUR;
                szaIdleSystemHibernation[11] = SZ_IDLETIMEOUT_2_HOUR;
                szaIdleSystemHibernation[12] = SZ_IDLETIMEOUT_3_HOUR;
                szaIdleSystemHibernation[13] = SZ_IDLETIMEOUT_4_HOUR;
                szaIdleSystemHibernation[14] = SZ_IDLETIMEOUT_5_HOUR;
                szaIdleSystemHibernation[15] = SZ_IDLETIMEOUT_6_HOUR;
                szaIdleSystemHibernation[16] = SZ_IDLETIMEOUT_NEVER;
                #endregion

                }
            }

            /// <summary>
            /// Used to store policys that are Extended from SUSIPowerManager
            /// </summary>
            public class Policy
            {
                /// <summary>
                /// The key opened by the constructor or by Save and SaveToConfig; each one closes
                /// it on its normal path.
                /// </summary>
                private RegistryKey reg;

                /// <summary>
                /// Copied from LastID at construction; it only has a getter, so the creation order
                /// cannot be changed afterwards.
                /// </summary>
                private int TheID;

                /// <summary>
                /// to Sort the policies by ID
                /// </summary>
                public int ID { get { return TheID; } }

                private string TheDetail;
                /// <summary>
                /// Built by the constructors only; changing other properties later does not update
                /// it.
                /// </summary>
                public string Detail { get { return TheDetail; } set { TheDetail = value; } }

                /// <summary>
                /// Relative to the current user's hive; built from PolicyID, for example "Control
                /// Panel\\PowerCfg\\PowerPolicies\\3".
                /// </summary>
                private string ThePathKeyPolicyID;
                /// <summary>
                /// Registry path of the policy, PathKeyPolicy + "\" + PolicyID
                /// </summary>
                public string PathKeyPolicyID { get { return ThePathKeyPolicyID; } }

                private int ThePolicyID;
                /// <summary>
                /// Used to recognize policy items
                /// </summary>
                public int PolicyID { get { return ThePolicyID; } }

                /// <summary>
                /// Kept in the unnamed default value of the policy key. The creating constructor
                /// always sets DEF_DEFAULT, and the loading one reads whatever is stored.
                /// </summary>
                private string TheDefault;
                /// <summary>
                /// To specify SUSIPowerManager's Default mode policies, see DEF_DEFAULT
                /// To specify SUSIPowerManager's customized mode.
                /// </summary>
                public string Default { get { return TheDefault; } set { TheDefault = value; } }

                private string TheName;
                /// <summary>
                /// the policy's name
                /// </summary>
                public string Name { get { return TheName; } set { TheName = value; } }

                private string TheDescription;
                /// <summary>
                /// the policy's description
                /// </summary>
                public string Description { get { return TheDescription; } set { TheDescription = value; } }

                private ALLOW_MOD TheAllowModification;
                /// <summary>
                /// to specify the item can be changed by user or not.
                /// </summary>
                public ALLOW_MOD AllowModification { get { return TheAllowModification; } set { TheAllowModification = value; } }

                /// <summary>
                /// CPU speed values are stored by Save; the loading constructor takes them from its
                /// caller instead of the registry.
                /// </summary>
                private Int32 TheCPUSpeedAC;
                public Int32 CPUSpeedAC { get { return TheCPUSpeedAC; } set { TheCPUSpeedAC = value; } }
                private Int32 TheCPUSpeedDC;
                public Int32 CPUSpeedDC { get { return TheCPUSpeedDC; } set { TheCPUSpeedDC = value; } }
                private Int32 TheCPUSpeedDownAC;
                /// <summary>
                /// Index of the CPU throttling duty, 0~7.
                /// </summary>
                public Int32 CPUSpeedDownAC { get { return TheCPUSpeedDownAC; } set { TheCPUSpeedDownAC = value; } }
                private Int32 TheCPUSpeedDownDC;
                public Int32 CPUSpeedDownDC { get { return TheCPUSpeedDownDC; } set { TheCPUSpeedDownDC = value; } }

                /// <summary>
                /// The default, idle and lower brightness pairs are the values SaveToConfig copies
                /// into the machine config.
                /// </summary>
                private Int32 TheDefaultBrtnessAC;
                public Int32 DefaultBrtnessAC { get { return TheDefaultBrtnessAC; } set { TheDefaultBrtnessAC = value; } }
                private Int32 TheDefaultBrtnessDC;
                public Int32 DefaultBrtnessDC { get { return TheDefaultBrtnessDC; } set { TheDefaultBrtnessDC = value; } }

                private Int32 TheIdleBrtnessAC;
                public Int32 IdleBrtnessAC { get { return TheIdleBrtnessAC; } set { TheIdleBrtnessAC = value; } }
                private Int32 TheIdleBrtnessDC;
                public Int32 IdleBrtnessDC { get { return TheIdleBrtnessDC; } set { TheIdleBrtnessDC = value; } }

                private Int32 TheLowerBrtnessAC;
                public Int32 LowerBrtnessAC { get { return TheLowerBrtnessAC; } set { TheLowerBrtnessAC = value; } }
                private Int32 TheLowerBrtnessDC;
                public Int32 LowerBrtnessDC { get { return TheLowerBrtnessDC; } set { TheLowerBrtnessDC = value; } }

                /// <summary>
                /// The idle timeout pairs come from the caller in both constructors and are written
                /// only by Save.
                /// </summary>
                private Int32 TheIdleDisplayAC;
                public Int32 IdleDisplayAC { get { return TheIdleDisplayAC; } set { TheIdleDisplayAC = value; } }
                private Int32 TheIdleDisplayDC;
                public Int32 IdleDisplayDC { get { return TheIdleDisplayDC; } set { TheIdleDisplayDC = value; } }

                private Int32 TheIdleDiskAC;
                public Int32 IdleDiskAC { get { return TheIdleDiskAC; } set { TheIdleDiskAC = value; } }
                private Int32 TheIdleDiskDC;
                public Int32 IdleDiskDC { get { return TheIdleDiskDC; } set { TheIdleDiskDC = value; } }

                private Int32 TheIdleStandbyAC;
                public Int32 IdleStandbyAC { get { return TheIdleStandbyAC; } set { TheIdleStandbyAC = value; } }
                private Int32 TheIdleStandbyDC;
                public Int32 IdleStandbyDC { get { return TheIdleStandbyDC; } set { TheIdleStandbyDC = value; } }

                private Int32 TheIdleHibernationAC;
                public Int32 IdleHibernationAC { get { return TheIdleHibernationAC; } set { TheIdleHibernationAC = value; } }
                private Int32 TheIdleHibernationDC;
                public Int32 IdleHibernationDC { get { return TheIdleHibernationDC; } set { TheIdleHibernationDC = value; } }
                //Constructor : to create a new policy, then write it to  reg

                public Policy(int iPolicyID,
                              string szName,
                              string szDescription,
                              ALLOW_MOD nAllowModification,
                              int iCPUSpeedAC,
                              int iCPUSpeedDC,
                              int iCPUSpeedDownAC,
                              int iCPUSpeedDownDC,
                              int iDefaultBrtnessAC,
                              int iDefaultBrtnessDC,
                              int iIdleBrtnessAC,
                              int iIdleBrtnessDC,
                              int iLowerBrtnessAC,
                              int iLowerBrtnessDC,
                              int iIdleDisplayAC,
                              int iIdleDisplayDC,
                              int iIdleDiskAC,
                              int iIdleDiskDC,
                              int iIdleStandbyAC,
                              int iIdleStandbyDC,
                              int iIdleHibernationAC,
                              int iIdleHibernationDC)
                {
                    // First, set member data
                    ThePolicyID = iPolicyID;
                    // Always DEF_DEFAULT for a policy built here, whatever the registry already
                    // holds.
                    TheDefault = DEF_DEFAULT;
                    // Keeps the separator out of Detail so that splitting always gives the same
                    // pieces; for example "Eco<*_*>Mode" becomes "Eco<string prohibited>Mode".
                    TheName = (szName.Contains("<*_*>")) ? szName.Replace("<*_*>", "<string prohibited>") : szName;
                    TheDescription = (szDescription.Contains("<*_*>")) ? szDescription.Replace("<*_*>", "<string prohibited>") : szDescription;
                    TheAllowModification = nAllowModification;
                    TheCPUSpeedAC = iCPUSpeedAC;
                    TheCPUSpeedDC = iCPUSpeedDC;
                    TheCPUSpeedDownAC=iCPUSpeedDownAC;
                    TheCPUSpeedDownDC = iCPUSpeedDownDC;
                    TheDefaultBrtnessAC=iDefaultBrtnessAC;
                    TheDefaultBrtnessDC=iDefaultBrtnessDC;
                    TheIdleBrtnessAC=iIdleBrtnessAC;
                    TheIdleBrtnessDC=iIdleBrtnessDC;
                    TheLowerBrtnessAC=iLowerBrtnessAC;
                    TheLowerBrtnessDC=iLowerBrtnessDC;
                    TheIdleDisplayAC = iIdleDisplayAC;
                    TheIdleDisplayDC = iIdleDisplayDC;
                    TheIdleDiskAC = iIdleDiskAC;
                    TheIdleDiskDC = iIdleDiskDC;
                    TheIdleStandbyAC = iIdleStandbyAC;
                    TheIdleStandbyDC = iIdleStandbyDC;
                    TheIdleHibernationAC = iIdleHibernationAC;
                    TheIdleHibernationDC = iIdleHibernationDC;

                    // Taken before the increment at the end, so IDs follow creation order from 0.
                    TheID = LastID;
                    // Twenty-three fields, each followed by the separator, giving 24 pieces on
                    // split with the last one empty. AllowModification goes in by enum name, for
                    // example "READ_WRITE".
                    TheDetail =  TheName + "<*_*>" + ThePolicyID.ToString()
                                         + "<*_*>" + TheDefault
                                         + "<*_*>" + TheDescription
                                         + "<*_*>" + TheAllowModification.ToString()
                                         + "<*_*>" + TheCPUSpeedAC.ToString()
                                         + "<*_*>" + TheCPUSpeedDC.ToString()
                                         + "<*_*>" + TheCPUSpeedDownAC.ToString()
                                         + "<*_*>" + TheCPUSpeedDownDC.ToString()
                                         + "<*_*>" + TheDefaultBrtnessAC.ToString()
                                         + "<*_*>" + TheDefaultBrtnessDC.ToString()
                                         + "<*_*>" + TheIdleBrtnessAC.ToString()
                                         + "<*_*>" + TheIdleBrtnessDC.ToString()
                                         + "<*_*>" + TheLowerBrtnessAC.ToString()
                                         + "<*_*>" + TheLowerBrtnessDC.ToString()
                                         + "<*_*>" + TheIdleDisplayAC.ToString()
                                         + "<*_*>" + TheIdleDisplayDC.ToString()
                                         + "<*_*>" + TheIdleDiskAC.ToString()
                                         + "<*_*>" + TheIdleDiskDC.ToString()
                                         + "<*_*>" + TheIdleStandbyAC.ToString()
                                         + "<*_*>" + TheIdleStandbyDC.ToString()
                                         + "<*_*>" + TheIdleHibernationAC.ToString()
                                         + "<*_*>" + TheIdleHibernationDC.ToString()
                                         + "<*_*>";
                    // Save writes to this path, so it must be set before the call below.
                    ThePathKeyPolicyID = PathKeyPolicy + "\\" + ThePolicyID.ToString();
                    //  Save the values to registry, then increase "LastID"

                    Save();

                    // The counter advances even when Save only logged a failure.
                    LastID++;
                }

                /// <summary>
                /// Loads a stored policy. The name, description, permission, throttle and
                /// brightness values come from the registry; CPU speed and idle values come from
                /// the caller.
                /// </summary>
                public Policy(int iPolicyID, int iCPUSpeedAC, int iCPUSpeedDC
                                   , int iIdleDisplayAC, int iIdleDisplayDC
                                   , int iIdleDiskAC, int iIdleDiskDC
                                   , int iIdleStandbyAC, int iIdleStandbyDC
                                   , int iIdleHibernationAC, int iIdleHibernationDC)
                {
                    try
                    {
                        ThePathKeyPolicyID = PathKeyPolicy + "\\" + iPolicyID.ToString();
                        // Read-only under the current user. A missing key yields null, the first
                        // GetValue throws, and the catch logs the error with only the path and
                        // nothing else set; LastID is not incremented.
                        reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ThePathKeyPolicyID, false);

                        ThePolicyID = iPolicyID;
                        // An empty value name reads the key's unnamed default value; a missing one
                        // becomes "".
                        TheDefault = Convert.ToString(reg.GetValue(""));
                        TheName = Convert.ToString(reg.GetValue("Name", "-"));
                        TheDescription = Convert.ToString(reg.GetValue("Description", "-"));
                        // The fallback is the boxed READ_ONLY, which converts to 0. A stored DWORD
                        // comes back as an int and converts to the same 0 or 1.
                        TheAllowModification = (ALLOW_MOD)Convert.ToUInt32(reg.GetValue("AllowModification", ALLOW_MOD.READ_ONLY));

                        TheCPUSpeedAC = iCPUSpeedAC;
                        TheCPUSpeedDC = iCPUSpeedDC;
                        // The fallbacks 0, 10 and 9 equal the DEF_CPUSPEEDDOWN_*,
                        // DEF_DEFAULTBRTNESS_*, DEF_IDLEBRTNESS_* and DEF_LOWERBRTNESS_*
                        // constants.
                        TheCPUSpeedDownAC = Convert.ToInt32(reg.GetValue(ValCPUSpeedDownAC, 0));
                        TheCPUSpeedDownDC = Convert.ToInt32(reg.GetValue(ValCPUSpeedDownDC, 0));
                        TheDefaultBrtnessAC = Convert.ToInt32(reg.GetValue(ValDefaultBrtnessAC, 10));
                        TheDefaultBrtnessDC = Convert.ToInt32(reg.GetValue(ValDefaultBrtnessDC, 10));
                        TheIdleBrtnessAC = Convert.ToInt32(reg.GetValue(ValIdleBrtnessAC, 10));
                        TheIdleBrtnessDC = Convert.ToInt32(reg.GetValue(ValIdleBrtnessDC, 10));
                        TheLowerBrtnessAC = Convert.ToInt32(reg.GetValue(ValLowerBrtnessAC, 9));
                        TheLowerBrtnessDC = Convert.ToInt32(reg.GetValue(ValLowerBrtnessDC, 9));
                        reg.Close();
                        // Set after the key is closed, because they come from the parameters
                        // rather than the registry.
                        TheIdleDisplayAC = iIdleDisplayAC;
                        TheIdleDisplayDC = iIdleDisplayDC;
                        TheIdleDiskAC = iIdleDiskAC;
                        TheIdleDiskDC = iIdleDiskDC;
                        TheIdleStandbyAC = iIdleStandbyAC;
                        TheIdleStandbyDC = iIdleStandbyDC;
                        TheIdleHibernationAC = iIdleHibernationAC;
                        TheIdleHibernationDC = iIdleHibernationDC;

                        // ID and Detail follow the same rules as the creating constructor; this
                        // constructor does not call Save.
                        TheID = LastID;
                        TheDetail =  TheName + "<*_*>" + ThePolicyID.ToString()
                                             + "<*_*>" + TheDefault
                                             + "<*_*>" + TheDescription
                                             + "<*_*>" + TheAllowModification.ToString()
                                             + "<*_*>" + TheCPUSpeedAC.ToString()
                                             + "<*_*>" + TheCPUSpeedDC.ToString()
                                             + "<*_*>" + TheCPUSpeedDownAC.ToString()
                                             + "<*_*>" + TheCPUSpeedDownDC.ToString()
                                             + "<*_*>" + TheDefaultBrtnessAC.ToString()
                                             + "<*_*>" + TheDefaultBrtnessDC.ToString()
                                             + "<*_*>" + TheIdleBrtnessAC.ToString()
                                             + "<*_*>" + TheIdleBrtnessDC.ToString()
                                             + "<*_*>" + TheLowerBrtnessAC.ToString()
                                             + "<*_*>" + TheLowerBrtnessDC.ToString()
                                             + "<*_*>" + TheIdleDisplayAC.ToString()
                                             + "<*_*>" + TheIdleDisplayDC.ToString()
                                             + "<*_*>" + TheIdleDiskAC.ToString()
                                             + "<*_*>" + TheIdleDiskDC.ToString()
                                             + "<*_*>" + TheIdleStandbyAC.ToString()
                                             + "<*_*>" + TheIdleStandbyDC.ToString()
                                             + "<*_*>" + TheIdleHibernationAC.ToString()
                                             + "<*_*>" + TheIdleHibernationDC.ToString()
                                             + "<*_*>";

                        // Reached only on success, so a failed load does not consume an ID.
                        LastID++;

                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SP", "Load power policies failed (exception:" + ex.ToString() + ")");
                    }
                }

                
                /// <summary>
                /// To save the rather "Config" to PathKeyConfig.xx,so that be sustained.
                /// </summary>
                public void SaveToConfig()
                {
                    // Writes only the eight throttle and brightness values into the local-machine
                    // PathKeyConfig, where the static CPUSpeedDownAC through LowerBrtnessDC
                    // getters read them back.
                    try
                    {
                        reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        reg.SetValue(ValCPUSpeedDownAC, TheCPUSpeedDownAC);
                        reg.SetValue(ValCPUSpeedDownDC, TheCPUSpeedDownDC);
                        reg.SetValue(ValDefaultBrtnessAC, TheDefaultBrtnessAC);
                        reg.SetValue(ValDefaultBrtnessDC, TheDefaultBrtnessDC);
                        reg.SetValue(ValIdleBrtnessAC, TheIdleBrtnessAC);
                        reg.SetValue(ValIdleBrtnessDC, TheIdleBrtnessDC);
                        reg.SetValue(ValLowerBrtnessAC, TheLowerBrtnessAC);
                        reg.SetValue(ValLowerBrtnessDC, TheLowerBrtnessDC);
                        reg.Close();
                    }
                    catch (Exception ex)
                    {
                        // A failed write is only logged; the policy object itself is unchanged.
                        Dispatcher.Log("SP", "Save error(exception:" + ex.ToString() + ")");
                    }
                }

                /// <summary>
                /// To save the rather "Policy" to PathKeyPolicy.xx,so that be sustained
                /// </summary>
                public void Save()
                {
                    // Writes all fields to the policy key under the current user.
                    try
                    {
                        // OpenSubKey returns null when the policy key does not exist. The first
                        // SetValue then throws, the catch logs it and nothing is stored, so the
                        // key has to exist before Save is called.
                        reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ThePathKeyPolicyID, true);

                        // Writes the key's unnamed default value.
                        reg.SetValue("", TheDefault);
                        reg.SetValue("Name", TheName);
                        reg.SetValue("Description", TheDescription);
                        // Forcing DWord stores the number 0 or 1, which the loading constructor
                        // converts with Convert.ToUInt32.
                        reg.SetValue("AllowModification", TheAllowModification, RegistryValueKind.DWord);
                        reg.SetValue("CPUSpeedAC", TheCPUSpeedAC);
                        reg.SetValue("CPUSpeedDC", TheCPUSpeedDC);
                        reg.SetValue(ValCPUSpeedDownAC, TheCPUSpeedDownAC);
                        reg.SetValue(ValCPUSpeedDownDC, TheCPUSpeedDownDC);
                        reg.SetValue(ValDefaultBrtnessAC, TheDefaultBrtnessAC);
                        reg.SetValue(ValDefaultBrtnessDC, TheDefaultBrtnessDC);
                        reg.SetValue(ValIdleBrtnessAC, TheIdleBrtnessAC);
                        reg.SetValue(ValIdleBrtnessDC, TheIdleBrtnessDC);
                        reg.SetValue(ValLowerBrtnessAC, TheLowerBrtnessAC);
                        reg.SetValue(ValLowerBrtnessDC, TheLowerBrtnessDC);
                        // The idle values are written here only; SaveToConfig does not copy them.
                        reg.SetValue("IdleDisplayAC", TheIdleDisplayAC);
                        reg.SetValue("IdleDisplayDC", TheIdleDisplayDC);
                        reg.SetValue("IdleDiskAC", TheIdleDiskAC);
                        reg.SetValue("IdleDiskDC", TheIdleDiskDC);
                        reg.SetValue("IdleStandbyAC", TheIdleStandbyAC);
                        reg.SetValue("IdleStandbyDC", TheIdleStandbyDC);
                        reg.SetValue("IdleHibernationAC", TheIdleHibernationAC);
                        reg.SetValue("IdleHibernationDC", TheIdleHibernationDC);
                        reg.Close();
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Log("SP", "Save error(exception:" + ex.ToString() + ")");
                    }
                }
            }


            /// <summary>
            /// To return the PowerSource : 
            /// AC_POWERED,DC_POWERED,UNKNOWN,
            /// </summary>
            /// <remarks>
            /// 1. In order to return value fast and correctly, you must call this function first
            /// 2. For PowerStatus has no AC_DC change Event, you must call this function when PowerSource changed.
            /// </remarks>
            /// <returns></returns>
            public static POWER_SOURCE CheckPowerSource()
            {
                #region USE_PowerSource via PowerStatus
                    // Finds the PowerLineStatus property by name through reflection and reads it
                    // from SystemInformation.PowerStatus. The result is then matched on the text
                    // of its enum name.
                    Type t = typeof(System.Windows.Forms.PowerStatus);

                    System.Reflection.PropertyInfo[] pis = t.GetProperties();
                    System.Reflection.PropertyInfo pi = null;

                    for (int n = 0; n < pis.Length; n++)
                    {
                        if (pis[n].Name == "PowerLineStatus")
                        {
                            pi = pis[n];
                            break;
                        }
                    }

                    object result;
                    try
                    {
                        // This getter can throw NotImplementedException; that case is reported as
                        // UNKNOWN instead of failing.
                        result = pi.GetValue(SystemInformation.PowerStatus, null);
                    }
                    catch (NotImplementedException)
                    {
                        // Mono's X11 driver does not report the power line.
                        return POWER_SOURCE.UNKNOWN;
                    }
                    // "Online" means AC and "Offline" means battery; any other name, such as
                    // Unknown, falls through to UNKNOWN.
                    switch (result.ToString())
                    {
                        case "Online":
                            return POWER_SOURCE.AC_POWERED;
                        case "Offline":
                            return POWER_SOURCE.DC_POWERED;
                    }

                         return POWER_SOURCE.UNKNOWN;
                #endregion USE_PowerSource via PowerStatus
            }

            #region SUSI Default
            /// <summary>
            /// Read from the current user's PowerCfg key. A missing value reads as 0, while a
            /// failure returns UInt32.MaxValue.
            /// </summary>
            public static UInt32 CurrentPowerPolicyID
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PathKeyPwrConfig, false);
                        return Convert.ToUInt32(Registry.GetValue(ValCurrentPowerPolicy));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyPwrConfig, ValCurrentPowerPolicy,
                                               e);
                        return UInt32.MaxValue;
                    }
                }
            }

            /// <summary>
            /// First evaluates CurrentPowerPolicyID, which opens its own key, then opens that
            /// policy's key. If the ID read failed, the path ends in "4294967295", the open returns
            /// null and the getter reports the failure and returns "-".
            /// </summary>
            public static string CurrentPowerPolicyName
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PathKeyPolicy + "\\" + CurrentPowerPolicyID.ToString(), false);
                        return Convert.ToString(Registry.GetValue("Name"));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyPolicy + "\\" + CurrentPowerPolicyID.ToString(), "Name",
                                               e);
                        return "-";
                    }
                }
            }

            #endregion SUSI Default




            #region PowerManager Configuration 
            /// <summary>
            /// A missing value reads as 0, which is also a valid duty index (full speed); -1
            /// appears only on failure.
            /// </summary>
            public static int CPUSpeedDownAC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValCPUSpeedDownAC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCPUSpeedDownAC,
                                               e);
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Same read rules as CPUSpeedDownAC, for the battery value.
            /// </summary>
            public static int CPUSpeedDownDC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValCPUSpeedDownDC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCPUSpeedDownDC,
                                               e);
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Reads the value SaveToConfig wrote; a missing value gives 0, a failure gives -1.
            /// </summary>
            public static int DefaultBrtnessAC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValDefaultBrtnessAC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValDefaultBrtnessAC,
                                               e);
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Same rules as DefaultBrtnessAC, for the battery value.
            /// </summary>
            public static int DefaultBrtnessDC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValDefaultBrtnessDC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValDefaultBrtnessDC,
                                               e);
                        return -1;
                    }
                }
            }

            /// <summary>
            /// Affect the idle to dim the brightness.
            /// </summary>
            public static int IdleBrtnessAC
            {
                // A missing value gives 0, a failure gives -1; the value comes from the last
                // SaveToConfig.
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValIdleBrtnessAC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValIdleBrtnessAC,
                                               e);
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Same rules as IdleBrtnessAC, for the battery value.
            /// </summary>
            public static int IdleBrtnessDC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValIdleBrtnessDC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValIdleBrtnessDC,
                                               e);
                        return -1;
                    }
                }
            }

            /// <summary>
            /// A missing value gives 0 and a failure gives -1; the value comes from the last
            /// SaveToConfig.
            /// </summary>
            public static int LowerBrtnessAC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValLowerBrtnessAC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValLowerBrtnessAC,
                                               e);
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Same rules as LowerBrtnessAC, for the battery value.
            /// </summary>
            public static int LowerBrtnessDC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValLowerBrtnessDC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValLowerBrtnessDC,
                                               e);
                        return -1;
                    }
                }
            }
            #endregion PowerManager Configuration 

            #region Registry
            /***************************** Temperature **********************************************/
            public static bool WarningTempProtection
            {
                // The setter stores the bool as "True"/"False" text. A missing value and a failed
                // read both return false, so the two cannot be told apart.
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValWarningTempProtection));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValWarningTempProtection,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValWarningTempProtection, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValWarningTempProtection,

                                               e);
                    }
                }
            }
            /// <summary>
            /// Same storage and fallback rules as WarningTempProtection.
            /// </summary>
            public static bool CriticalTempProtection
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValCriticalTempProtection));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCriticalTempProtection,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValCriticalTempProtection, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValCriticalTempProtection,
                                               e);
                    }
                }
            }

            /// <summary>
            /// An int is stored as a DWORD; a missing value reads as 0 and a failure returns -1.
            /// </summary>
            public static int TempW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValTempW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValTempW,
                                               e);
                        return -1;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValTempW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValTempW,
                                               e);
                    }
                }
            }
            /// <summary>
            /// Same rules as TempW.
            /// </summary>
            public static int TempC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToInt32(Registry.GetValue(ValTempC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValTempC,
                                               e);
                        return -1;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValTempC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValTempC,
                                               e);
                    }
                }
            }
            /// <summary>
            /// A bool stored as text; false is returned when the value is missing or the read
            /// fails.
            /// </summary>
            public static bool SmartDownSpeedW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValSmartDownSpeedW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValSmartDownSpeedW,
                                               e);
                        return false;
                    }
                }

                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValSmartDownSpeedW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValSmartDownSpeedW,
                                               e);
                    }
                }
            }

            /// <summary>
            /// A bool stored as text, with false on a missing value or a failure.
            /// </summary>
            public static bool ShowNotifyWindowW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValShowNotifyWindowW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShowNotifyWindowW,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValShowNotifyWindowW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShowNotifyWindowW,
                                               e);
                    }
                }
            }

            /// <summary>
            /// Same rules as ShowNotifyWindowW.
            /// </summary>
            public static bool ShowNotifyWindowC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValShowNotifyWindowC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShowNotifyWindowC,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValShowNotifyWindowC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShowNotifyWindowC,
                                               e);
                    }
                }
            }

            /// <summary>
            /// A bool stored as text, with false on a missing value or a failure.
            /// </summary>
            public static bool ShutdownC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValShutdownC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShutdownC,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValShutdownC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValShutdownC,
                                               e);
                    }
                }
            }
            /// <summary>
            /// A bool stored as text; it is kept separately from the path held in RunExePathW.
            /// </summary>
            public static bool RunExeW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValRunExeW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExeW,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValRunExeW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExeW,
                                               e);
                    }
                }
            }
            /// <summary>
            /// Same rules as RunExeW.
            /// </summary>
            public static bool RunExeC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValRunExeC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExeC,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValRunExeC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExeC,
                                               e);
                    }
                }
            }
            /// <summary>
            /// A path stored as plain text; a missing value gives "" and a failure gives "-".
            /// </summary>
            public static string RunExePathW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValRunExePathW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExePathW,
                                               e);
                        return "-";
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValRunExePathW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExePathW,
                                               e);
                    }
                }
            }
            /// <summary>
            /// Same rules as RunExePathW.
            /// </summary>
            public static string RunExePathC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValRunExePathC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExePathC,
                                               e);
                        return "-";
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValRunExePathC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValRunExePathC,
                                               e);
                    }
                }
            }
            /// <summary>
            /// A bool stored as text, with false on a missing value or a failure.
            /// </summary>
            public static bool EventLogW
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValEventLogW));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValEventLogW,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValEventLogW, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValEventLogW,
                                               e);
                    }
                }
            }
            /// <summary>
            /// Same rules as EventLogW.
            /// </summary>
            public static bool EventLogC
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToBoolean(Registry.GetValue(ValEventLogC));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValEventLogC,
                                               e);
                        return false;
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValEventLogC, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValEventLogC,
                                               e);
                    }
                }
            }
            
            /// <summary>
            /// Kept as text; its format is not parsed or checked here, and a failure returns "-".
            /// </summary>
            public static string SusiDefaultPolicyIDs
            {
                get
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                        return Convert.ToString(Registry.GetValue(ValSusiDefaultPolicyIDs));
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValSusiDefaultPolicyIDs,
                                               e);
                        return "-";
                    }
                }
                set
                {
                    try
                    {
                        Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                        Registry.SetValue(ValSusiDefaultPolicyIDs, value);
                    }
                    catch (Exception e)
                    {
                        RegHKLM.ShowException(PathKeyConfig, ValSusiDefaultPolicyIDs,
                                               e);
                    }
                }
            }
            #endregion Registry


            //---------------------------------------------------------
            //
            //    Export / Import the whole settings
            //
            //---------------------------------------------------------
            //constant variables 
            public const string DEF_FILENAME = "PowerMgr.adv";
            /// <summary>
            /// The same filter string used by the other managers' backup dialogs.
            /// </summary>
            public const string szDIAG_FILTER = "Configuration Files (*.adv)|*.adv";
            private const string szCFGFILE_HEADER = "Advantech Power Manager For Windows XP";

            /// <summary>
            /// Value name read from the current user's PathKeyPwrConfig by CurrentPowerPolicyID.
            /// </summary>
            public const string ValCurrentPowerPolicy = "CurrentPowerPolicy";
            public const string ValSusiDefaultPolicyIDs = "SusiDefaultPolicyIDs";
            /// <summary>
            /// PathKeyPwrConfig and PathKeyPolicy are opened under the current user, while
            /// PathKeyConfig is opened under the local machine.
            /// </summary>
            public const string PathKeyPwrConfig = "Control Panel\\PowerCfg";
            public const string PathKeyPolicy = "Control Panel\\PowerCfg\\PowerPolicies";
            public const string PathKeyConfig = "SOFTWARE\\Advantech\\Utility\\PowerManager\\Config";
            // Configuration  
            public const string ValCPUSpeedDownAC = "CPUSpeedDownAC";
            /// <summary>
            /// These value names are shared by the policy subkeys and the machine config, which is
            /// what lets SaveToConfig copy values across.
            /// </summary>
            public const string ValCPUSpeedDownDC = "CPUSpeedDownDC";
            public const string ValDefaultBrtnessAC = "DefaultBrtnessAC";
            public const string ValDefaultBrtnessDC = "DefaultBrtnessDC";
            public const string ValIdleBrtnessAC = "IdleBrtnessAC";
            public const string ValIdleBrtnessDC = "IdleBrtnessDC";
            public const string ValLowerBrtnessAC = "LowerBrtnessAC";
            public const string ValLowerBrtnessDC = "LowerBrtnessDC";
            /// <summary>
            /// The W and C suffixes pair each option into two parallel sets, each with its own
            /// protection flag, temperature, notify, run and log values.
            /// </summary>
            public const string ValWarningTempProtection = "WarningTempProtection";
            public const string ValTempW = "TempW";
            public const string ValSmartDownSpeedW = "SmartDownSpeedW";
            public const string ValShowNotifyWindowW = "ShowNotifyWindowW";
            public const string ValRunExeW = "RunExeW";
            public const string ValRunExePathW = "RunExePathW";
            public const string ValEventLogW = "EventLogW";
            public const string ValCriticalTempProtection = "CriticalTempProtection";
            public const string ValTempC = "TempC";
            public const string ValShutdownC = "ShutdownC";
            public const string ValShowNotifyWindowC = "ShowNotifyWindowC";
            public const string ValRunExeC = "RunExeC";
            public const string ValRunExePathC = "RunExePathC";
            public const string ValEventLogC = "EventLogC";
            // SUSI Manager Default
            public const string DEF_DEFAULT = "SUSI";
            /// <summary>
            /// Equals the length of ASZ_DEF_SUSIPOLICYNAME.
            /// </summary>
            public const int NUM_DEF_SUSIPOLICY = 1;
            public const string DEF_DESCRIPTION = "-";
            /// <summary>
            /// Defaults used to build DefaultEmptyPS; the loading constructor repeats several of
            /// them as literals.
            /// </summary>
            public const int DEF_CPUSPEED_AC = 1;
            public const int DEF_CPUSPEED_DC = 2;
            public const int DEF_CPUSPEEDDOWN_AC = 0;
            public const int DEF_CPUSPEEDDOWN_DC = 0;
            public const int DEF_IDLEBRTNESS_AC = 10;
            public const int DEF_IDLEBRTNESS_DC = 10;
            public const int DEF_DEFAULTBRTNESS_AC = 10;
            public const int DEF_DEFAULTBRTNESS_DC = 10;
            public const int DEF_LOWERBRTNESS_AC = 9;
            public const int DEF_LOWERBRTNESS_DC = 9;
            public const int DEF_IDLEDISPLAY_AC = 7;
            public const int DEF_IDLEDISPLAY_DC = 3;
            public const int DEF_IDLEDISK_AC = 5;
            public const int DEF_IDLEDISK_DC = 1;
            public const int DEF_IDLESTANDBY_AC = 15;
            public const int DEF_IDLESTANDBY_DC = 3;
            public const int DEF_IDLEHIBERNATION_AC = 16;
            public const int DEF_IDLEHIBERNATION_DC = 12;

            /// <summary>
            /// Shared counter for Policy IDs, incremented after each successful construction.
            /// </summary>
            public static int LastID = 0;
            public static string[] ASZ_DEF_SUSIPOLICYNAME = { "Defaul SUSI Policy" };
            /// <summary>
            /// Put a policy name in front to get a Detail-like string: name, an empty policy-ID
            /// slot, DEF_DEFAULT, "-", "READ_WRITE", then the 18 defaults. Unlike Detail it has no
            /// trailing separator, so splitting it gives 23 pieces instead of 24.
            /// </summary>
            public static string DefaultEmptyPS = "<*_*>" + "<*_*>" + DEF_DEFAULT
                                                  + "<*_*>" + "-"
                                                  + "<*_*>" + ALLOW_MOD.READ_WRITE
                                                  + "<*_*>" + DEF_CPUSPEED_AC
                                                  + "<*_*>" + DEF_CPUSPEED_DC
                                                  + "<*_*>" + DEF_CPUSPEEDDOWN_AC
                                                  + "<*_*>" + DEF_CPUSPEEDDOWN_DC
                                                  + "<*_*>" + DEF_DEFAULTBRTNESS_AC
                                                  + "<*_*>" + DEF_DEFAULTBRTNESS_DC
                                                  + "<*_*>" + DEF_IDLEBRTNESS_AC
                                                  + "<*_*>" + DEF_IDLEBRTNESS_DC
                                                  + "<*_*>" + DEF_LOWERBRTNESS_AC
                                                  + "<*_*>" + DEF_LOWERBRTNESS_DC
                                                  + "<*_*>" + DEF_IDLEDISPLAY_AC
                                                  + "<*_*>" + DEF_IDLEDISPLAY_DC
                                                  + "<*_*>" + DEF_IDLEDISK_AC
                                                  + "<*_*>" + DEF_IDLEDISK_DC
                                                  + "<*_*>" + DEF_IDLESTANDBY_AC
                                                  + "<*_*>" + DEF_IDLESTANDBY_DC
                                                  + "<*_*>" + DEF_IDLEHIBERNATION_AC
                                                  + "<*_*>" + DEF_IDLEHIBERNATION_DC;
        }
    }
}
