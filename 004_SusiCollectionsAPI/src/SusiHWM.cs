/*
 * Refreshes hardware-monitor readings for voltages, temperatures and fan speeds, one list per
 * kind, with the same loop in each. Entries not marked supported are skipped and keep their value.
 * The first native call that returns 0 records the error and ends the pass, so later entries also
 * keep their previous value. Every successful read resets Error.Code to ERROR_SUCCESS.
 */
namespace Susi.Collections.API
{
	/// <summary>
	/// The Update halves of the HWM lists: each reads every supported entry from the native
	/// library, by its type flag (1 &lt;&lt; index), into the entry's Value and the static array.
	/// </summary>
	public partial class Susi
	{
		public partial class HWM
		{
			public partial class VOLTAGE
			{
				public partial class VoltageArrayList
				{
					public unsafe void Update()
					{
						for(int index=0; index<NUM_INDEX; index++)
						{
							VoltageAttribute entry = (VoltageAttribute)base[index];
							if(!entry.Support)
								continue;
							float value;
							uint support;
							// The native call takes one bit per entry: index 0 asks for flag 1,
							// and index 3 asks for flag 8.
							if(SusiHWMGetVoltage((uint)(1 << index), &value, &support) == 0)
							{
								Error.Get();
								return;
							}
							Error.Code = ERROR_SUCCESS;
							arVolt[index] = entry.Value = value;
						}
					}
				}
			}

			public partial class TEMPERATURE
			{
				public partial class TemperatureArrayList
				{
					public unsafe void Update()
					{
						for(int index=0; index<NUM_INDEX; index++)
						{
							TemperatureAttribute entry = (TemperatureAttribute)base[index];
							if(!entry.Support)
								continue;
							float value;
							ushort support;
							if(SusiHWMGetTemperature((ushort)(1 << index), &value, &support) == 0)
							{
								Error.Get();
								return;
							}
							Error.Code = ERROR_SUCCESS;
							arTemp[index] = entry.Value = value;
						}
					}
				}
			}

			public partial class FAN
			{
				public partial class FanArrayList
				{
					public unsafe void Update()
					{
						for(int index=0; index<NUM_INDEX; index++)
						{
							FanAttribute entry = (FanAttribute)base[index];
							if(!entry.Support)
								continue;
							ushort value;
							ushort support;
							// Fan readings come back as a ushort speed rather than a float.
							if(SusiHWMGetFanSpeed((ushort)(1 << index), &value, &support) == 0)
							{
								Error.Get();
								return;
							}
							Error.Code = ERROR_SUCCESS;
							arFan[index] = entry.Value = value;
						}
					}
				}
			}
		}
	}
}
