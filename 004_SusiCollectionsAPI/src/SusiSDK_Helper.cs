/*
 * Computes logarithms in any base, and wraps a last-error code read through
 * Susi.DLL.SusiDllGetLastError, which Get either stores for callers to read from Code or turns
 * into an exception.
 */
using System;

namespace Susi.Collections.API
{
	public static class MathEx
	{		
		public static double Log (double a, double newBase )
		{
			// Change of base through base-10 logs, e.g. Log(8, 2) = 0.903 / 0.301 = 3.
			return System.Math.Log10(a) / System.Math.Log10(newBase);
		}
	}

	public class ErrorHandling
	{
		private string TheOrigin;
		private bool TheAutoHandling;
		private int TheCode;

		public ErrorHandling (string origin, bool AutoHandling)
		{
			TheOrigin = origin;
			TheCode = Susi.ERROR_SUCCESS;
			TheAutoHandling = AutoHandling;
		}
		public bool AutoHandling
		{
			get
			{
				return TheAutoHandling;
			}
			set
			{
				TheAutoHandling = value;
			}
		}
		public void Get()
		{
			// Get always overwrites the stored code, and throws only when AutoHandling is on.
			TheCode = Susi.DLL.SusiDllGetLastError ();
			if (TheAutoHandling) {
				throw new Exception (TheOrigin + " Error Detected! (Code = " + TheCode.ToString () + ")");
			}
		}	
		public int Code
		{
			get
			{
				return TheCode;
			}
			set
			{
				TheCode = value;
			}
		}
	}
}
