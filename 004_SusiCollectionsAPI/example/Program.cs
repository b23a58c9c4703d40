/*
 * Opens the native board library for the length of a using block and prints one reading from each
 * area it covers. GetAll and Scan are called before the pin and device values are read.
 */
using System;
using Susi.Collections.API;
using API = Susi.Collections.API.Susi;

namespace SusiApiExample
{
    /// <summary>
    /// Opens the board library and prints the CPU, the GPIO pins, an SMBus scan, the brightness
    /// and the hardware readings.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // The instance is disposed when the block ends, even if a read throws.
            using (API susi = new API())
            {
                Console.WriteLine("CPU: " + API.CORE.CPU.VendorName + ", " + API.CORE.CPU.RunningSpeed + " of " + API.CORE.CPU.MaxSpeed + " MHz");

                API.GPIO.Pin.GetAll();
                Console.Write("GPIO (" + API.GPIO.NumInPin + " in, " + API.GPIO.NumOutPin + " out):");
                // A Direction of 1 is printed as < and any other value as >, followed by the pin's
                // status, e.g. " 3<1".
                for (int i = 0; i < API.GPIO.NumTotalPin; i++)
                    Console.Write(" " + i + (API.GPIO.Pin[i].Direction == 1 ? "<" : ">") + API.GPIO.Pin[i].Status);
                Console.WriteLine();

                API.SMBUS.Device.Scan();
                Console.Write("SMBus (" + API.SMBUS.TypeName + ") devices:");
                // All 128 seven-bit SMBus addresses, 0 to 127, are tried; X2 prints 72 as 0x48.
                for (byte address = 0; address < 128; address++)
                    if (API.SMBUS.Device.Exist(address))
                        Console.Write(" 0x" + address.ToString("X2"));
                Console.WriteLine();

                Console.WriteLine("Brightness: " + API.VC.Brightness.Value + " (" + API.VC.Brightness.Min + " to " + API.VC.Brightness.Max + ")");

                Console.WriteLine("VCORE " + API.HWM.Volt[API.HWM.VOLTAGE.VCORE].Value + " V, V33 " + API.HWM.Volt[API.HWM.VOLTAGE.V33].Value + " V");
                Console.WriteLine("CPU " + API.HWM.Temp[API.HWM.TEMPERATURE.TCPU].Value + " C, system " + API.HWM.Temp[API.HWM.TEMPERATURE.TSYS].Value + " C");
                Console.WriteLine("CPU fan " + API.HWM.Fan[API.HWM.FAN.FCPU].Value + " RPM");
            }
        }
    }
}
