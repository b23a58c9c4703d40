/*
 * Wraps the native Susi.dll through P/Invoke and exposes its board features as nested classes:
 * core (boot counter, run timer, CPU), watchdog, GPIO, SMBus, I2C, video control and hardware
 * monitor. Constructing the first Susi instance initialises the DLL and builds one object per
 * feature. Each feature constructor probes its feature through a Susi...Available call and caches
 * ranges, masks or type flags in static fields that the nested classes read later. A wrapped call
 * that fails (usually a zero result, a negative one for a few calls) goes to the feature's static
 * Error.Get(); success writes ERROR_SUCCESS to Error.Code. Because all state is static, every Susi
 * instance shares the feature objects, and a reference count decides when the last Dispose closes
 * them and shuts the DLL down.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Susi.Collections.API
{
	/// <summary>
	/// Wrapper of the SUSI native library giving access to core, watch-dog timer, GPIO, SMBus, I2C, video control and hardware monitor features.
	/// </summary>
	public partial class Susi: IDisposable
	{
		#region Constants & structures
		/// <summary>
		/// All-ones value used to pre-fill out parameters and returned by 32-bit getters as a
		/// failure sentinel; for example BOOTCOUNTER.Count returns 0xFFFFFFFF when the native call
		/// fails.
		/// </summary>
		private static uint UINT32_INIT = 0xFFFFFFFF; 
		/// <summary>
		/// 64-bit counterpart. The GPIO mask getters return it on failure, and CheckFeature stores
		/// it in both GPIO masks when GPIO is unavailable.
		/// </summary>
		private static ulong UINT64_INIT = 0xFFFFFFFFFFFFFFFF; 
		/// <summary>
		/// Written to a feature's Error.Code after every successful native call. GPIO.PinArrayList
		/// compares Error.Code against it to stop after a failed read.
		/// </summary>
		public static int ERROR_SUCCESS = 0;
		#endregion
		/// <summary>
		/// Create a new instance of the Susi class and retrieve handles to the various features of SUSI.
		/// </summary>
		public Susi() 
		{
			// WinCE caches the platform check once per process. -1 means not yet checked, 1 means
			// Windows CE and 0 means any other platform.
			if(WinCE == -1)
                WinCE = (Environment.OSVersion.Platform == PlatformID.WinCE) ? 1 : 0;

            // Only the first live instance initialises the native DLL and builds the shared
            // feature objects; later instances just add to the count. The null checks below keep
            // feature objects that still exist from being rebuilt.
            if (CountInstance == 0)
			{ 
				// SusiDllInit returns 0 on failure. The last DLL error code goes into the
				// exception text, and the count is not incremented, so a failed constructor leaves
				// nothing to release.
				if (DLL.SusiDllInit() == 0)
					throw new Exception("SusiDllInit failed! ErrorCode = " + Convert.ToString(DLL.SusiDllGetLastError()));
				else
				{
					// Any of these feature constructors can throw if its probe fails. The
					// exception propagates before CountInstance is incremented, and features built
					// before the failing one stay in their static fields.
					if (core == null)
						core = new CORE();
					if (wdt == null)		
						wdt = new WDT();
					if (gpio == null)
						gpio = new GPIO();
					if (smb == null)
						smb = new SMBUS();
					if (iic == null)
						iic = new IIC();
					if (vc == null)
						vc = new VC();
					if (hwm == null)
						hwm = new HWM();
				}
			}
			// Marks this instance as counted, so its Dispose decrements the shared count exactly
			// once.
			bSusiInit = true;

			CountInstance++;
		}
        /// <summary>
        /// Decrements the shared count. When the count reaches zero, the feature objects are closed
        /// (only on the Dispose() path) and SusiDllUnInit shuts the DLL down; a zero result from
        /// SusiDllUnInit throws with the last DLL error code.
        /// </summary>
        protected void Dispose(bool bDisposing)
        {
            // bSusiInit is cleared at the end, so a second Dispose on the same instance does
            // nothing and cannot lower the count twice.
            if (bSusiInit)
            {
                if (CountInstance > 0)
                {
                    CountInstance--;
                    if (CountInstance == 0)
                    {
                        // Only the explicit Dispose() path closes the feature objects. The
                        // finalizer path skips to SusiDllUnInit and leaves the static feature
                        // fields as they are.
                        if (bDisposing)
                        {
                            // Each Close clears that feature's static sub-objects and its Error
                            // object. Nulling the field lets the next first instance rebuild the
                            // feature from scratch, including a fresh availability probe.
                            if (core != null) { core.Close(); core = null; }
                            if (wdt != null) { wdt.Close(); wdt = null; }
                            if (gpio != null) { gpio.Close(); gpio = null; }
                            if (smb != null) { smb.Close(); smb = null; }
                            if (iic != null) { iic.Close(); iic = null; }
                            if (vc != null) { vc.Close(); vc = null; }
                            if (hwm != null) { hwm.Close(); hwm = null; }
                        }
                        // shutdown SUSI DLL
                        if (DLL.SusiDllUnInit() == 0)
                            throw new Exception("SusiDllUnInit failed! ErrorCode = " + Convert.ToString(DLL.SusiDllGetLastError()));
                    }
                }
                bSusiInit = false;
            }
        }
		/// <summary>
		/// Finalizer path: releases this instance's share of the count, and the DLL if it was the
		/// last one, without touching the feature objects.
		/// </summary>
		~Susi()
		{
			Dispose(false);
		}
        /// <summary>
        /// Runs the full release, then suppresses finalization so the finalizer does not run
        /// Dispose(false) for this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Same as Dispose(); the instance cannot be reused afterwards because bSusiInit is false.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

		/// <summary>
		/// True from successful construction until the first Dispose of this instance.
		/// </summary>
		private bool bSusiInit;
		/// <summary>
		/// Feature objects shared by all Susi instances: created by the first constructor and
		/// closed when the count returns to zero. GPIO's static NumInPin and NumOutPin call methods
		/// on gpio directly, so those accessors need a live instance.
		/// </summary>
		internal static CORE core = null;
		internal static WDT wdt = null;
		internal static GPIO gpio = null;
		internal static SMBUS smb = null;
		internal static IIC iic = null;
		internal static VC vc = null;
		internal static HWM hwm = null;
		static int WinCE = -1;
		/// <summary>
		/// Number of live Susi instances. Construction with a count of 0 triggers SusiDllInit, and
		/// disposal down to 0 triggers SusiDllUnInit.
		/// </summary>
		static int CountInstance = 0;

		#region Error Handling
		/// <summary>
		/// This SUSI native part is suggested to check error values within each SUSI C API call.
		/// SUSI Net API is actually a wrapper of SUSI C API, so sometimes there is no need to check return error code one by one.
		/// 
		/// You can simple use SetAutoErrorHandling and let SUSI handle the error values automatically 
		/// to select to register an error handling function( or to be called ErrorHandling ) that is inside SUSI Net API.
		/// Every SUSI class have own dedicated manner to response errors.  
		/// After the error is caught by the error handling, an exception will be thrown.
		/// *NOTE that the default is to auto handle every SUSI features.
		/// 
		/// Another way to get errors is the SusiXXXGetLastError family functions here. 
		/// You must call SusiXXXGetLastError right after each SUSI API call is invoked. 
		/// Because SusiXXXGetLastError mechanism uses a same internal SUSI variable to record the caught error. 
		/// Only the last time error is recorded so it easily gets inconsistency problems.
		/// *NOTE that The SUSI Net API doesn't support the use of SusiXXXGetLastError family functions. 
		/// </summary>
		public void SetAutoErrorHandling(bool bCORE, bool bWDT, bool bGPIO, bool bSMBus, bool bIIC, bool bVC, bool bHWM)
		{
			// Each assignment reaches a feature's static Error object. That object exists only
			// while the feature is open, because every Close sets it to null, so this method needs
			// at least one live Susi instance.
			CORE.Error.AutoHandling = bCORE;
			WDT.Error.AutoHandling = bWDT;
			GPIO.Error.AutoHandling = bGPIO;
			SMBUS.Error.AutoHandling = bSMBus;
			IIC.Error.AutoHandling = bIIC;
			VC.Error.AutoHandling = bVC;
			HWM.Error.AutoHandling = bHWM;
		}
		#endregion

		#region Susi DLL level
		/// <summary>
		/// Process-wide entry points of Susi.dll: initialisation, shutdown, last error and version.
		/// </summary>
		public static class DLL
		{
			/// <summary>
			/// DLL provided: To get the last error code.
			/// </summary>
			[DllImport ("Susi.dll")]
			internal static extern int SusiDllGetLastError();

			///	<summary>
			///	To get the version information of DLL.
			///	</summary>
			[DllImport ("Susi.dll")]
			internal static extern unsafe void SusiDllGetVersion(uint * major, uint *minor);

			/// <summary>
			/// DLL provided: To accquire the use of the calling process. * initialize once.
			/// </summary>
			[DllImport ("Susi.dll")]
			internal static extern int SusiDllInit();

			/// <summary>
			/// DLL provided: To release the use of the caller. * initialize once.
			/// </summary>
			[DllImport ("Susi.dll")]
			internal static extern int SusiDllUnInit();

			/// <summary>
			/// Reads the DLL's last error code on every access. Feature constructors put this value
			/// into their exception text.
			/// </summary>
			public static int LastError
			{
				get
				{
					return SusiDllGetLastError();
				}
			}

			/// <summary>
			/// Returns a fixed string; SusiDllGetVersion is not called here.
			/// </summary>
			public static string Version
			{
				get
				{
					return "3.00.0000.070209";
				}
			}
		}
		#endregion

		#region CORE
		/// <summary>
		/// Core features. Sub-objects, availability and Error are static, so every CORE instance
		/// shares them.
		/// </summary>
		public class CORE
		{
			public static BOOTCOUNTER BootCounter = null;
			public static RUNTIMER RunTimer = null;
			public static CPU Cpu = null;
			public static ErrorHandling Error = null;
			static string ThePlatformName = "-";
			static string TheBIOSVersion = "-";

			#region Constants
			/// <summary>
			/// Operation flags telling SusiCoreAccessBootCounter whether a call targets the enabled
			/// state or the counter value.
			/// </summary>
			internal enum ESCORE_BOOTCOUNTER: int
			{
				ESCORE_BOOTCOUNTER_STATUS = 1,
				ESCORE_BOOTCOUNTER_VALUE = 2
			}
			internal enum ESCORE_BOOTCOUNTER_MODE: int
			{
				ESCORE_BOOTCOUNTER_MODE_GET = 0,
				ESCORE_BOOTCOUNTER_MODE_SET = 1
			}

			/// <summary>
			/// Run-timer flags select which SSCORE_RUNTIMER field a get or set touches. Each flag
			/// is a separate bit.
			/// </summary>
			internal enum ESCORE_RUNTIMER: int
			{
				ESCORE_RUNTIMER_STATUS_RUNNING 		= 1 ,	
				ESCORE_RUNTIMER_STATUS_AUTORUN 		= 2,
				ESCORE_RUNTIMER_VALUE_CONTINUALON 	= 4,
				ESCORE_RUNTIMER_VALUE_TOTALON 		= 8
			}
			internal enum ESCORE_RUNTIMER_MODE: int
			{
				ESCORE_RUNTIMER_MODE_GET = 0,
				ESCORE_RUNTIMER_MODE_SET = 1
			}
			#endregion

			#region Variables
			static bool TheAvailable;
			#endregion
			#region Structures
			/// <summary>
			/// Passed by reference to SusiCoreAccessRunTimer: dwOPFlag selects the field, and the
			/// native side reads or fills the others. The field order and types make up the layout
			/// that is marshalled.
			/// </summary>
			internal struct SSCORE_RUNTIMER
			{
				public uint dwOPFlag;
				public int isRunning;
				public int isAutorun;
				public uint dwTimeContinual;
				public uint dwTimeTotal;
			}
			#endregion

			#region Constructor
			/// <summary>
			/// Creates the CORE error handler first, so the sub-objects built below can report
			/// through it. The availability probe runs only when BootCounter or RunTimer is
			/// missing, so a later construction keeps the cached TheAvailable.
			/// </summary>
			public CORE()
			{
				if(Error == null)
					Error = new ErrorHandling("CORE", true);

                if (BootCounter == null || RunTimer == null)
                    CheckFeature();

                if (BootCounter == null)
                    BootCounter = new BOOTCOUNTER();
                // CPU's constructor queries the native library and throws for an unrecognised
                // vendor, which aborts the whole Susi constructor.
                if (Cpu == null)
                    Cpu = new CPU();
                if (RunTimer == null)
                    RunTimer = new RUNTIMER();
			}

			/// <summary>
			/// Drops the shared sub-objects and Error; a later CORE constructor rebuilds them.
			/// </summary>
			public void Close()
			{
				BootCounter = null;
				RunTimer = null;
				Cpu = null;
				Error = null;
			}
			#endregion

			#region Methods
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCoreAccessBootCounter(uint mode, uint OPFlag, bool *enable, uint *value);
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreAccessRunTimer(uint mode, ref SSCORE_RUNTIMER refRunTimer );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCoreGetBIOSVersion(char *BIOSVersion, uint *size);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCoreGetPlatformName(char *PlatformName, uint *size);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCoreReadIO(uint addr, uint *value);
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreWriteIO(uint addr, uint value);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCoreReadULongIO(uint addr, uint *value);
			[DllImport ("SusiCore.dll")]
			internal static extern int SusiCoreWriteULongIO(uint addr, uint value);
			[DllImport ("SusiCore.dll")]
			internal static extern int SusiCorePciBusSetULong(uint busNum, uint devNum, uint funNum, char regIndex);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiCorePciBusGetULong( uint busNum, uint devNum, uint funNum, char regIndex, uint *value );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreGetCpuVendor( ref uint value );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreGetCpuMaxSpeed( ref uint value );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreGetThrottlingSpeed( ref int value );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreGetThrottlingDuty( ref uint dutyFlag );
			[DllImport ("Susi.dll")]
			internal static extern int SusiCoreSetThrottlingDuty( uint dutyFlag );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiGetPlatformName(char *PlatformName, byte size);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiGetBIOSVersion(char *BIOSVersion, byte size);
			#endregion
			#region Properties
			/// <summary>
			/// A negative result throws with the DLL's last error. 1 marks the core as available,
			/// and any other non-negative value marks it unavailable.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiCoreAvailable();
				if(result < 0)
					throw new Exception("SusiCoreAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
					TheAvailable = (result == 1) ? true : false;
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			#endregion

			#region BOOTCOUNTER
			public class BOOTCOUNTER
			{
				#region Methods
				/// <summary>
				/// Start and Stop only set Enabled, so they report errors the same way.
				/// </summary>
				public void Start()
				{
					Enabled = true;
				}
				public void Stop()
				{
					Enabled = false;
				}
				#endregion

				#region Properties
				/// <summary>
				/// Enabled goes through SusiCoreAccessBootCounter with the STATUS flag and a null
				/// value pointer; a zero result means failure.
				/// </summary>
				public unsafe bool Enabled
				{
					get
					{
						// status is a managed bool passed by address for the native side to fill.
						// On failure the getter returns false, which looks like a disabled counter
						// unless Error.Code is checked.
						bool status = false;

						//Get Status
						if(SusiCoreAccessBootCounter
							( (uint)ESCORE_BOOTCOUNTER_MODE.ESCORE_BOOTCOUNTER_MODE_GET,
							(uint)ESCORE_BOOTCOUNTER.ESCORE_BOOTCOUNTER_STATUS, &status, null) == 0)
						{
							Error.Get();
							return false;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;
							return status;
						}
					}
					set
					{
						bool status = value;

						if(SusiCoreAccessBootCounter
							( (uint)ESCORE_BOOTCOUNTER_MODE.ESCORE_BOOTCOUNTER_MODE_SET,
							(uint)ESCORE_BOOTCOUNTER.ESCORE_BOOTCOUNTER_STATUS, &status, null) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				/// <summary>
				/// Count uses the VALUE flag with a null enable pointer and returns UINT32_INIT
				/// (0xFFFFFFFF) on failure.
				/// </summary>
				public unsafe uint Count
				{
					get
					{
						uint ret_BC;

						//Get Status
						if(SusiCoreAccessBootCounter
							( (uint)ESCORE_BOOTCOUNTER_MODE.ESCORE_BOOTCOUNTER_MODE_GET,
							(uint)ESCORE_BOOTCOUNTER.ESCORE_BOOTCOUNTER_VALUE, null, &ret_BC) == 0)
						{
							Error.Get();
							return UINT32_INIT;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;
							return ret_BC;
						}
					}
					set
					{
						// The value is copied to a local so its address can be passed in SET mode.
						uint ret_BC = value;

						if(SusiCoreAccessBootCounter
							( (uint)ESCORE_BOOTCOUNTER_MODE.ESCORE_BOOTCOUNTER_MODE_SET,
							(uint)ESCORE_BOOTCOUNTER.ESCORE_BOOTCOUNTER_VALUE, null, &ret_BC) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				#endregion

			}
			#endregion

			#region RUNTIMER
			public class RUNTIMER
			{
				#region Variables
				/// <summary>
				/// One static struct serves every RUNTIMER property and instance. Each accessor
				/// overwrites dwOPFlag (and, for setters, its own field), while the other fields
				/// keep whatever the previous call left and are passed along unchanged.
				/// </summary>
				internal static SSCORE_RUNTIMER RT;
				#endregion

				#region Methods
				public void Start()
				{
					Enabled = true;
				}
				public void Stop()
				{
					Enabled = false;
				}
				#endregion

				#region Properties
				/// <summary>
				/// Enabled reads or writes isRunning under the RUNNING flag. The getter compares
				/// isRunning with 1, so any other value reads as false.
				/// </summary>
				public bool Enabled
				{
					get
					{
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_STATUS_RUNNING;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_GET, ref RT ) == 0)
						{
							Error.Get();
							return false;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;

							bool status = (RT.isRunning == 1) ? true : false;
							return status;
						}
					}
					set
					{
						// Both the field and the flag must be in RT before the SET call, because
						// the struct is the only input the native call receives.
						RT.isRunning = value ? 1: 0;
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_STATUS_RUNNING;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_SET, ref RT ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				/// <summary>
				/// Same pattern as Enabled, using isAutorun and the AUTORUN flag.
				/// </summary>
				public bool Autorun
				{
					get
					{

						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_STATUS_AUTORUN;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_GET, ref RT ) == 0)
						{
							Error.Get();
							return false;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;

							bool status = (RT.isAutorun == 1) ? true : false;
							return status;
						}
					}
					set
					{
						RT.isAutorun = value ? 1: 0;
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_STATUS_AUTORUN;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_SET, ref RT ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				/// <summary>
				/// Maps to dwTimeContinual under the CONTINUALON flag and returns UINT32_INIT on
				/// failure.
				/// </summary>
				public uint ContinualRunTime
				{
					get
					{
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_VALUE_CONTINUALON;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_GET, ref RT ) == 0)
						{
							Error.Get();
							return UINT32_INIT;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;

							uint time = RT.dwTimeContinual;
							return time;
						}
					}
					set
					{
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_VALUE_CONTINUALON;
						RT.dwTimeContinual = value;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_SET, ref RT ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				/// <summary>
				/// Maps to dwTimeTotal under the TOTALON flag and returns UINT32_INIT on failure.
				/// </summary>
				public uint TotalRunTime
				{
					get
					{
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_VALUE_TOTALON;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_GET, ref RT ) == 0)
						{
							Error.Get();
							return UINT32_INIT;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;

							uint time = RT.dwTimeTotal;
							return time;
						}
					}
					set
					{
						RT.dwOPFlag = (uint)ESCORE_RUNTIMER.ESCORE_RUNTIMER_VALUE_TOTALON;
						RT.dwTimeTotal = value;

						if(SusiCoreAccessRunTimer( (uint)ESCORE_RUNTIMER_MODE.ESCORE_RUNTIMER_MODE_SET, ref RT ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				#endregion

			}
			#endregion

			#region CPU
			/// <summary>
			/// CPU facts are read once at construction and served from statics. RunningSpeed and
			/// ThrottlingDuty query the library on every access.
			/// </summary>
			public class CPU
			{
				#region Enumeration

				/// <summary>
				/// Vendor codes are single bits, and the constructor accepts exactly one of them.
				/// </summary>
				public enum VENDOR_ID: int
				{
					INVALID		= -1,
					INTEL		= 0x00000001,
					VIA			= 0x00000002,
					SIS			= 0x00000004,
					NVIDIA		= 0x00000008,
					AMD			= 0x00000010
				}
				/// <summary>
				/// Raw duty codes, cast to uint for SusiCoreSetThrottlingDuty and cast back from
				/// the getter's result.
				/// </summary>
				public enum THROTTLING_DUTY: uint
				{
					TFULL	= 0x00000000,
					T875	= 0x0000001E,
					T750	= 0x0000001C,
					T625	= 0x0000001A,
					T500	= 0x00000018,
					T500_2	= 0x00000010, /**< Chipset dependence. This defined value for ICH */
					T375	= 0x00000016,
					T250	= 0x00000014,
					T125	= 0x00000012
				}
				#endregion

				#region Constants
				public class VENDOR_NAME
				{
					public const string INVALID		= "";
					public const string NONE		= "-";
					public const string INTEL		= "Intel";
					public const string VIA			= "VIA";
					public const string SIS			= "SIS";
					public const string NVIDIA		= "NVIDIA";
					public const string AMD			= "AMD";
				}
				#endregion

				#region Variables
                /// <summary>
                /// Static, so each CPU construction overwrites the values every caller sees through
                /// the static properties.
                /// </summary>
                private static VENDOR_ID TheVendorID;
                private static string TheVendorName;
				private static bool TheThrottlingSupport;
                private static int TheMaxSpeed;
				#endregion

				#region Constructor
				/// <summary>
				/// Resets the cached values to invalid first. If a call below throws, the
				/// properties report INVALID vendor, an empty name, no throttling and speed -1.
				/// </summary>
				public CPU()
				{
					TheVendorID = VENDOR_ID.INVALID;
					TheVendorName = VENDOR_NAME.INVALID;
					TheThrottlingSupport = false; 
					TheMaxSpeed = -1;

					// Pre-filled with all ones and overwritten by a successful call. The cast to
					// int turns 0xFFFFFFFF into -1 and any value above int.MaxValue into a
					// negative number.
					uint max = UINT32_INIT;
					if(SusiCoreGetCpuMaxSpeed( ref max ) == 0)
						throw new Exception("SusiCoreGetCpuMaxSpeed failed! (Errorcode = "+DLL.LastError+")");
					TheMaxSpeed = (int)max;

					uint rawVendorID = UINT32_INIT;
					if(SusiCoreGetCpuVendor( ref rawVendorID ) == 0)
						throw new Exception("SusiCoreGetCpuVendor failed! (Errorcode = "+DLL.LastError+")");
					// The raw value is cast without validation, so the switch decides what is
					// accepted. Any value not listed, such as the two-bit combination 3, reaches
					// the default branch and throws.
					TheVendorID = (VENDOR_ID)rawVendorID;
					switch (TheVendorID)
					{
						// Only Intel sets ThrottlingSupport; every other accepted vendor leaves it
						// false.
						case VENDOR_ID.INTEL:
							TheVendorName = VENDOR_NAME.INTEL;
							TheThrottlingSupport = true;
							break;
						case VENDOR_ID.VIA:
							TheVendorName = VENDOR_NAME.VIA;
							break;
						case VENDOR_ID.SIS:
							TheVendorName = VENDOR_NAME.SIS;
							break;
						case VENDOR_ID.NVIDIA:
							TheVendorName = VENDOR_NAME.NVIDIA;
							break;
						case VENDOR_ID.AMD:
							TheVendorName = VENDOR_NAME.AMD;
							break;
						default:
							throw new Exception("Core - Nonexisting vendor ID!");
					}
				}
				#endregion

				#region Properties
				public static VENDOR_ID VendorID
				{
					get
					{
						return TheVendorID;
					}
				}
				public static string VendorName
				{
					get
					{
						return TheVendorName;
					}
				}
				public static bool ThrottlingSupport
				{
					get
					{
						return TheThrottlingSupport;
					}
				}
				public static int MaxSpeed
				{
					get
					{
						return TheMaxSpeed;
					}
				}
				/// <summary>
				/// Current speed from SusiCoreGetThrottlingSpeed, queried on each read; -1 on
				/// failure.
				/// </summary>
				public static int RunningSpeed
				{
					get
					{
						int running = -1;

						if(SusiCoreGetThrottlingSpeed( ref running ) == 0)
						{
							Error.Get();
							return -1;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;
							return running;
						}
					}
				}
				/// <summary>
				/// Returns the raw duty cast to THROTTLING_DUTY. On failure it returns 0xFFFFFFFF
				/// cast to the enum, which matches no named member.
				/// </summary>
				public static THROTTLING_DUTY ThrottlingDuty
				{
					get
					{
						uint rawDuty = UINT32_INIT;
						if(SusiCoreGetThrottlingDuty( ref rawDuty ) == 0)
						{
							Error.Get();
							return (THROTTLING_DUTY)UINT32_INIT;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;
							return (THROTTLING_DUTY)rawDuty;
						}
					}
					// Passes the enum's numeric value to the library unchanged.
					set
					{
						if(SusiCoreSetThrottlingDuty( (uint)value ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}
				#endregion
			}
			#endregion
		}
		#endregion

		#region WDT
		/// <summary>
		/// Watchdog wrapper. The constructor caches the range, while Delay and Timeout live only in
		/// managed fields until Start sends them to the library.
		/// </summary>
		public class WDT
		{
			public static ErrorHandling Error;

			#region Variables
            private static bool TheAvailable;
            private static uint TheMin;
            private static uint TheMax;
            private static uint TheStep;
            private static uint TheDelay;
            private static uint TheTimeout;
			#endregion

			#region Constructor
			/// <summary>
			/// Each construction resets the cached range, delay and timeout to 0 before probing, so
			/// Delay and Timeout set earlier are lost.
			/// </summary>
			public WDT()
			{
				if(Error == null)
					Error = new ErrorHandling("WDT", true);
				TheStep = TheMax = TheMin = TheDelay = TheTimeout = 0;

                // CheckFeature throws if the probe or the range query fails, aborting the Susi
                // constructor.
                CheckFeature();
			}

			public void Close()
			{
                Error = null;
			}
			#endregion

			#region Methods
			[DllImport ("Susi.dll")]
			internal static extern int SusiWDAvailable();
			[DllImport ("Susi.dll")]
			internal static extern int SusiWDDisable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiWDGetRange(uint *minimum, uint *maximum, uint *stepping);
			[DllImport ("Susi.dll")]
			internal static extern int SusiWDSetConfig(uint delay, uint timeout);
			[DllImport ("Susi.dll")]
			internal static extern int SusiWDTrigger();
			#endregion
			#region Properties
			/// <summary>
			/// The range is fetched only when SusiWDAvailable returns 1; otherwise Min, Max and
			/// Step stay 0. A negative result throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiWDAvailable();
				if(result < 0)
					throw new Exception("SusiWDAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
				{
					TheAvailable = (result == 1) ? true : false;
                    if (TheAvailable)
                        GetRange();
				}
			}
            /// <summary>
            /// Reads minimum, maximum and stepping through pointers to locals. A failure throws
            /// instead of going through Error, because it happens during construction.
            /// </summary>
            unsafe void GetRange()
            {
                uint min=0, max=0, step=0;
                if (SusiWDGetRange(&min, &max, &step) == 0)
                    throw new Exception("SusiWDGetRange failed! (Errorcode = " + DLL.LastError + ")");
                else
                {
                    TheMin = min;
                    TheMax = max;
                    TheStep = step;
                }
            }
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			public static uint Max
			{
				get
				{
					return TheMax;
				}
			}
			public static uint Min
			{
				get
				{
					return TheMin;
				}
			}
			public static uint Step
			{
				get
				{
					return TheStep;
				}
			}
            /// <summary>
            /// Plain cached setter; the value reaches the library only when Start runs.
            /// </summary>
            public static uint Timeout
            {
                get
                {
                    return TheTimeout;
                }
                set
                {
                    TheTimeout = value;
                }
            }
            public static uint Delay
            {
                get
                {
                    return TheDelay;
                }
                set
                {
                    TheDelay = value;
                }
            }
			#endregion

            /// <summary>
            /// Sends the cached delay and timeout, in that order, through SusiWDSetConfig; a zero
            /// result goes to Error.Get.
            /// </summary>
            public static void Start()
            {
                if (SusiWDSetConfig(TheDelay, TheTimeout) == 0)
                    Error.Get();
                else
                    Error.Code = ERROR_SUCCESS;
            }
            /// <summary>
            /// Calls SusiWDTrigger. A zero result goes to Error.Get; otherwise Error.Code is reset
            /// to success.
            /// </summary>
            public static void Trigger()
            {
                if (SusiWDTrigger() == 0)
                    Error.Get();
                else
                    Error.Code = ERROR_SUCCESS;
            }
            public static void Stop()
            {
                if (SusiWDDisable() == 0)
                    Error.Get();
                else
                    Error.Code = ERROR_SUCCESS;
            }

		}
		#endregion

		#region GPIO
		/// <summary>
		/// GPIO wrapper. The constructor caches the pin counts and the full and configurable pin
		/// masks. Status and direction are then read and written as whole bit masks, where bit i
		/// stands for pin i.
		/// </summary>
		public class GPIO
		{
			public static ErrorHandling Error;
			public static PinArrayList Pin;

			#region Variables
            private static bool TheAvailable;
			private static int TheNumInPin;
			private static int TheNumOutPin;
			private static int TheNumTotalPin;
			/// <summary>
			/// The masks are ulong but are cast to uint for every native call, so only pins 0 to 31
			/// reach the library.
			/// </summary>
			private static ulong TheMaskPin;
			private static ulong TheMaskConfiguratble;
			#endregion
			#region Constants & Enumerations
			internal enum ESIO_MASKFLAG: int
			{
				ESIO_SMASK_PIN_FULL		= 0x00000001,
				ESIO_SMASK_CONFIGURABLE	= 0x00000002,
				ESIO_DMASK_DIRECTION	= 0x00000020
			}
			#endregion
			#region Constructor
			/// <summary>
			/// The pin list is built only when GPIO is available; otherwise Pin stays null.
			/// </summary>
			public GPIO()
			{
				if(Error == null)
					Error = new ErrorHandling("GPIO", true);

                CheckFeature();
				if(TheAvailable && Pin == null)
					Pin = new PinArrayList();
			}

			public void Close()
			{
				Pin = null;
				Error = null;
			}
			#endregion

			#region Methods
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOCountEx( uint* inCount, uint* outCount );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOQueryMask( uint flag, uint* Mask );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOReadEx( byte PinNum, int* status );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOReadMultiEx( uint TargetPinMask, uint* StatusMask );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOSetDirection( byte PinNum, byte IO, uint* PinDirMask );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOSetDirectionMulti( uint TargetPinMask, uint* PinDirMask );
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOWriteEx( byte PinNum, int status );
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOWriteMultiEx( uint TargetPinMask, uint StatusMask );


			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOCount(ushort *inCount, ushort *outCount);
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOInitial(uint statuses);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIORead(byte pin, bool *status);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIOReadMulti(uint pins, uint *statuses);
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOWrite(byte pin, bool status);
			[DllImport ("Susi.dll")]
			internal static extern int SusiIOWriteMulti(uint pins, uint statuses);
			#endregion
			#region Properties
			/// <summary>
			/// On success the counts and both masks are cached. When GPIO is unavailable, the masks
			/// become all ones and the counts 0. Any failed query here throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiIOAvailable();
				if(result < 0)
					throw new Exception("SusiIOAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
				{
					TheAvailable = (result == 1) ? true : false;
					if(TheAvailable)
					{
						GetPinCount(true);
                        GetConfigurableMask();
                        GetPinMask();
					}
					else
					{
						TheMaskPin = TheMaskConfiguratble = UINT64_INIT;
						TheNumInPin = TheNumOutPin = TheNumTotalPin = 0;
					}
				}
			}
			/// <summary>
			/// Init selects the failure mode. During construction (true) a failure throws; from
			/// NumInPin and NumOutPin (false) it goes through Error and leaves the previous counts
			/// in place.
			/// </summary>
			unsafe void GetPinCount(bool Init)
			{
				uint inCount;
                uint outCount;
				if(SusiIOCountEx(&inCount, &outCount) ==0)
				{
					if(!Init)
						Error.Get();
					else
						throw new Exception("SusiIOCountEx failed! (Errorcode = "+DLL.LastError+")");
				}
				else
				{
					if(!Init)
						Error.Code = ERROR_SUCCESS;

                    TheNumInPin = (int)inCount;
                    TheNumOutPin = (int)outCount;
					// Total is inputs plus outputs; for example 4 in and 4 out give 8.
					// PinArrayList uses this total as its length and loop bound.
					TheNumTotalPin = TheNumInPin + TheNumOutPin;
				}
			}
			unsafe void GetConfigurableMask()
			{
				uint mask;
				if(SusiIOQueryMask((uint)ESIO_MASKFLAG.ESIO_SMASK_CONFIGURABLE, &mask) == 0)
                    throw new Exception("SusiIOQueryMask failed! (Errorcode = "+DLL.LastError+")");
				else
					TheMaskConfiguratble = mask;
			}
			unsafe void GetPinMask()
			{
				uint mask;
				if(SusiIOQueryMask((uint)ESIO_MASKFLAG.ESIO_SMASK_PIN_FULL, &mask)==0)
					throw new Exception("SusiIOQueryMask failed! (Errorcode = "+DLL.LastError+")");
				else
					TheMaskPin = mask;
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			/// <summary>
			/// Reads every pin in AvailablePinMask at once and returns UINT64_INIT on failure.
			/// </summary>
			public static unsafe ulong StatusMask
			{
				get
				{
                    uint uiAvailableMask = (uint)AvailablePinMask;
					uint statusMask;
					if(SusiIOReadMultiEx((uint)uiAvailableMask, &statusMask) == 0)
					{
						Error.Get();
						return UINT64_INIT;
					}
					else
					{
						Error.Code = ERROR_SUCCESS;
						return statusMask;
					}
				}
				// Writes only pins whose bit is clear in the current direction mask, and only
				// value bits inside AvailablePinMask. Example: available 0xFF, direction 0x0F and
				// value 0x3C give target 0xF0 and status 0x3C.
				set
				{
					uint targetPinMask;
					uint statusMask;
					// The direction mask is queried live, so this setter makes two native calls.
					// If that query fails, its all-ones sentinel makes the target mask 0.
					ulong ulongDirectionMask = DirectionMask;
					
                    targetPinMask = (uint)(AvailablePinMask & ~ulongDirectionMask);
					statusMask = (uint)(value & AvailablePinMask);
					if(SusiIOWriteMultiEx(targetPinMask, statusMask) == 0)
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
			}
			public static ulong AvailablePinMask
			{
				get
				{
					return TheMaskPin;
				}
			}
			/// <summary>
			/// Queried from the library on each read; UINT64_INIT on failure.
			/// </summary>
			public static unsafe ulong DirectionMask
			{
				get
				{
					uint mask;

					if(SusiIOQueryMask((uint)ESIO_MASKFLAG.ESIO_DMASK_DIRECTION, &mask)==0)
						{
							Error.Get();
							return UINT64_INIT;
						}
					Error.Code = ERROR_SUCCESS;
					return (mask);
				}
				// Only configurable pins are targeted. Example: available 0xFF, configurable 0xF0
				// and value 0x1F give target 0xF0 and direction mask 0x1F.
				set
				{
					uint targetPinMask;
					uint pinDirectMask;

					targetPinMask = (uint)(AvailablePinMask & ConfigurableMask);
					pinDirectMask = (uint)(value & AvailablePinMask);
					// pinDirectMask is passed by address, but its value after the call is not
					// read.
					if(SusiIOSetDirectionMulti(targetPinMask, &pinDirectMask)==0)
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
			}
			public static ulong ConfigurableMask
			{
				get
				{
					return TheMaskConfiguratble;
				}
			}
			public static int NumTotalPin
			{
				get
				{
					return TheNumTotalPin;
				}
			}
			/// <summary>
			/// NumInPin and NumOutPin re-query the counts through the static gpio instance, so they
			/// need an open GPIO. NumTotalPin returns the total cached at construction.
			/// </summary>
			public static int NumInPin
			{
				get
				{
					gpio.GetPinCount(false);
					return TheNumInPin;
				}
			}
			public static int NumOutPin
			{
				get
				{
					gpio.GetPinCount(false);
					return TheNumOutPin;
				}
			}
			#endregion

			#region Data Class
			/// <summary>
			/// Cached state of one pin; when PinArrayList fills Status and Direction, each holds 0
			/// or 1.
			/// </summary>
			public class PinAttribute
			{
				public byte Status;
				public byte Direction;
				public bool Configurable;

				public PinAttribute(byte byStatus, byte byDirection, bool bConfigurable)
				{
					Status = byStatus;
					Direction = byDirection;
					Configurable = bConfigurable;
				}
			}
			/// <summary>
			/// One PinAttribute per pin, where list index i matches bit i of the GPIO masks.
			/// </summary>
			public class PinArrayList: ArrayList
			{
				public PinArrayList()
				{
					// Starts from zero masks, so every pin begins with status 0, direction 0 and
					// not configurable until GetAll, GetStatus or GetDirection refreshes it.
					int numPin = TheNumTotalPin;
					ulong availablePinMask = 0;
					ulong directionMask = 0;
					ulong configurabledMask = 0;
                    for (int i = 0; i < numPin; i++)
					{
						byte status = (byte)((availablePinMask & (1uL<<i)) > 0 ? 1: 0);
                        byte direction = (byte)((directionMask & (1uL << i)) > 0 ? 1 : 0);
                        bool configurable = (configurabledMask & (1uL << i)) > 0;
                        Add(new PinAttribute(status, direction, configurable));
					}
				}
			
				/// <summary>
				/// Hides ArrayList's indexer to return PinAttribute. An index at or past
				/// NumTotalPin throws here, while a negative index falls through to ArrayList.
				/// </summary>
				public PinAttribute this[int i]
				{
					get
					{
						if (i >= TheNumTotalPin)
							throw new Exception("GPIO- Pin index must not exceed"+Convert.ToString(TheNumTotalPin-1));
						return (PinAttribute)base[i];
					}
				}

				/// <summary>
				/// Reads status, then direction. If either read leaves Error.Code other than
				/// ERROR_SUCCESS, no pin is changed.
				/// </summary>
				public void GetAll()
				{
                    ulong statusMask = GPIO.StatusMask;
					if(Error.Code != ERROR_SUCCESS)
						return;
                    ulong directionMask = GPIO.DirectionMask;
					if(Error.Code != ERROR_SUCCESS)
						return;

					// Bit i of each mask becomes 0 or 1 for pin i; for example direction 0x05 sets
					// pins 0 and 2 to 1. Pin here is the static GPIO.Pin list, not necessarily
					// this instance.
					for(int i=0; i < NumTotalPin; i++)
                    {
                        Pin[i].Direction = (byte)((directionMask & (1uL << i)) > 0 ? 1 : 0);
                        Pin[i].Status = (byte)((statusMask & (1uL << i)) > 0 ? 1 : 0);
					}
				}
				public void GetDirection()
				{
                    ulong directionMask = GPIO.DirectionMask;
					if(Error.Code != ERROR_SUCCESS)
						return;

					for(int i=0; i < NumTotalPin; i++)
                    {
                        Pin[i].Direction = (byte)((directionMask & (1uL<<i)) > 0 ? 1: 0);
                    }
				}
				public void GetStatus()
				{
                    ulong statusMask = GPIO.StatusMask;
					if(Error.Code != ERROR_SUCCESS)
						return;

					for(int i=0; i < NumTotalPin; i++)
					{
                        Pin[i].Status = (byte)((statusMask & (1uL << i)) > 0 ? 1 : 0);
					}
				}

				/// <summary>
				/// Packs each pin's Direction into bit i, so pins 0 and 2 set to 1 give 0x5. The
				/// DirectionMask setter then limits the mask to configurable pins.
				/// </summary>
				public void SetDirection()
				{
					ulong directionMask=0;
					for(int i=0;i<NumTotalPin;i++)
						directionMask |= ((ulong)Pin[i].Direction) << i;

					GPIO.DirectionMask = directionMask;
				}
				/// <summary>
				/// Packs Status the same way and writes it through StatusMask, which leaves out
				/// pins whose direction bit is set.
				/// </summary>
				public void SetStatus()
				{
					ulong statusMask=0;
					for(int i=0;i<NumTotalPin;i++)
						statusMask |= ((ulong)Pin[i].Status) << i;

					GPIO.StatusMask = statusMask;
				}
			}
			#endregion
		}
		#endregion

		#region SMBus
		/// <summary>
		/// SMBus wrapper. CheckFeature records the controller type, and each transfer helper keeps
		/// its own address, offset and data, calling the library on Read, Write, Send or Receive.
		/// </summary>
		public class SMBUS
		{
			public static ErrorHandling Error;
			public static DEVICE Device;
			public static BYTE Byte;
			public static BYTEDATA ByteData;
			public static WORDDATA WordData;
			public static QUICKCOMMAND QuickCommand;
			public static BLOCK Block;

            private static bool TheAvailable;
            private static TYPE_ID TheTypeID;
            private static string TheTypeName;

			#region Method
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiSMBusReadByte(byte SlaveAddress, byte RegisterOffset, byte *Result);
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusReadQuick(byte SlaveAddress);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiSMBusReadWord(byte SlaveAddress, byte RegisterOffset, ushort *Result);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiSMBusReceiveByte(byte SlaveAddress, byte *Result);
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusScanDevice(byte SlaveAddress_7);
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusSendByte(byte SlaveAddress, byte Result);

			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusWriteByte(byte SlaveAddress, byte RegisterOffset, byte Result);
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusWriteQuick(byte SlaveAddress);
			[DllImport ("Susi.dll")]
			internal static extern int SusiSMBusWriteWord(byte SlaveAddress, byte RegisterOffset, ushort Result);
			#endregion

			#region Constructor
			/// <summary>
			/// Error is created first because the helpers report through it. CheckFeature runs on
			/// every construction, unlike CORE, where it runs only when sub-objects are missing.
			/// </summary>
			public SMBUS()
			{
				if(Error == null)
					Error = new ErrorHandling("SMBUS", true);

                CheckFeature();
				if(Device == null)
					Device = new DEVICE();
                if (Byte == null)
                    Byte = new BYTE();
                if(ByteData == null)
                    ByteData = new BYTEDATA();
                if (WordData == null)
                    WordData = new WORDDATA();
                if (QuickCommand == null)
                    QuickCommand = new QUICKCOMMAND();
                if (Block == null)
                    Block = new BLOCK();
			}
			/// <summary>
			/// Clears Error first, then releases DEVICE's scan table through its own Close before
			/// dropping the helpers.
			/// </summary>
			public void Close()
			{
                Error = null;

                if (Device != null)
                {
                    Device.Close();
                    Device = null;
                }
                Byte = null;
				ByteData = null;
				WordData = null;
				QuickCommand = null;
				Block = null;
			}
			#endregion

			#region Properties
			/// <summary>
			/// A non-negative result is the controller type. 0 means none and marks SMBus
			/// unavailable, 1 to 3 name a controller, and any other value throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiSMBusAvailable();
				if(result < 0)
					throw new Exception("SusiSMBusAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
				{
					TheAvailable = true;
					int retVal = result;
					TheTypeID = (TYPE_ID)retVal;
					switch((TYPE_ID)retVal)
					{
						case TYPE_ID.NONE:
							TheAvailable = false;
							TheTypeName = TYPE_NAME.NONE;
							break;
						case TYPE_ID.INTEL: 
							TheTypeName = TYPE_NAME.INTEL;
							break;
						case TYPE_ID.AMD: 
							TheTypeName = TYPE_NAME.AMD;
							break;
						case TYPE_ID.VIA: 
							TheTypeName = TYPE_NAME.VIA;
							break;
						default:
							throw new Exception("SMBUS- Invalid return value when calling to SusiSMBusAvailable!");
					}
				}
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			public static TYPE_ID TypeID
			{
				get
				{
					return TheTypeID;
				}
			}
			public static string TypeName
			{
				get
				{
					return TheTypeName;
				}
			}
			#endregion

			#region Enumeration
			public enum TYPE_ID: int
			{
				INVALID		= -1,
				NONE		= 0,
				INTEL		= 1,
				VIA			= 2,
				AMD			= 3
			}
			#endregion

			#region Constants
			public class TYPE_NAME
			{
				public const string INVALID		= "";
				public const string NONE		= "-";
				public const string INTEL		= "Intel";
				public const string VIA			= "VIA";
				public const string AMD			= "AMD";
			}
			#endregion

            #region Sub Class
            /// <summary>
            /// Cache of which 7-bit addresses answered the last Scan. Every entry is false until
            /// Scan runs.
            /// </summary>
            public class DEVICE
            {
                bool[] arTheExist;
                public DEVICE()
                {
                    arTheExist = new bool[128];
                }
                public void Close()
                {
                    arTheExist = null;
                }
                /// <summary>
                /// For use in 7 bit address mode. 
                /// </summary>
                public void Scan()
                {
                    // Probes all 128 addresses in order. A negative result stops the scan, so
                    // entries before that address are updated and later ones keep their old
                    // values. Zero means absent; any positive value means present.
                    for (byte index = 0; index < 128; index++)
                    {
                        int ret = SusiSMBusScanDevice(index);
                        if (ret < 0)
                        {
                            Error.Get();
                            return;
                        }
                        else
                        {
                            Error.Code = ERROR_SUCCESS;
                            if (ret == 0)
                                arTheExist[index] = false;
                            else
                                arTheExist[index] = true;
                        }
                    }
                }
                /// <summary>
                /// For use in 7 bit address mode. 
                /// </summary>
                public bool Exist(byte SlaveAddress_7Bit)
                {
                    // Returns the cached scan result only; no bus access happens here.
                    if (SlaveAddress_7Bit > 127)
                        throw new Exception("SMBus(Scan) - SlaveAddress_7Bit must not exceed 127!");
                    return arTheExist[SlaveAddress_7Bit];
                }
            }
            /// <summary>
            /// Transfer with no register offset. Receive fills Data from the device, and Send
            /// writes Data to it.
            /// </summary>
            public class BYTE
			{
				#region Variables
				byte TheData;
				byte TheSlaveAddress;
				#endregion
				#region Constructor
				public BYTE()
				{
					TheData = TheSlaveAddress = 0;
				}
				#endregion

				#region Properties
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				#endregion

				#region Methods
				/// <summary>
				/// On failure Data keeps its previous value.
				/// </summary>
				public unsafe void Receive()
				{
					byte data = 0;

					if(SusiSMBusReceiveByte(TheSlaveAddress, &data)==0)
					{
						Error.Get();
						return;
					}
					else
					{
						Error.Code = ERROR_SUCCESS;
						TheData = data;
					}
				}
				public void Send()
				{
					if(SusiSMBusSendByte(TheSlaveAddress, TheData)==0)
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
				#endregion
				#region Properties
				public byte Data
				{
					get
					{
						return TheData;
					}
					set
					{
						TheData = value;
					}
				}
				#endregion
			}
			/// <summary>
			/// Register byte transfer. Read stores the byte at RegisterOffset in Data, and Write
			/// sends Data to that offset; a failed Read leaves Data unchanged.
			/// </summary>
			public class BYTEDATA
			{
				#region Variables
				byte TheData;
				byte TheSlaveAddress;
				byte TheRegisterOffset;
				#endregion
				#region Constructors
				public BYTEDATA()
				{
					TheData = TheSlaveAddress = TheRegisterOffset = 0;
				}
				#endregion

				#region Properties
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				public byte RegisterOffset
				{
					get
					{
						return TheRegisterOffset;
					}
					set
					{
						TheRegisterOffset = value;
					}
				}
				#endregion
				#region Methods
				public unsafe void Read()
				{
					byte data = 0;

					if(SusiSMBusReadByte(TheSlaveAddress, TheRegisterOffset, &data)==0)
					{
						Error.Get();
						return;
					}
					else
					{
						Error.Code = ERROR_SUCCESS;
						TheData = data;
					}
				}
				public void Write()
				{
					if(SusiSMBusWriteByte(TheSlaveAddress, TheRegisterOffset, TheData)==0)
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
				#endregion
				#region Properties
				public byte Data
				{
					get
					{
						return TheData;
					}
					set
					{
						TheData = value;
					}
				}
				#endregion
			}
			/// <summary>
			/// Same as BYTEDATA, but Data is 16 bits wide.
			/// </summary>
			public class WORDDATA
			{
				#region Variables
				ushort TheData;
				byte TheSlaveAddress;
				byte TheRegisterOffset;
				#endregion
				#region Constructor
				public WORDDATA()
				{
					TheData = TheSlaveAddress = TheRegisterOffset = 0;
				}
				#endregion
				#region Properties
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				public byte RegisterOffset
				{
					get
					{
						return TheRegisterOffset;
					}
					set
					{
						TheRegisterOffset = value;
					}
				}
				#endregion
				#region Methods
				public unsafe void Read()
				{
					ushort data = 0;

					if(SusiSMBusReadWord(TheSlaveAddress, TheRegisterOffset, &data)==0)
					{
						Error.Get();
						return;
					}
					else
					{
						Error.Code = ERROR_SUCCESS;
						TheData = data;
					}
				}
				public void Write()
				{
					if(SusiSMBusWriteWord(TheSlaveAddress, TheRegisterOffset, TheData)==0)
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
				#endregion
				#region Properties
				public ushort Data
				{
					get
					{
						return TheData;
					}
					set
					{
						TheData = value;
					}
				}
				#endregion
			}
			/// <summary>
			/// Quick command carrying only the address. Unlike the other helpers, it counts only a
			/// negative result as failure.
			/// </summary>
			public class QUICKCOMMAND
			{
				byte TheSlaveAddress;

				public QUICKCOMMAND()
				{
					TheSlaveAddress = 0;
				}
				#region Properties
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				#endregion
				#region Methods
				public void Read()
				{
					int result = SusiSMBusReadQuick(TheSlaveAddress);
					if(result < 0)
					{
						Error.Get();
						return;
					}
					else
						Error.Code = ERROR_SUCCESS;
				}
				public void Write()
				{
					int result = SusiSMBusWriteQuick(TheSlaveAddress);
					if(result < 0)
					{
						Error.Get();
						return;
					}
					else
						Error.Code = ERROR_SUCCESS;
				}
				#endregion
			}
            public class BLOCK
             {} 
            #endregion
        }
		#endregion

		#region IIC
		/// <summary>
		/// I2C wrapper. CheckFeature records which controllers exist, and READ, WRITE and
		/// WRITE_READ_COMBINE hold the controller type, address, lengths and byte buffers for a
		/// transfer.
		/// </summary>
		public class IIC
		{

			public static READ Read;
			public static WRITE Write;
			public static WRITE_READ_COMBINE WRcombine;
			public static ErrorHandling Error;

         	private static bool TheAvailable;
			private static bool ThePrimaryControl;
			private static bool TheSMBusControl;

			#region Enumeration
			public enum TYPE: int
			{
				PRIMARY = 0x00000001,
				SMBUS	= 0x00000002
			}
			#endregion

			#region Method
			[DllImport ("Susi.dll")]
			internal static extern int SusiIICAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICRead(uint IICType, byte SlaveAddress, byte *ReadBuf, uint ReadLen);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICWrite(uint IICType, byte SlaveAddress, byte *WriteBuf, uint WriteLen);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICWriteReadCombine(uint IICType, byte SlaveAddress, byte *WriteBuf, uint WriteLen, byte *ReadBuf, uint ReadLen);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICReadByte(byte SlaveAddress, byte RegisterOffset, byte *Result);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICReadByteMulti(byte SlaveAddress, byte *ReadBuf, uint ReadLen);
			[DllImport ("Susi.dll")]
			internal static extern int SusiIICWriteByte(byte SlaveAddress, byte RegisterOffset, byte Result);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiIICWriteByteMulti(byte SlaveAddress, byte *WriteBuf, uint WriteLen);
			#endregion

			#region Constructor
			public IIC()
			{
				if(Error == null)
					Error = new ErrorHandling("IIC", true);

				// CheckFeature must run before the transfer objects are built, because their field
				// initialisers read ThePrimaryControl to choose the default type.
				if(Read == null || Write == null ||  WRcombine == null)
                    CheckFeature();
                if (Read == null)
                    Read = new READ();
                if (Write == null)
                    Write = new WRITE();
                if (WRcombine == null)
                    WRcombine = new WRITE_READ_COMBINE();
			}
			public void Close()
			{
				if(Read != null)
                {
                    Read.Close();
					Read = null;
                }
				if(Write != null)
                {
                    Write.Close();
					Write = null;
                }
				if(WRcombine != null)
                {
                    WRcombine.Close();
					WRcombine = null;
                }
                Error = null;
			}
			#endregion

			#region Properties
			/// <summary>
			/// The result is a bit set, where 1 means primary and 2 means SMBus, so 3 enables both.
			/// 0 marks I2C unavailable and clears both flags; a negative result throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiIICAvailable();
				if(result < 0)
					throw new Exception("SusiIICAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
				{
					if(result == 0)
					{
						TheAvailable = TheSMBusControl = ThePrimaryControl = false;
						return;
					}
					else
						TheAvailable = true;

					if( (result & (int)TYPE.PRIMARY) > 0 )
						ThePrimaryControl = true;
					if( (result & (int)TYPE.SMBUS) > 0 )
						TheSMBusControl = true;
				}
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			public static bool PrimaryControl
			{
				get
				{
					return ThePrimaryControl;
				}
			}
			public static bool SMBusControl
			{
				get
				{
					return TheSMBusControl;
				}
			}
			#endregion

			#region Data Class
			/// <summary>
			/// Reference wrapper for a byte, so buffer entries can be changed in place through the
			/// indexer.
			/// </summary>
			public class BYTE
			{
				public byte Value;

				public BYTE(byte bValue)
				{
					Value = bValue;
				}
			}
			/// <summary>
			/// Fixed-length buffer of BYTE entries, all 0 at creation.
			/// </summary>
			public class DataArrayList: ArrayList
			{
				private uint TheLength;

				public DataArrayList(uint Length)
				{
					TheLength = Length;
					for(int i=0; i<Length; i++)
						Add(new BYTE(0));
				}

				/// <summary>
				/// Checks the index against the length given at construction; anything outside 0 to
				/// length-1 throws.
				/// </summary>
				public BYTE this[int i]
				{
					get
					{
						if(i<0 || i>=TheLength)
							throw new Exception("IIC- Invalid Buffer index!");
						return (BYTE)base[i];
					}
				}
			}
			#endregion

			#region READ
			public class READ
			{
				/// <summary>
				/// Defaults to PRIMARY when that controller was found, otherwise SMBUS. The default
				/// is set when this object is created and can be changed through Type.
				/// </summary>
				Susi.IIC.TYPE TheType = (ThePrimaryControl) ? TYPE.PRIMARY : TYPE.SMBUS;
				byte TheSlaveAddress = 0;
				uint TheReadByteLength = 0;

				public DataArrayList BufferRead;

				public READ()
				{}
				public void Close()
				{
					BufferRead = null;
				}

				#region Properties
				public Susi.IIC.TYPE Type
				{
					get
					{
						return TheType;
					}
					set
					{
						TheType = (Susi.IIC.TYPE)value;
					}
				}
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				public uint ReadByteLength
				{
					get
					{
						return TheReadByteLength;
					}
					// Setting the length replaces the buffer with a new zeroed one and discards
					// earlier contents; a length of 0 leaves it null.
					set
					{
						TheReadByteLength = value;
						BufferRead = null;
						if(TheReadByteLength > 0)
							BufferRead = new DataArrayList(TheReadByteLength);
					}
				}
				#endregion
			}
			#endregion

			#region WRITE
			public class WRITE
			{
				Susi.IIC.TYPE TheType = (ThePrimaryControl) ? TYPE.PRIMARY : TYPE.SMBUS;
				byte TheSlaveAddress = 0;
				uint TheWriteByteLength = 0;

				public DataArrayList BufferWrite;

				public WRITE()
				{}
				public void Close()
				{
					BufferWrite = null;
				}
				#region Properties
				public Susi.IIC.TYPE Type
				{
					get
					{
						return TheType;
					}
					set
					{
						TheType = (Susi.IIC.TYPE)value;
					}
				}
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				public uint WriteByteLength
				{
					get
					{
						return TheWriteByteLength;
					}
					set
					{
						// Same rule as the read length: the write buffer is rebuilt zeroed, or
						// left null for 0.
						TheWriteByteLength = value;
						BufferWrite = null;
						if(TheWriteByteLength > 0)
							BufferWrite = new DataArrayList(TheWriteByteLength);
					}
				}
				#endregion
			}
			#endregion

			#region WRITE_READ_COMBINE
			public class WRITE_READ_COMBINE
			{
				Susi.IIC.TYPE TheType = (ThePrimaryControl) ? TYPE.PRIMARY : TYPE.SMBUS;
				byte TheSlaveAddress = 0;
				uint TheWriteByteLength = 0, TheReadByteLength = 0;

				public DataArrayList BufferWrite, BufferRead;

				public WRITE_READ_COMBINE()
				{}
				public void Close()
				{
					BufferRead = BufferWrite = null;
				}
				#region Properties
				public Susi.IIC.TYPE Type
				{
					get
					{
						return TheType;
					}
					set
					{
						TheType = (Susi.IIC.TYPE)value;
					}
				}
				public byte SlaveAddress
				{
					get
					{
						return TheSlaveAddress;
					}
					set
					{
						TheSlaveAddress = value;
					}
				}
				public uint ReadByteLength
				{
					get
					{
						return TheReadByteLength;
					}
					set
					{
						// Each length setter replaces only its own buffer, so changing the read
						// length keeps the write data.
						TheReadByteLength = value;
						BufferRead = null;
						if(TheReadByteLength > 0)
							BufferRead = new DataArrayList(TheReadByteLength);
					}
				}
				public uint WriteByteLength
				{
					get
					{
						return TheWriteByteLength;
					}
					set
					{
						TheWriteByteLength = value;
						BufferWrite = null;
						if(TheWriteByteLength > 0)
							BufferWrite = new DataArrayList(TheWriteByteLength);
					}
				}
				#endregion
			}
			#endregion
        }
		#endregion

		#region VC
		/// <summary>
		/// Video control. CheckFeature records whether brightness and VGA switching are supported,
		/// and VGA and BRIGHTNESS call the library directly.
		/// </summary>
		public class VC
		{
			public static VGA Vga;
			public static BRIGHTNESS Brightness;
			public static ErrorHandling Error;

			#region Variables
			private static bool TheAvailable;
			private static bool TheBrightnessControl;
			private static bool TheVGAControl;
			#endregion

			#region Enumeration
			internal enum FEATURE
			{ 
				NONE = 0x00000000, 
				BRIGHT_CONTROL = 0x00000001, 
				VGA_CONTROL = 0x00000002 
			}
			#endregion

			#region Method
			[DllImport ("Susi.dll")]
			internal static extern int SusiVCAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiVCGetBright(byte *brightness);
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiVCGetBrightRange(byte *minimum, byte *maximum, byte *stepping);
			[DllImport ("Susi.dll")]
			internal static extern int SusiVCScreenOff();
			[DllImport ("Susi.dll")]
			internal static extern int SusiVCScreenOn();
			[DllImport ("Susi.dll")]
			internal static extern int SusiVCSetBright(byte brightness);
			#endregion

			#region Constructor
			public VC()
			{
				if(Error == null)
					Error = new ErrorHandling("VC", true);

				// The probe runs before BRIGHTNESS is built, because its constructor reads
				// TheBrightnessControl to decide whether to fetch the range.
				if(Vga == null || Brightness == null)
                    CheckFeature();
				if(Vga == null)
					Vga = new VGA();
				if(Brightness == null)
					Brightness = new BRIGHTNESS();
			}
			public void Close()
			{
				Vga = null;
				Brightness = null;
				Error = null;
			}
			#endregion

			#region Properties
			/// <summary>
			/// The result is a bit set, where 1 means brightness and 2 means VGA switching. 0 marks
			/// everything unavailable, and a negative result throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiVCAvailable();
				if(result < 0)
					throw new Exception("SusiVCAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
				{
					if(result == 0)
					{
						TheAvailable = TheVGAControl = TheBrightnessControl = false;
						return;
					}
					else
						TheAvailable = true;

					if( (result & (int)FEATURE.VGA_CONTROL) > 0 )
						TheVGAControl = true;
					if( (result & (int)FEATURE.BRIGHT_CONTROL) > 0 )
						TheBrightnessControl = true;
				}
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			public static bool BrightnessControl
			{
				get
				{
					return TheBrightnessControl;
				}
			}
			public static bool VGAControl
			{
				get
				{
					return TheVGAControl;
				}
			}
			#endregion

			#region VGA
			public class VGA
			{
				/// <summary>
				/// A zero result from the native call means failure.
				/// </summary>
				public void On()
				{
					if( SusiVCScreenOn() == 0 )
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
				public void Off()
				{
					if( SusiVCScreenOff() == 0 )
						Error.Get();
					else
						Error.Code = ERROR_SUCCESS;
				}
			}
			#endregion

			#region BRIGHTNESS
			public class BRIGHTNESS
			{
                /// <summary>
                /// The range stays 0, 0, 0 when brightness control is unsupported.
                /// </summary>
                byte TheMin=0, TheMax=0, TheStep = 0;
				public byte Max
				{
					get
					{
						return TheMax;
					}
				}
				public byte Min
				{
					get
					{
						return TheMin;
					}
				}
				public byte Step
				{
					get
					{
						return TheStep;
					}
				}

				public BRIGHTNESS()
				{
					if (TheBrightnessControl)
						GetRange();
				}

				/// <summary>
				/// Reads and writes the brightness through the library on each access; a failed
				/// read returns 0.
				/// </summary>
				public unsafe byte Value
				{
					get
					{
						byte TheValue;
						if(SusiVCGetBright(&TheValue) == 0)
						{
							Error.Get();
							return 0;
						}
						else
						{
							Error.Code = ERROR_SUCCESS;
							return TheValue;
						}
					}
					set
					{
						// The byte is passed to SusiVCSetBright unchanged.
						if (SusiVCSetBright( value ) == 0)
							Error.Get();
						else
							Error.Code = ERROR_SUCCESS;
					}
				}

				/// <summary>
				/// Throws on failure, which aborts the VC constructor.
				/// </summary>
				unsafe void GetRange()
				{
                    byte minimum=0,maximum=0,step=0;
					if(SusiVCGetBrightRange(&minimum, &maximum, &step) == 0)
						throw new Exception("SusiVCGetBrightRange failed! (Errorcode = "+DLL.LastError+")");
					else
					{
						TheMin = minimum;
						TheMax = maximum;
						TheStep = step;
					}
				}
			}
			#endregion
		}
		#endregion

		#region HWM
		public partial class HWM
		{
			/// <summary>
			/// Internal owners of the three sensor groups. Their constructors create the public
			/// Volt, Temp and Fan lists.
			/// </summary>
			internal static VOLTAGE voltage;
			internal static TEMPERATURE temperature;
			internal static FAN fan;

			public static VOLTAGE.VoltageArrayList Volt;
			public static TEMPERATURE.TemperatureArrayList Temp;
			public static FAN.FanArrayList Fan;

			public static ErrorHandling Error;

            private static bool TheAvailable;

			#region Method
			[DllImport ("Susi.dll")]
			internal static extern int SusiHWMAvailable();
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiHWMGetFanSpeed   ( ushort fanType, ushort *retval, ushort *typeSupport );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiHWMGetTemperature( ushort tempType, float *retval, ushort *typeSupport );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiHWMGetVoltage    ( uint  voltType,  float *retval, uint *typeSupport );
			[DllImport ("Susi.dll")]
			internal static extern unsafe int SusiHWMSetFanSpeed   ( ushort fanType, byte setval, ushort *typeSupport );

			#endregion

			#region Constructor
			/// <summary>
			/// CheckFeature runs before the sensor groups are built, because their constructors
			/// query type support only when TheAvailable is true.
			/// </summary>
			public HWM()
			{
				if(Error == null)
					Error = new ErrorHandling("HWM", true);

				if(voltage == null || temperature == null || fan == null)
                    CheckFeature();

				if(voltage == null)
					voltage = new VOLTAGE();
				if(temperature == null)
					temperature = new TEMPERATURE();
				if(fan == null)
					fan = new FAN();
			}
			public void Close()
			{
				if(voltage != null)
				{voltage.Close(); voltage = null;}
				if(temperature != null)
                {temperature.Close(); temperature = null;}
				if(fan != null)
                {fan.Close(); fan = null;}
				Error = null;
			}
			#endregion

			#region Properties
			/// <summary>
			/// 1 marks the hardware monitor as available, any other non-negative value marks it
			/// unavailable, and a negative result throws.
			/// </summary>
			void CheckFeature()
			{
				int result = SusiHWMAvailable();
				if(result < 0)
					throw new Exception("SusiHWMAvailable failed! (Errorcode = "+DLL.LastError+")");
				else
					TheAvailable = (result == 1) ? true : false;
			}
			public static bool Available
			{
				get
				{
					return TheAvailable;
				}
			}
			#endregion

			#region VOLTAGE
			public partial class VOLTAGE
			{
				#region Constants
				/// <summary>
				/// Ten voltage channels, one per bit flag, from VCORE at bit 0 to VTT at bit 9.
				/// </summary>
				const int NUM_INDEX = 10;
				public const int VCORE = 0x00000001;
				public const int V25   = 0x00000002;
				public const int V33   = 0x00000004;
				public const int V50   = 0x00000008;
				public const int V120  = 0x00000010;
				public const int VSB   = 0x00000020;
				public const int VBAT  = 0x00000040;
				public const int VN50  = 0x00000080;
				public const int VN120 = 0x00000100;
				public const int VTT   = 0x00000200;
				#endregion
				#region Variables
				private static float[] arVolt;
				private static uint TheTypeSupport;
				#endregion

				#region Constructor
				/// <summary>
				/// Type support is queried only while HWM is available. Otherwise TheTypeSupport
				/// keeps its earlier value, which is 0 before any query.
				/// </summary>
				public VOLTAGE()
				{
					if(arVolt == null)
						arVolt = new float[NUM_INDEX];

					if(TheAvailable)
						GetTypeSupport();
					if(Volt == null)
						Volt = new VoltageArrayList();		}
				public void Close()
				{
					arVolt = null;
					Volt = null;
				}
				#endregion

				#region Methods
				/// <summary>
				/// Passes type 0 and a null result pointer and keeps the support mask written back;
				/// a failure throws during construction.
				/// </summary>
				unsafe void GetTypeSupport()
				{
					uint support;
					if(SusiHWMGetVoltage(0, null, &support) == 0)
						throw new Exception("SusiHWMGetVoltage failed! (Errorcode = "+DLL.LastError+")");
					else
						TheTypeSupport = support;
				}
				#endregion

				#region Sub Class
				public class VoltageAttribute
				{
					public bool Support;
					public float Value;

					public VoltageAttribute(bool bSupport, float fValue)
					{
						Support = bSupport;
						Value = fValue;
					}

				}
				public partial class VoltageArrayList: ArrayList
				{
					/// <summary>
					/// Builds one entry per channel, with Support taken from bit index of
					/// TheTypeSupport; for example mask 0x5 marks VCORE and V33. Values start at 0,
					/// then Update runs.
					/// </summary>
					public VoltageArrayList()
					{
                        bool support;
                        float val = 0;

						for(int index=0; index< NUM_INDEX; index++)
						{
                            support = ((TheTypeSupport & (1 << index)) > 0);
							Add(new VoltageAttribute(support, val));
						}

						Update();
					}

					/// <summary>
					/// Indexed by flag value, not position. The range check accepts 1 to 512 (VCORE
					/// to VTT), and the flag is turned into a slot with MathEx.Log base 2 and
					/// Convert.ToInt32.
					/// </summary>
					public VoltageAttribute this[uint i]
					{
						get
						{
							if(i < 1 || i > 512)
								throw new Exception("HWM- Invalid Voltage index!");
							return (VoltageAttribute)base[ Convert.ToInt32(MathEx.Log(i, 2)) ];
						}
					}

					public uint TypeSupport
					{
						get
						{
							return TheTypeSupport;
						}
					}
				}
				#endregion
			}
			#endregion

			#region Temperature
			public partial class TEMPERATURE
			{
				#region Constants
				/// <summary>
				/// Two channels: TCPU at bit 0 and TSYS at bit 1.
				/// </summary>
				const int NUM_INDEX = 2;
				public const int TCPU = 0x00000001;
				public const int TSYS = 0x00000002;
				#endregion

				#region Variables
				private static float[] arTemp;
				internal static uint TheTypeSupport;
				#endregion

				#region Constructor
				/// <summary>
				/// Same order as VOLTAGE: allocate the value array, read the support mask if HWM is
				/// available, then build Temp.
				/// </summary>
				public TEMPERATURE()
				{
					if(arTemp == null)
						arTemp = new float[NUM_INDEX];

					if(TheAvailable)
						GetTypeSupport();
					if(Temp == null)
						Temp = new TemperatureArrayList();
				}
				public void Close()
				{
					arTemp = null;
					Temp = null;
				}
				#endregion

				#region Methods
				unsafe void GetTypeSupport()
				{
					ushort support;
					if(SusiHWMGetTemperature(0, null, &support) == 0)
						throw new Exception("SusiHWMGetTemperature failed! (Errorcode = "+DLL.LastError+")");
					else
						TheTypeSupport = support;
				}
				#endregion

				#region Sub Class
				public class TemperatureAttribute
				{
					public bool Support;
					public float Value;

					public TemperatureAttribute(bool bSupport, float fValue)
					{
						Support = bSupport;
						Value = fValue;
					}

				}
				public partial class TemperatureArrayList: ArrayList
				{
					public TemperatureArrayList()
					{
                        bool support;
                        float val = 0;
						for(int index=0; index<NUM_INDEX; index++)
                        {
                            support = ((TheTypeSupport & (1 << index)) > 0);
							Add(new TemperatureAttribute(support, val));
                        }

                        Update();
					}

					/// <summary>
					/// Accepts TCPU (1) or TSYS (2) and maps the flag to a slot the same way as the
					/// voltage list.
					/// </summary>
					public TemperatureAttribute this[int i]
					{
						get
						{
							if(i < 1 || i > 2)
								throw new Exception("HWM- Invalid Temperature index!");
							return (TemperatureAttribute)base[ Convert.ToInt32(MathEx.Log(i, 2)) ];
						}
					}

					public uint TypeSupport
					{
						get
						{
							return TheTypeSupport;
						}
					}
				}
				#endregion
			}
			#endregion

			#region FAN
			public partial class FAN
			{
				#region Constants
				/// <summary>
				/// Three fan channels: FCPU, FSYS and F2ND at bits 0 to 2.
				/// </summary>
				const int NUM_INDEX = 3;
				public const int FCPU = 0x00000001;
				public const int FSYS = 0x00000002;
				public const int F2ND = 0x00000004;
				#endregion

				#region Variables
				private static ushort[] arFan;
				internal static uint TheTypeSupport;
				#endregion

				#region Constructor
				/// <summary>
				/// Same order as the other sensor groups, with the support mask read through
				/// SusiHWMGetFanSpeed.
				/// </summary>
				public FAN()
				{
					if(arFan == null)
						arFan = new ushort[NUM_INDEX];

					if(TheAvailable)
						GetTypeSupport();
					if(Fan == null)
						Fan = new FanArrayList();
				}
				public void Close()
				{
					arFan = null;
					Fan = null;
				}
				#endregion

				#region Methods
				unsafe void GetTypeSupport()
				{
					ushort support;
					if(SusiHWMGetFanSpeed(0, null, &support) == 0)
						throw new Exception("SusiHWMGetFanSpeed failed! (Errorcode = "+DLL.LastError+")");
					else
						TheTypeSupport = support;
				}
				#endregion

				#region Sub Class
				public class FanAttribute
				{
					public bool Support;
					public ushort Value;

					public FanAttribute(bool bSupport, ushort iValue)
					{
						Support = bSupport;
						Value = iValue;
					}

				}
				public partial class FanArrayList: ArrayList
				{
					public FanArrayList()
					{
                        bool support;
                        ushort val = 0;
						for(int index=0; index<NUM_INDEX; index++)
                        {
                            support = ((TheTypeSupport & (1 << index)) > 0);
							Add(new FanAttribute(support, val));
                        }

						Update();
					}

					/// <summary>
					/// The range check allows 1 to 4, covering FCPU, FSYS and F2ND, and the flag
					/// maps to a slot as it does for voltages.
					/// </summary>
					public FanAttribute this[int i]
					{
						get
						{
							if(i < 1 || i > 4)
								throw new Exception("HWM- Invalid Fan index!");
							return (FanAttribute)base[ Convert.ToInt32(MathEx.Log(i, 2)) ];
						}
					}	

					public uint TypeSupport
					{
						get
						{
							return TheTypeSupport;
						}
					}
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
