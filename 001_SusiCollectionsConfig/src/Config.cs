using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Susi.Ipc.Messaging;

namespace Susi.Collections.Config
{
	//////////////////////////////////////////////////////////////////
	// Define
	/// <summary>
	/// This class defines the symbols for input/output files.
	/// </summary>
	public class Symbol
    {
        public const String _comma_ = ",";
        /// <summary>
        /// ImportREG splits the first file line on this same text and expects exactly two parts.
        /// </summary>
        public const String _separator_ = "<*_*>";
        public const String _slash_ = "\\";
        public const String _none_ = "-";
        public const String _prohibit_ = "<string prohibited>";
    }

	/// <summary>
    /// This class defines the general constant values.
    /// </summary>
    public class Data
    {
        public const int VERSION_LEN = 4;
        public const int REG_FILE_HEADER_LEN = 2;

        public const String szHKCR = "HKEY_CLASSES_ROOT";
        public const String szHKCU = "HKEY_CURRENT_USER";
        public const String szHKLM = "HKEY_LOCAL_MACHINE";
        public const String szHKU = "HKEY_USERS";
        /// <summary>
        /// HKEY_CURRENT_CONFIG is not among the roots GetBaseKind resolves.
        /// </summary>
        public const String szHKCC = "HKEY_CURRENT_CONFIG";
    }
}
