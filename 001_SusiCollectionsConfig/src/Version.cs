/*
 * Holds fixed version data for several programs as nested static classes. Each class has a
 * Developer string and a Version class whose private parts are joined at compile time into
 * ProgramVersion ("release.major.minor"), ProgramBuild, and ProgramWhole (all four parts). Every
 * program here uses the same parts, so ProgramVersion is "3.00.0000" for each one.
 */
using System;
using System.Windows.Forms;
using Susi.Ipc.Messaging;
namespace Susi.Collections.Config
{
public class About
{
	/// <summary>
	/// A static string that is read at run time, so code can assign a new value to it, unlike the
	/// Version constants.
	/// </summary>
	public static string Division = "EOSS Presentation";
	public static class ControlManager
	{
		public static string Developer = "Alex Morgan";
		public static class Version
		{
			/// <summary>
			/// ProgramWhole has four dot-separated fields, the shape
			/// RegistryUtilities.VersionCompare requires. Its second field, MajorNum, is the only
			/// one that comparison reads, and "00" parses as 0.
			/// </summary>
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			/// <summary>
			/// These are const, so code in another assembly keeps the value it was compiled with
			/// until that assembly is rebuilt. The Developer fields, by contrast, are static
			/// strings read at run time that can be assigned.
			/// </summary>
			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			/// <summary>
			/// Joins the three parts of ProgramVersion and the build part, so it always equals
			/// ProgramVersion + "." + ProgramBuild.
			/// </summary>
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}

	}
	public static class HotkeyManager
	{
		public static string Developer = "Sam Taylor";

		public static class Version
		{
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}
	}
	public static class PowerManager
	{
		public static string Developer = "Sam Taylor";

		public static class Version
		{
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}
	}
	public static class BrightnessManager
	{
		public static string Developer = "Sam Taylor";

		public static class Version
		{
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}
	}
	public static class EPlatformFlash
	{
		public static string Developer = "Chris Parker";

		public static class Version
		{
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}
	}
	public static class SUSICentralManager
	{
		public static string Developer = "Sam Taylor";

		public static class Version
		{
			private const string ReleaseNum = "3";
			private const string MajorNum = "00";
			private const string MinorNum = "0000";
			private const string BuildNum = "20080130";

			public const string ProgramVersion = ReleaseNum + "." + MajorNum + "." + MinorNum;
			public const string ProgramBuild = BuildNum;
			public const string ProgramWhole = ReleaseNum + "." + MajorNum + "." + MinorNum + "." + BuildNum;
		}
	}
}
}
