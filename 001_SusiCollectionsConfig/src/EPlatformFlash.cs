/*
 * Exposes a single text setting, the Rat value under the local-machine PathKeyConfig key, through
 * a static property on the nested Config class. Reads and writes reuse the shared
 * Settings.Registry field and report failures through RegHKLM.ShowException.
 */
using System;

using Microsoft.Win32;

namespace Susi.Collections.Config
{
  public partial class Settings
  {
      
        public static class EPlatformFlash
        {
            //---------------------------------------------------------
            //       Shared CONSTANT variables
            //---------------------------------------------------------

            public const string DEF_RAT = "Advantech's Morgan is the writter";
            public const string DEF_BYTEMASK = "";

            /// <summary>
            /// Name of value to get from Registry
            /// </summary>
            public const string ValRat = "Rat";

            /// <summary>
            /// Path - the configuration 
            /// </summary>
            public const string PathKeyConfig = "SOFTWARE\\Advantech\\Utility\\EPlatformFlash\\Config";



            //---------------------------------------------------------
            //       Individual "Config" class 
            //---------------------------------------------------------
            public class Config
            {
                private static RegistryKey reg;
                //--------------------------------------
                //              Properties
                //--------------------------------------
                public static string Rat
                {
                    // A missing key leads to an exception and the fallback "-". A missing value
                    // returns "", because Convert.ToString of null gives the empty string.
                    get
                    {
                        try
                        {
                            Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, false);
                            return Convert.ToString(Registry.GetValue(ValRat));
                        }
                        catch (Exception e)
                        {
                            RegHKLM.ShowException(PathKeyConfig, ValRat, e);
                            return "-";
                        }
                    }
                    set
                    {
                        try
                        {
                            // Stores the string as-is. If opening the key for writing fails, the
                            // exception is reported and the previous value stays in place.
                            Registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(PathKeyConfig, true);
                            Registry.SetValue(ValRat, value);
                        }
                        catch (Exception e)
                        {
                            RegHKLM.ShowException(PathKeyConfig, ValRat,

                                                   e);
                        }
                    }
                }
            }
        }
    }
}
