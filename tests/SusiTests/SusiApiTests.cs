/*
 * Drives the managed API wrapper over the native Susi.dll, giving each test a fresh API instance
 * that is disposed afterwards. The constructor writes a temporary file of GPIO input levels and
 * names it in SUSI_STUB_GPIO_INPUT before the library is opened. Tests then rewrite that file to
 * change what the input pins read. The static groups CORE, GPIO, SMBUS, IIC, VC, WDT and HWM all
 * work through the one open library. A failed call either throws "<group> Error Detected! (Code =
 * n)" or, with automatic handling off, only sets that group's Error.Code.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using API = Susi.Collections.API.Susi;

namespace SusiTests
{
    /// <summary>
    /// The API part through the board library's stand-in (libSusi.so).
    /// </summary>
    public class SusiApiTests : IDisposable
    {
        // Asked directly, to see whether the native library is open.
        [DllImport("Susi.dll")]
        static extern int SusiCoreGetThrottlingSpeed(ref int value);
        /// <summary>
        /// Error code of the last native call, which the test expects to be 1 after a call on the
        /// closed library.
        /// </summary>
        [DllImport("Susi.dll")]
        static extern int SusiDllGetLastError();
        /// <summary>
        /// SusiDllInit and SusiDllUnInit open and close the native library directly, without going
        /// through the wrapper's instances.
        /// </summary>
        [DllImport("Susi.dll")]
        static extern int SusiDllInit();
        [DllImport("Susi.dll")]
        static extern int SusiDllUnInit();

        /// <summary>
        /// The instance that opens the library for the current test.
        /// </summary>
        readonly API susi;
        /// <summary>
        /// Path of the GPIO input file, rewritten by the tests that need particular input levels.
        /// </summary>
        readonly string inputs;

        public SusiApiTests()
        {
            inputs = Path.Combine(TestRegistry.TempFolder(), "gpio");
            // All inputs start low.
            File.WriteAllText(inputs, "0");
            // Set before the API is constructed, so the library sees the file when it opens.
            Environment.SetEnvironmentVariable("SUSI_STUB_GPIO_INPUT", inputs);
            susi = new API();
        }

        public void Dispose()
        {
            // xUnit calls this after every test, closing what the constructor opened.
            susi.Dispose();
        }

        [Fact]
        public void LibraryOpensOnceAndClosesWithTheLastInstance()
        {
            int speed = 0;
            // A second instance opening and closing while susi still lives must leave the library
            // open, so CORE.Cpu stays set and direct calls still return 1.
            API second = new API();
            second.Dispose();
            Assert.NotNull(API.CORE.Cpu);
            Assert.Equal(1, SusiCoreGetThrottlingSpeed(ref speed));

            // Disposing the last live instance closes the library. CORE.Cpu becomes null, and a
            // direct call returns 0 with last error 1.
            susi.Dispose();
            Assert.Null(API.CORE.Cpu);
            Assert.Equal(0, SusiCoreGetThrottlingSpeed(ref speed));
            Assert.Equal(1, SusiDllGetLastError());
        }

        [Fact]
        public void FailedCallThrowsWithAutoHandlingAndSetsTheCodeWithout()
        {
            // 251 is above the brightness maximum of 250. The call fails with code 2, throws
            // because automatic handling is on, and also records the code in DLL.LastError.
            Exception thrown = Assert.Throws<Exception>(() => API.VC.Brightness.Value = 251);
            Assert.Equal("VC Error Detected! (Code = 2)", thrown.Message);
            Assert.Equal(2, API.DLL.LastError);

            // All seven flags off: failures now set the group's Error.Code instead of throwing.
            susi.SetAutoErrorHandling(false, false, false, false, false, false, false);
            // 0xA2 is 0x51 shifted left one bit, an address that Scan reports as absent, so the
            // read fails with code 3.
            API.SMBUS.ByteData.SlaveAddress = 0xA2;
            API.SMBUS.ByteData.Read();
            Assert.Equal(3, API.SMBUS.Error.Code);
            // A successful call puts the group's code back to 0.
            API.VC.Brightness.Value = 100;
            Assert.Equal(0, API.VC.Error.Code);

            // A failed GPIO call does not keep a later direction read from the pins.
            SusiDllUnInit();
            // The library is closed behind the wrapper's back, so this call fails with code 1.
            API.GPIO.Pin.GetStatus();
            Assert.Equal(1, API.GPIO.Error.Code);
            SusiDllInit();
            // After reopening, a direction read succeeds and fills the pin array despite the
            // earlier failure.
            API.GPIO.Pin.GetDirection();
            Assert.Equal(0, API.GPIO.Error.Code);
            // Direction 1 means input here: the initial DirectionMask 0x3F has six bits set,
            // matching six input pins.
            Assert.Equal(1, API.GPIO.Pin[0].Direction);
        }

        [Fact]
        public void CoreCountsTimesAndThrottlesTheCpu()
        {
            // A count written before Start is kept once counting begins.
            API.CORE.BootCounter.Count = 5;
            API.CORE.BootCounter.Start();
            Assert.True(API.CORE.BootCounter.Enabled);
            Assert.Equal(5u, API.CORE.BootCounter.Count);
            API.CORE.BootCounter.Stop();
            Assert.False(API.CORE.BootCounter.Enabled);

            // Each run timer property is written through to the library and read back.
            // ContinualRunTime and TotalRunTime are kept separately.
            API.CORE.RunTimer.Autorun = true;
            API.CORE.RunTimer.TotalRunTime = 100;
            API.CORE.RunTimer.Enabled = true;
            API.CORE.RunTimer.ContinualRunTime = 7;
            Assert.True(API.CORE.RunTimer.Autorun);
            Assert.True(API.CORE.RunTimer.Enabled);
            Assert.Equal(new uint[] { 7, 100 }, new[] { API.CORE.RunTimer.ContinualRunTime, API.CORE.RunTimer.TotalRunTime });
            API.CORE.RunTimer.Enabled = false;
            Assert.False(API.CORE.RunTimer.Enabled);

            Assert.Equal(API.CORE.CPU.VENDOR_ID.INTEL, API.CORE.CPU.VendorID);
            Assert.Equal("Intel", API.CORE.CPU.VendorName);
            Assert.True(API.CORE.CPU.ThrottlingSupport);
            Assert.Equal(1600, API.CORE.CPU.MaxSpeed);
            // A duty of T250 runs the CPU at a quarter of its maximum, 1600 × 0.25 = 400.
            API.CORE.CPU.ThrottlingDuty = API.CORE.CPU.THROTTLING_DUTY.T250;
            Assert.Equal(API.CORE.CPU.THROTTLING_DUTY.T250, API.CORE.CPU.ThrottlingDuty);
            Assert.Equal(400, API.CORE.CPU.RunningSpeed);
            API.CORE.CPU.ThrottlingDuty = API.CORE.CPU.THROTTLING_DUTY.TFULL;
            Assert.Equal(1600, API.CORE.CPU.RunningSpeed);
        }

        [Fact]
        public void WatchdogRunsWithinItsRange()
        {
            // The range and step are reported by the library: 1000 to 255000 in steps of 1000.
            Assert.True(API.WDT.Available);
            Assert.Equal(new uint[] { 1000, 255000, 1000 }, new[] { API.WDT.Min, API.WDT.Max, API.WDT.Step });
            // Trigger before Start fails with code 4 and throws.
            Assert.Equal("WDT Error Detected! (Code = 4)", Assert.Throws<Exception>(() => API.WDT.Trigger()).Message);
            API.WDT.Delay = 0;
            API.WDT.Timeout = 5000;
            API.WDT.Start();
            API.WDT.Trigger();
            Assert.Equal(0, API.WDT.Error.Code);
            API.WDT.Stop();
            // 300000 is above Max, so Start throws.
            API.WDT.Timeout = 300000;
            Assert.Throws<Exception>(() => API.WDT.Start());
        }

        [Fact]
        public void GpioMasksAndPinsChangeOnlyTheTargetedPins()
        {
            // Six inputs and two outputs out of eight pins. Mask 0xFF covers all eight pins, 0x30
            // makes pins 4 and 5 configurable, and 0x3F marks pins 0 to 5 as inputs.
            Assert.Equal(new[] { 6, 2, 8 }, new[] { API.GPIO.NumInPin, API.GPIO.NumOutPin, API.GPIO.NumTotalPin });
            Assert.Equal(new ulong[] { 0xFF, 0x30, 0x3F }, new[] { API.GPIO.AvailablePinMask, API.GPIO.ConfigurableMask, API.GPIO.DirectionMask });

            // Only the configurable pins 4 and 5 turn; pins 6 and 7 stay outputs.
            API.GPIO.DirectionMask = 0x0F;
            // Reading back 0x0F shows that pins 4 and 5 turned to outputs while 6 and 7 stayed
            // outputs, leaving four pins each way.
            Assert.Equal(0x0FuL, API.GPIO.DirectionMask);
            Assert.Equal(new[] { 4, 4 }, new[] { API.GPIO.NumInPin, API.GPIO.NumOutPin });
            // Only output pins are written; the inputs come from the board.
            File.WriteAllText(inputs, "0x05");
            // Pins 4 to 7 are outputs, so the written 0xAF contributes only its high nibble, 0xA0.
            // Inputs 0 to 3 read the file's 0x05, giving 0xA5 in total.
            API.GPIO.StatusMask = 0xAF;
            Assert.Equal(0xA5uL, API.GPIO.StatusMask);

            API.GPIO.Pin.GetAll();
            // Per-pin statuses are the bits of 0xA5 (binary 10100101) from pin 0 upward: 1, 0, 1,
            // 0, 0, 1, 0, 1.
            Assert.Equal(new byte[] { 1, 0, 1, 0, 0, 1, 0, 1 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(i => API.GPIO.Pin[i].Status));
            Assert.Equal(1, API.GPIO.Pin[3].Direction);
            // Pins 5 and 6 are both outputs, so SetStatus writes the changed values and GetStatus
            // reads them back unchanged.
            API.GPIO.Pin[5].Status = 0;
            API.GPIO.Pin[6].Status = 1;
            API.GPIO.Pin.SetStatus();
            API.GPIO.Pin.GetStatus();
            Assert.Equal(new byte[] { 0, 1 }, new[] { API.GPIO.Pin[5].Status, API.GPIO.Pin[6].Status });
            // Turning pins 4 and 5 back into inputs restores the mask to 0x3F.
            API.GPIO.Pin[4].Direction = 1;
            API.GPIO.Pin[5].Direction = 1;
            API.GPIO.Pin.SetDirection();
            API.GPIO.Pin.GetDirection();
            Assert.Equal(0x3FuL, API.GPIO.DirectionMask);
            Assert.Equal(1, API.GPIO.Pin[5].Direction);
        }

        [Fact]
        public void SmbusFindsItsDevicesAndKeepsTheirRegisters()
        {
            Assert.Equal(API.SMBUS.TYPE_ID.INTEL, API.SMBUS.TypeID);
            Assert.Equal("Intel", API.SMBUS.TypeName);
            // Scan must run before Exist. Exist takes seven-bit addresses, while the transfers
            // below use the same devices shifted left one bit, 0x50 as 0xA0 and 0x69 as 0xD2.
            API.SMBUS.Device.Scan();
            Assert.Equal(new[] { true, true, false }, new[] { API.SMBUS.Device.Exist(0x50), API.SMBUS.Device.Exist(0x69), API.SMBUS.Device.Exist(0x51) });

            API.SMBUS.ByteData.SlaveAddress = 0xA0;
            API.SMBUS.ByteData.RegisterOffset = 0x10;
            API.SMBUS.ByteData.Data = 0x55;
            // Writes 0x55 to register 0x10. The following Send of 0x10 selects that register, so
            // Receive is expected to read 0x55 back.
            API.SMBUS.ByteData.Write();
            API.SMBUS.Byte.SlaveAddress = 0xA0;
            API.SMBUS.Byte.Data = 0x10;
            API.SMBUS.Byte.Send();
            API.SMBUS.Byte.Data = 0;
            API.SMBUS.Byte.Receive();
            Assert.Equal(0x55, API.SMBUS.Byte.Data);

            API.SMBUS.WordData.SlaveAddress = 0xD2;
            API.SMBUS.WordData.RegisterOffset = 0x20;
            API.SMBUS.WordData.Data = 0x1234;
            API.SMBUS.WordData.Write();
            API.SMBUS.WordData.Data = 0;
            API.SMBUS.WordData.Read();
            Assert.Equal(0x1234, API.SMBUS.WordData.Data);
            API.SMBUS.ByteData.SlaveAddress = 0xD2;
            API.SMBUS.ByteData.RegisterOffset = 0x20;
            API.SMBUS.ByteData.Read();
            // A byte read from the register that holds the word 0x1234 returns its low byte, 0x34.
            Assert.Equal(0x34, API.SMBUS.ByteData.Data);

            API.SMBUS.QuickCommand.SlaveAddress = 0xA0;
            API.SMBUS.QuickCommand.Write();
            // A quick command to the present device succeeds, while the same command to the absent
            // 0xA2 fails with code 3.
            Assert.Equal(0, API.SMBUS.Error.Code);
            API.SMBUS.QuickCommand.SlaveAddress = 0xA2;
            Assert.Equal("SMBUS Error Detected! (Code = 3)", Assert.Throws<Exception>(() => API.SMBUS.QuickCommand.Read()).Message);
        }

        [Fact]
        public void IicReportsItsControllersAndSizesTheBuffers()
        {
            Assert.True(API.IIC.Available && API.IIC.PrimaryControl && API.IIC.SMBusControl);
            Assert.Equal(API.IIC.TYPE.PRIMARY, API.IIC.Read.Type);
            // Each buffer is sized by its byte length. An index past the end throws, and a length
            // of 0 leaves the buffer null.
            API.IIC.Read.ReadByteLength = 4;
            API.IIC.Write.WriteByteLength = 2;
            API.IIC.WRcombine.WriteByteLength = 1;
            API.IIC.WRcombine.ReadByteLength = 3;
            Assert.Equal(new[] { 4, 2, 1, 3 }, new[] { API.IIC.Read.BufferRead.Count, API.IIC.Write.BufferWrite.Count, API.IIC.WRcombine.BufferWrite.Count, API.IIC.WRcombine.BufferRead.Count });
            Assert.Throws<Exception>(() => API.IIC.Read.BufferRead[4]);
            API.IIC.Read.ReadByteLength = 0;
            Assert.Null(API.IIC.Read.BufferRead);
        }

        [Fact]
        public void VideoControlTurnsTheScreenAndSetsTheBrightness()
        {
            Assert.True(API.VC.VGAControl && API.VC.BrightnessControl);
            // The brightness range is 0 to 250 in steps of 10.
            Assert.Equal(new byte[] { 0, 250, 10 }, new[] { API.VC.Brightness.Min, API.VC.Brightness.Max, API.VC.Brightness.Step });
            API.VC.Brightness.Value = 200;
            Assert.Equal(200, API.VC.Brightness.Value);

            // The system temperature follows the lit screen.
            API.VC.Vga.Off();
            // Temperatures only change when Update reads them again. The system temperature with
            // the screen on is expected to be 8 above the reading with it off.
            API.HWM.Temp.Update();
            float dark = API.HWM.Temp[API.HWM.TEMPERATURE.TSYS].Value;
            API.VC.Vga.On();
            API.HWM.Temp.Update();
            Assert.Equal(dark + 8, API.HWM.Temp[API.HWM.TEMPERATURE.TSYS].Value);
        }

        [Fact]
        public void HardwareMonitorReadsTheSupportedEntries()
        {
            Assert.True(API.HWM.Available);
            // TypeSupport is a bitmask of the supported voltages. An unsupported entry reports
            // Support false and reads 0.
            Assert.Equal(0x5Du, API.HWM.Volt.TypeSupport);
            Assert.True(API.HWM.Volt[API.HWM.VOLTAGE.V33].Support);
            Assert.False(API.HWM.Volt[API.HWM.VOLTAGE.V25].Support);
            Assert.Equal(3.3f, API.HWM.Volt[API.HWM.VOLTAGE.V33].Value);
            Assert.Equal(12f, API.HWM.Volt[API.HWM.VOLTAGE.V120].Value);
            Assert.Equal(0f, API.HWM.Volt[API.HWM.VOLTAGE.V25].Value);
            Assert.False(API.HWM.Fan[API.HWM.FAN.F2ND].Support);

            // Readings follow the CPU speed once Update reads them again.
            API.CORE.CPU.ThrottlingDuty = API.CORE.CPU.THROTTLING_DUTY.TFULL;
            // Readings are refreshed only by Update, so each group is updated after the duty
            // change before it is read.
            API.HWM.Volt.Update();
            API.HWM.Temp.Update();
            API.HWM.Fan.Update();
            Assert.Equal(new[] { 1.25f, 70f }, new[] { API.HWM.Volt[API.HWM.VOLTAGE.VCORE].Value, API.HWM.Temp[API.HWM.TEMPERATURE.TCPU].Value });
            Assert.Equal(3500, API.HWM.Fan[API.HWM.FAN.FCPU].Value);
            // At half duty the CPU temperature drops from 70 to 50 and the fan from 3500 to 2500.
            API.CORE.CPU.ThrottlingDuty = API.CORE.CPU.THROTTLING_DUTY.T500;
            API.HWM.Temp.Update();
            API.HWM.Fan.Update();
            Assert.Equal(50f, API.HWM.Temp[API.HWM.TEMPERATURE.TCPU].Value);
            Assert.Equal(2500, API.HWM.Fan[API.HWM.FAN.FCPU].Value);
            // Puts the CPU back to full duty after the half-speed readings.
            API.CORE.CPU.ThrottlingDuty = API.CORE.CPU.THROTTLING_DUTY.TFULL;
        }
    }
}
