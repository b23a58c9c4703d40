/*
 * Moves registry subtrees to and from a text file in a .reg-like layout, and offers key and value
 * copy, rename, name checks and a resumable search. ExportConfigurationFile writes a title line
 * and then lets ExportREG walk the chosen key depth first. ImportREG accepts a file only when its
 * first line carries the expected header; it then recreates each bracketed key and hands each
 * name=data entry, joined across continuation lines, to ImportRegValue, which unquotes text with
 * FixString. GetBaseKind, GetSubPath and GetRegKey split path strings such as
 * "HKEY_CURRENT_USER\Software\X" into hive and subpath. RegistryFind keeps its options and its
 * last hit in public fields between searches.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Susi.Ipc.Messaging;

namespace Susi.Collections.Config
{
	public sealed class RegistryUtilities
    {
        /// <summary>
        /// Overwrites FileName with Title and the ExportREG text for RegPath. ImportREG takes a
        /// file only if its first line splits on "&lt;*_*&gt;" into exactly two parts and the first
        /// part equals its Header, so Title needs that form for the file to be read back. RegPath
        /// must resolve through GetRegKey, because ExportREG throws on a null key.
        /// </summary>
        public static void ExportConfigurationFile(String FileName, String RegPath, String Title)
        {
            Cursor.Current = Cursors.WaitCursor;
            Dispatcher.Log("SC", "ExportConfigurationFile 1");
            StreamWriter TheText = new StreamWriter(FileName);
            // Title ends in "\r\n" and WriteLine adds another line end, so one empty line follows
            // the title before the first "[...]" line.
            TheText.WriteLine(Title + "\r\n");

            RegistryKey rk_Path = GetRegKey(RegPath);
            ExportREG(rk_Path, ref TheText);
            rk_Path.Close();
            TheText.Flush();
            TheText.Close();

            Dispatcher.Log("SC", "ExportConfigurationFile 2");
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the wait cursor around ImportREG and drops its result, which is 0 when the header
        /// check fails and 1 otherwise.
        /// </summary>
        public static void ImportConfigurationFile(String FileName, String Header, String Version)
        {
            Cursor.Current = Cursors.WaitCursor;

            ImportREG(FileName, Header, Version);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the whole subtree to newSubKeyName, then deletes the old subtree, and returns
        /// true or throws. Registry names ignore case, so a new name that already exists merges the
        /// copy into that key. A new name equal to the old one ignoring case ends with the key
        /// deleted. CheckSubKeyName can test for this first.
        /// </summary>
        public static bool RenameSubKey(RegistryKey ParentKey, String subKeyName, String newSubKeyName)
        {
            CopyKey(ParentKey, subKeyName, newSubKeyName);
            ParentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        /// <summary>
        /// Creates newKeyName under ParentKey, or opens it if it exists, and copies into it every
        /// value and subkey of keyNameToCopy. A missing source makes OpenSubKey return null, and
        /// RecurseCopyKey then throws after the destination key already exists.
        /// </summary>
        public static bool CopyKey(RegistryKey ParentKey, String keyNameToCopy, String newKeyName)
        {
            //Create new key
            RegistryKey destinationKey = ParentKey.CreateSubKey(newKeyName);

            //Open the sourceKey we are copying from
            RegistryKey sourceKey = ParentKey.OpenSubKey(keyNameToCopy, true);

            RecurseCopyKey(sourceKey, destinationKey);

            destinationKey.Close();
            sourceKey.Close();
            return true;
        }

        /// <summary>
        /// Copies values first, then recurses into each subkey depth first, creating any missing
        /// destination subkey. A destination value with the same name is overwritten with the
        /// source data and kind, and destination values with other names stay.
        /// </summary>
        private static void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            foreach (String valueName in sourceKey.GetValueNames())
            {
                //Copy Each value
                Object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each subkey
            //Create a new subkey on destination
            //And Recursively copy sub keys
            foreach (String sourceSubKeyName in sourceKey.GetSubKeyNames())
            {
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
                RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
                RecurseCopyKey(sourceSubKey, destSubKey);
                sourceSubKey.Close();
                destSubKey.Close();
            }
        }

        /// <summary>
        /// Copies the value with its stored kind to NewValueNameName, then deletes the old name. A
        /// missing ValueName makes GetValueKind throw before anything is written. A new name equal
        /// to the old one ignoring case ends with the value deleted; CheckValueName can test for a
        /// clash first.
        /// </summary>
        public static void RenameValue(RegistryKey RegPath, String ValueName, String NewValueNameName)
        {
            Object objValue = RegPath.GetValue(ValueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            RegistryValueKind valKind = RegPath.GetValueKind(ValueName);
            RegPath.SetValue(NewValueNameName, objValue, valKind);
            RegPath.DeleteValue(ValueName);
        }

        /// <summary>
        /// Returns -1 when either string does not split on "." into exactly four fields, or when a
        /// second field is not an integer. Otherwise it compares only the second fields and returns
        /// 1 when the source's is at least the destination's, else 0. For example, "3.02.0000.1"
        /// against "3.01.0009.7" gives 1 because 2 &gt;= 1; the other fields play no part.
        /// </summary>
        public static int VersionCompare(String VersionSrc, String VersionDes)
        {
            String[] Version_v_Src;
            String[] Version_v_Des;
            int VersionCompType;
            Version_v_Src = VersionSrc.Split(new String[] { "." }, StringSplitOptions.None);
            if (Version_v_Src.Length != 4)
            {
                Dispatcher.Log("SC", "VersionCompare - Invalid VersionSrc!");
                return -1;
            }
            Version_v_Des = VersionDes.Split(new String[] { "." }, StringSplitOptions.None);
            if (Version_v_Des.Length != 4)
            {
                Dispatcher.Log("SC", "VersionCompare - Invalid VersionDes!");
                return -1;
            }
            try
            {
                if ((Convert.ToInt32(Version_v_Src[1]) >= Convert.ToInt32(Version_v_Des[1])))
                {
                    VersionCompType = 1;
                }
                else
                {
                    VersionCompType = 0;
                }
            }
            catch (Exception)
            {
                Dispatcher.Log("SC", "VersionCompare - Convert major version string to integer failed!");
                VersionCompType = -1;
            }
            return VersionCompType;
        }

        /// <summary>
        /// Returns 0 after a message box when the header line fails, and otherwise returns 1 after
        /// reading to the end. Each "[path]" line opens or creates that key, and the name=data
        /// lines up to the next '[' line go to ImportRegValue. The reader passes over lines before
        /// the first section and the lines of any section whose key cannot be created, such as one
        /// under HKEY_CURRENT_CONFIG or a bare hive name.
        /// </summary>
        public static int ImportREG(String FilePath, String Header, String Version)
        {
            bool HeaderCheck = true;

            // Read File
            System.IO.StreamReader ReadFile = new System.IO.StreamReader(FilePath);
            // An empty file makes ReadLine return null here, and the Split below then throws.
            String szLine = ReadFile.ReadLine();
            
            // Check if it is a vaild file
            String[] VerifyHeader = (szLine.Split(new String[] { "<*_*>" }, StringSplitOptions.None));
            // The line must split into exactly two parts. For example, "H<*_*>3.00" gives "H" and
            // "3.00" and passes when Header is "H". A line with no separator, or with two of them,
            // fails.
            if (VerifyHeader.Length == 2)
            {
                if (VerifyHeader[0] != Header)
                {
                    HeaderCheck = false;
                }
            }
            else
            {
                HeaderCheck = false;
            }

            if (HeaderCheck == false)
            {
                MessageBox.Show("Cannot import " + FilePath + ": The specified file is not a valid one.\n", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                ReadFile.Close();
                return 0;
            }

            // Set values
            szLine = " ";
            
            do
            {
                try
                {
                    // An empty trimmed line makes szLine[0] throw, and the catch reads the next
                    // line instead.
                    if (szLine[0] != '[')
                    {
                        szLine = ReadFile.ReadLine();
                    }
                }
                catch
                {
                    szLine = ReadFile.ReadLine();
                }
                szLine = szLine.Trim();
                //If [HKEY...]
                if (szLine != "")
                {
                    if (szLine[0] == '[')
                    {
                        // Text after the closing bracket is cut off, so "[HKEY_USERS\X] ;c"
                        // becomes "[HKEY_USERS\X]", and the two lines below remove the brackets. A
                        // line with no ']' shrinks to two characters and is not treated as a
                        // section.
                        while (szLine[szLine.Length - 1] != ']' && szLine.Length > 2)
                        {
                            szLine = szLine.Substring(0, szLine.Length - 1);
                        }
                        if (szLine[szLine.Length - 1] == ']')
                        {
                            szLine = szLine.Substring(0, szLine.Length - 1);
                            szLine = szLine.Substring(1);
                            // Get Path
                            RegistryKey rk_KeyPath = null;
                            RegistryKey BaseRegPath = null;
                            // Create Path
                            try
                            {
                                // GetBaseKind picks the hive and GetSubPath the rest, so
                                // "HKEY_USERS\X\Y" gives Registry.Users and "X\Y". CreateSubKey
                                // makes any missing levels and opens the key writable. Any failure
                                // leaves both keys null, and the section is skipped.
                                BaseRegPath = GetBaseKind(szLine);
                                rk_KeyPath = BaseRegPath.CreateSubKey(GetSubPath(szLine));
                            }
                            catch
                            {
                                BaseRegPath = null;
                                rk_KeyPath = null;
                            }

                            if (BaseRegPath != null)
                            {
                                do
                                {
                                    szLine = ReadFile.ReadLine();
                                    // Trimming removes the two-space indent of wrapped hex data
                                    // and the six-space indent of multi_sz entries that ExportREG
                                    // writes, before the lines are joined.
                                    szLine = szLine.Trim();
                                    // Blank Check
                                    if (szLine != "")
                                    {
                                        //If Name=value
                                        if (szLine[0] == '@' || szLine[0] == '\"')
                                        {
                                            String NewLine = "";
                                            // Joins continuation lines into one entry: a trailing
                                            // '\' from wrapped hex is dropped, and a trailing ','
                                            // between multi_sz entries is kept. For example,
                                            // "A"=hex:01,02,\ followed by 03 becomes
                                            // "A"=hex:01,02,03, and "M"=multi_sz:"a", followed by
                                            // "b" becomes "M"=multi_sz:"a","b".
                                            if ((szLine[szLine.Length - 1] == '\\') || (szLine[szLine.Length - 1] == ','))
                                            {
                                                while (szLine[szLine.Length - 1] == '\\')
                                                {
                                                    NewLine = NewLine + szLine.Substring(0, szLine.Length - 1);
                                                    szLine = ReadFile.ReadLine();
                                                    szLine = szLine.Trim();
                                                }
                                                while (szLine[szLine.Length - 1] == ',')
                                                {
                                                    NewLine = NewLine + szLine;
                                                    szLine = ReadFile.ReadLine();
                                                    szLine = szLine.Trim();
                                                }
                                                NewLine = NewLine + szLine;
                                            }
                                            else
                                            {
                                                NewLine = szLine;
                                            }
                                            ImportRegValue(NewLine, rk_KeyPath);
                                        }
                                    }
                                    else
                                    {
                                        // A blank line becomes a single space so the loop test can
                                        // read szLine[0].
                                        szLine = szLine + " ";// for blank line
                                    }
                                }
                                while (szLine[0] != '[' && ReadFile.EndOfStream != true);
                            }
                            
                            try
                            {
                                // The catch absorbs the exception when the section's key was not
                                // created and BaseRegPath is null.
                                BaseRegPath.Close();
                                rk_KeyPath.Close();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            } while (ReadFile.EndOfStream != true);
            ReadFile.Close();
            return 1;
        }

        /// <summary>
        /// Parses one joined entry. '@' stands for the default, empty-named value; otherwise
        /// FixString reads the quoted name and leaves the text after its closing quote, and a badly
        /// quoted name ends the call. The data prefix then picks the kind. Each SetValue sits in
        /// its own try, so the method drops without notice any data it cannot parse or store. An
        /// entry whose data matches no prefix writes nothing.
        /// </summary>
        private static void ImportRegValue(String NewLine, RegistryKey RegPath)
        {
            String ValName = "";
            Object ValValue = "";

            if (NewLine[0] == '@')
            {
                ValName = "";
                NewLine = NewLine.Substring(1);
            }
            else
            {
                ValName = FixString(ref NewLine, true);
                if (ValName == null)
                {
                    return;
                }
            }
            // Strips the separator, so ' = "x"' becomes '"x"'. A lone space is kept so NewLine[0]
            // stays readable.
            while ((NewLine[0] == ' ' && NewLine.Length > 1) || NewLine[0] == '=')
            {
                NewLine = NewLine.Substring(1);
            }
            // Get Value Value
            if (NewLine[0] == '\"')
            {
                // String
                ValValue = FixString(ref NewLine, false);
                if (ValValue == null)
                {
                    return;
                }
                try
                {//set line error safe
                    RegPath.SetValue(ValName, ValValue, RegistryValueKind.String);
                }
                catch
                {
                }
            }
            else if (NewLine.StartsWith("dword:"))
            {
                NewLine = NewLine.Substring(6);
                try
                {
                    // Reads exactly eight hex digits after "dword:". Fewer digits make Substring
                    // throw and the value is dropped; more are ignored. The cast keeps the 32
                    // bits: "ffffffff" is 4294967295 and becomes -1, which is stored as
                    // 0xffffffff.
                    uint tmpValValue = Convert.ToUInt32(NewLine.Substring(0, 8), 16);
                    ValValue = (int)tmpValValue;
                    RegPath.SetValue(ValName, ValValue, RegistryValueKind.DWord);
                }
                catch
                {
                }
            }
            else if (NewLine.StartsWith("hex:"))
            {
                NewLine = NewLine.Substring(4);
                try
                {
                    byte[] ByteValValue = HexEncoding.GetBytes(NewLine);
                    RegPath.SetValue(ValName, ByteValValue, RegistryValueKind.Binary);
                }
                catch
                {
                }
            }
            else if (NewLine.ToLower().StartsWith("multi_sz:"))
            {
                NewLine = NewLine.Substring(9);
                try
                {
                    // Entries are quoted strings separated by commas, as ExportREG writes them; a
                    // comma between a closing and an opening quote separates two entries, so a
                    // comma inside an entry stays. A part that is not a quoted string becomes
                    // null, SetValue then throws, and the whole value is skipped.
                    String[] SZValue = Regex.Split(NewLine, "(?<=\"),(?=\")");
                    for (int Idx = 0; Idx < SZValue.Length; Idx++)
                    {
                        SZValue[Idx] = FixString(ref SZValue[Idx], false);
                    }
                    RegPath.SetValue(ValName, SZValue, RegistryValueKind.MultiString);
                }
                catch
                {
                }
            }
            else if (NewLine.ToLower().StartsWith("expand_sz:"))
            {
                // The quoted data is stored as ExpandString, so its %NAME% variables stay
                // unexpanded in the registry, just as ExportREG read them.
                NewLine = NewLine.Substring(10);
                try
                {
                    String SZValue = FixString(ref NewLine, false);
                    RegPath.SetValue(ValName, SZValue, RegistryValueKind.ExpandString);
                }
                catch
                {
                }
            }
            else if (NewLine.StartsWith("hex(0):"))
            {
                NewLine = NewLine.Substring(7);
                try
                {
                    byte[] ByteValValue = HexEncoding.GetBytes(NewLine);
                    RegPath.SetValue(ValName, ByteValValue, RegistryValueKind.Unknown);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads a quoted string that starts at SZ[0]. A '\' takes the next character literally, so
        /// \\ gives \ and \" gives ", and the first unescaped '"' ends the string. With TF true, SZ
        /// is replaced by the text after the closing quote. Returns null when SZ does not start
        /// with '"' or runs out before a closing quote. For example, "a\\b"=dword:00000001 returns
        /// a\b and leaves =dword:00000001.
        /// </summary>
        private static String FixString(ref String SZ, bool TF)
        {
            String NewLine = "";
            try
            {
                SZ.Trim();
                if (SZ[0] != '\"')
                {
                    return null;
                }
                int Index = 1;
                while (SZ[Index] != '\"')
                {
                    if (SZ[Index] == '\\')
                    {
                        NewLine += SZ[Index + 1];
                        Index++;
                    }
                    else
                    {
                        NewLine += SZ[Index];
                    }
                    Index++;
                }
                if (TF == true)
                {
                    SZ = SZ.Substring(Index + 1);
                }
                return NewLine;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes "[full path]", one line per value, a blank line, then each subkey the same way,
        /// depth first. A '"' in a value name, and a '\' or '"' in String, MultiString and
        /// ExpandString data, are escaped with '\'.
        /// Subkeys that cannot be opened for writing are skipped by the catch.
        /// </summary>
        public static void ExportREG(RegistryKey RegPath, ref StreamWriter sw)
        {
            // ToString gives the key's full path with its hive name, such as
            // "HKEY_CURRENT_USER\Software\X", which ImportREG turns back into a key through
            // GetBaseKind and GetSubPath.
            String RegPath_ToStrint = RegPath.ToString();
            sw.WriteLine("[" + RegPath_ToStrint + "]");
            //Value Export
            foreach (String ValueName in RegPath.GetValueNames())
            {
                String NewValueName = "";
                // Add \ symbol
                for (int i = 0; i < ValueName.Length; i++)
                {
                    if (ValueName[i] == '\"')
                    {
                        NewValueName += "\\" + ValueName[i];
                    }
                    else
                    {
                        NewValueName += ValueName[i];
                    }
                }
                switch (RegPath.GetValueKind(ValueName).ToString())
                {
                    case "String":
                        String tmpString;
                        String NewString;
                        tmpString = "\"" + NewValueName + "\"=\"";
                        NewString = EscapeData(RegPath.GetValue(ValueName).ToString());
                        // An empty name is the key's default value and is written as '@', which
                        // ImportRegValue reads back as the empty name.
                        if (ValueName == "")
                        {
                            sw.WriteLine("@=\"" + NewString + "\"");
                        }
                        else
                        {
                            sw.WriteLine(tmpString + NewString + "\"");
                        }
                        break;
                    case "Binary":
                        String tmpBinary;
                        if (ValueName == "")
                        {
                            tmpBinary = "@=hex:";
                        }
                        else
                        {
                            tmpBinary = "\"" + NewValueName + "\"=hex:";
                        }
                        Byte[] ByteValue = (Byte[])RegPath.GetValue(ValueName);
                        String szValue = RegExportByteFormat(ByteValue, tmpBinary);
                        sw.WriteLine(szValue);
                        break;
                    case "DWord":
                        String tmpDword;
                        if (ValueName == "")
                        {
                            tmpDword = "@=dword:";
                        }
                        else
                        {
                            tmpDword = "\"" + NewValueName + "\"=dword:";
                        }
                        // The DWORD comes back as an int, and the cast to uint makes negative
                        // values print as eight hex digits. For example, -1 becomes "ffffffff",
                        // the form that ImportRegValue's dword branch reads.
                        uint DwordValue = (uint)Convert.ToInt32(RegPath.GetValue(ValueName));
                        String sDwordValue = String.Format("{0:x8}", DwordValue);
                        sw.WriteLine(tmpDword + sDwordValue);
                        break;
                    case "MultiString":
                        String tmpMultiString;
                        if (ValueName == "")
                        {
                            tmpMultiString = "@=multi_sz:";
                        }
                        else
                        {
                            tmpMultiString = "\"" + NewValueName + "\"=multi_sz:";
                        }
                        String[] MultiString = (String[])RegPath.GetValue(ValueName);
                        String szMultiString = "";
                        // Each entry is quoted, escaped and followed by ",\r\n", with six spaces
                        // before every entry after the first; the final three characters ",\r\n"
                        // are then cut off. For example, {"a","b"} becomes "a", and then a line
                        // with six spaces and "b". An empty array is written as "".
                        for (int ii = 0; ii < MultiString.Length; ii++)
                        {
                            if (ii == 0)
                            {
                                szMultiString = szMultiString + "\"" + EscapeData(MultiString[ii]) + "\",\r\n";
                            }
                            else
                            {
                                szMultiString = szMultiString + "      \"" + EscapeData(MultiString[ii]) + "\",\r\n";
                            }
                        }
                        if (szMultiString != "")
                        {
                            szMultiString = szMultiString.Substring(0, szMultiString.Length - 3);
                        }
                        else
                        {
                            szMultiString = "\"\"";
                        }
                        String wMultiString = tmpMultiString + szMultiString;
                        sw.WriteLine(wMultiString);
                        break;
                    case "ExpandString":
                        String tmpExpandString;
                        if (ValueName == "")
                        {
                            tmpExpandString = "@=expand_sz:";
                        }
                        else
                        {
                            tmpExpandString = "\"" + NewValueName + "\"=expand_sz:";
                        }
                        // Written as stored, with its variables unexpanded.
                        String sExpandValue = EscapeData(RegPath.GetValue(ValueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames).ToString());
                        String wExpand = tmpExpandString + "\"" + sExpandValue + "\"";
                        sw.WriteLine(wExpand);
                        break;
                    case "QWord":
                        String tmpQword;
                        if (ValueName == "")
                        {
                            tmpQword = "@=qword:";
                        }
                        else
                        {
                            tmpQword = "\"" + NewValueName + "\"=qword:";
                        }
                        // Works like the DWORD case with sixteen hex digits, so -1 becomes
                        // "ffffffffffffffff".
                        ulong QwordValue = (ulong)Convert.ToInt64(RegPath.GetValue(ValueName));
                        String sQwordValue = String.Format("{0:x16}", QwordValue);
                        sw.WriteLine(tmpQword + sQwordValue);
                        break;
                    default:
                        // Kinds not listed, such as None, are written as an empty hex(0): entry
                        // that holds the value name only, not the data.
                        sw.WriteLine("\"" + NewValueName + "\"=hex(0):");
                        break;
                }
            }
            sw.WriteLine();
            //Sebkey Export
            foreach (String SubKeyName in RegPath.GetSubKeyNames())
            {
                try
                {
                    // A failure anywhere inside one subkey leaves out the rest of that subtree,
                    // while any lines already written for it stay in the file.
                    RegistryKey SubKey = RegPath.OpenSubKey(SubKeyName, true);
                    ExportREG(SubKey, ref sw);
                    SubKey.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Puts a '\' before every '\' and '"' of SaveValue, as FixString expects when it reads
        /// the data back.
        /// </summary>
        private static String EscapeData(String SaveValue)
        {
            String NewString = "";
            for (int i = 0; i < SaveValue.Length; i++)
            {
                if (SaveValue[i] == '\\' || SaveValue[i] == '\"')
                {
                    NewString += "\\" + SaveValue[i];
                }
                else
                {
                    NewString += SaveValue[i];
                }
            }
            return NewString;
        }

        /// <summary>
        /// Writes bytes as two-digit lowercase hex joined by commas, and breaks lines with a '\', a
        /// line end and a two-space indent. The first break comes once title plus text pass 76
        /// characters; later breaks come every 25 bytes. With the title "@=hex:" (6 characters) the
        /// first line holds 24 bytes, because before the 25th byte 72 + 6 = 78 exceeds 76. An empty
        /// array returns the title alone.
        /// </summary>
        private static String RegExportByteFormat(Byte[] ByteArray, String Tital)
        {
            bool CutType = false;
            int CutByteLength = 0;
            String RetValue = "";
            for (int i = 0; i < ByteArray.Length; i++)
            {
                CutByteLength++;
                if (((RetValue.Length + Tital.Length) > 76) && (CutType == false))
                {
                    RetValue += "\\\r\n  ";
                    CutType = true;
                    CutByteLength = 0;
                }
                if (CutByteLength > 24)
                {
                    RetValue += "\\\r\n  ";
                    CutByteLength = 0;
                }
                String ByteValue = String.Format("{0:x2}", ByteArray[i]);
                if (i == (ByteArray.Length - 1))
                {
                    RetValue += ByteValue;
                }
                else
                {
                    RetValue = RetValue + ByteValue + ",";
                }
            }
            return Tital + RetValue;
        }

        /// <summary>
        /// Maps the segment that names a hive to its root key. When the first segment does not
        /// begin with "HKEY_", the second one is used, so "X\HKEY_USERS\Y" gives Registry.Users.
        /// Only four hive names are known; HKEY_CURRENT_CONFIG and any other name give null. A
        /// first segment shorter than five characters makes Substring throw.
        /// </summary>
        public static RegistryKey GetBaseKind(String MyPath)
        {
            RegistryKey DesPath = null;
            String[] SplitedPath;
            int PathIndex;
            SplitedPath = MyPath.Split('\\');
            PathIndex = 0;
            if (SplitedPath[0].Substring(0, 5) != "HKEY_")
            {
                PathIndex = 1;
            }
            switch (SplitedPath[PathIndex])
            {
                case "HKEY_CLASSES_ROOT":
                    DesPath = Registry.ClassesRoot;
                    break;
                case "HKEY_CURRENT_USER":
                    DesPath = Registry.CurrentUser;
                    break;
                case "HKEY_LOCAL_MACHINE":
                    DesPath = Registry.LocalMachine;
                    break;
                case "HKEY_USERS":
                    DesPath = Registry.Users;
                    break;
                default:
                    DesPath = null;
                    break;
            }
            return DesPath;
        }

        /// <summary>
        /// Returns the text after the first '\' that follows "HKEY_", so
        /// "HKEY_LOCAL_MACHINE\SOFTWARE\X" gives "SOFTWARE\X". A path with no '\' gives null, and
        /// "X\HKEY_USERS" gives an empty string. A path with a '\' but no "HKEY_" makes Substring
        /// throw, because IndexOf returns -1.
        /// </summary>
        public static String GetSubPath(String MyPath)
        {
            if (MyPath.IndexOf("\\") == -1)
            {
                return null;
            }
            MyPath = MyPath.Substring(MyPath.IndexOf("HKEY_"));
            if (MyPath.IndexOf("\\") > 0)
            {
                MyPath = MyPath.Substring(MyPath.IndexOf("\\") + 1);
            }
            else
            {
                MyPath = "";
            }
            return MyPath;
        }

        /// <summary>
        /// Drops any text before "HKEY_" and opens the named key writable; a bare hive name returns
        /// the hive root itself. Returns null for an unknown hive, a missing subkey, or an open
        /// that throws. A path without "HKEY_" returns null when it has at least five characters
        /// and throws when it is shorter.
        /// </summary>
        public static RegistryKey GetRegKey(String MyPath)
        {
            RegistryKey DesPath = null;
            if (MyPath.IndexOf("HKEY_") >= 0)
            {
                MyPath = MyPath.Substring(MyPath.IndexOf("HKEY_"));
            }
            if (MyPath.Substring(0, 5) == "HKEY_")
            {
                DesPath = GetBaseKind(MyPath);
                if (MyPath.IndexOf("\\") > 0)
                {
                    MyPath = MyPath.Substring(MyPath.IndexOf("\\") + 1);
                    try
                    {
                        DesPath = DesPath.OpenSubKey(MyPath, true);
                    }
                    catch
                    {
                        DesPath = null;
                    }
                }
            }
            return DesPath;
        }

        /// <summary>
        /// Returns true when no subkey has this name and false when one does. It compares
        /// upper-cased names, so case is ignored, as the registry does.
        /// </summary>
        public static bool CheckSubKeyName(RegistryKey ParentPath, String SubKeyName)
        {
            foreach (String ExistKeyName in ParentPath.GetSubKeyNames())
            {
                if (ExistKeyName.ToUpper() == SubKeyName.ToUpper())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as CheckSubKeyName, applied to the key's value names.
        /// </summary>
        public static bool CheckValueName(RegistryKey MyReg, String ValueName)
        {
            foreach (String ExistValueName in MyReg.GetValueNames())
            {
                if (ExistValueName.ToUpper() == ValueName.ToUpper())
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Finds one hit per StartSearch call among key names, value names and string data, starting
    /// after a given position. Callers set SearchName, the Select_ flags and NowNode, plus
    /// NowValueIndex to resume inside that key; they then call StartSearch and read IsFind,
    /// FoundPath and FountValueIndex. This class only ever sets IsFind to true, so callers must
    /// clear it before reusing the object.
    /// </summary>
    public sealed class RegistryFind
    {
        /// <summary>
        /// StartSearch upper-cases this in place, and every comparison is made against upper-cased
        /// names or data, so matching ignores case.
        /// </summary>
        public String SearchName;
        public bool Select_Keys;
        public bool Select_Values;
        public bool Select_Data;
        /// <summary>
        /// When true, the whole name or data must equal SearchName; when false, SearchName may
        /// appear anywhere inside it.
        /// </summary>
        public bool Select_Match;
        /// <summary>
        /// Full path where the search resumes, normally the key of the previous hit. When it does
        /// not name a key that GetRegKey can open, the search starts at HKEY_CLASSES_ROOT.
        /// </summary>
        public String NowNode;

        /// <summary>
        /// Sorted index of the value last found in the NowNode key. The value search there restarts
        /// at the next index, so -1 starts at the first value.
        /// </summary>
        public int NowValueIndex = -1;
        public int FountValueIndex = -1;
        public bool IsFind = false;
        public String FoundPath;
        /// <summary>
        /// Walks RegBase's subkeys in sorted order. FirstPath is the upper-cased rest of the start
        /// path below RegBase. When its first segment names a subkey, the walk skips the subkeys
        /// that sort before it and does not match that subkey by name again. Each subkey is tested
        /// with SearchKeys and then searched recursively. At a hive root the walk then moves to the
        /// next hive, in the order HKEY_CLASSES_ROOT, HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE,
        /// HKEY_USERS, and ends after the last.
        /// </summary>
        private void Searching(RegistryKey RegBase, String FirstPath)
        {
            String[] NowKey;
            int end_index = 0;
            NowKey = RegBase.GetSubKeyNames();
            Array.Sort(NowKey);
            // Keys
            String[] Paths;
            Paths = FirstPath.Split('\\');
            if (Paths[0] != "")
            {
                bool GetFirstPath = false;
                for (int i = 0; (i < NowKey.Length) && (GetFirstPath == false); i++)
                {
                    if (NowKey[i].ToUpper() == Paths[0])
                    {
                        end_index = i;
                        GetFirstPath = true;
                    }
                }
            }
            for (int KeyIndex = end_index; KeyIndex < NowKey.Length; KeyIndex++)
            {
                try
                {
                    bool NeedFind = false;
                    if (NowKey[KeyIndex].ToUpper() != Paths[0])
                    {
                        NeedFind = true;
                    }
                    if (SearchKeys(RegBase, NowKey[KeyIndex].ToUpper(), FirstPath, NeedFind))
                    {
                        IsFind = true;
                        return;
                    }
                }
                catch
                {
                }
                try
                {
                    // Only the subkey on the start path takes the rest of the path; the siblings
                    // after it are searched from their start.
                    if (FirstPath.IndexOf('\\') >= 0 && NowKey[KeyIndex].ToUpper() == Paths[0])
                    {
                        FirstPath = FirstPath.Substring(FirstPath.IndexOf('\\') + 1);
                    }
                    else
                    {
                        FirstPath = "";
                    }
                    Searching(RegBase.OpenSubKey(NowKey[KeyIndex]), FirstPath);
                }
                catch
                {
                }
                if (IsFind)
                {
                    return;
                }
            }
            // These hive steps happen only when RegBase is a root; in deeper calls the loop simply
            // ends and control returns to the parent level.
            if (RegBase == Registry.ClassesRoot)
            {
                Searching(Registry.CurrentUser, "");
                return;
            }
            if (RegBase == Registry.CurrentUser)
            {
                Searching(Registry.LocalMachine, "");
                return;
            }
            if (RegBase == Registry.LocalMachine)
            {
                Searching(Registry.Users, "");
                return;
            }
        }
        /// <summary>
        /// With NeedFind true, the key name is tested first when Select_Keys is set, and then the
        /// key's values. With NeedFind false, the key lies on the start path: its name is not
        /// tested, and its values are searched only when it is the last segment, from NowValueIndex
        /// + 1. For example, with NowNode "HKEY_CURRENT_USER\SOFTWARE\X" and NowValueIndex 2,
        /// SOFTWARE's values are skipped and X's resume at index 3.
        /// </summary>
        private bool SearchKeys(RegistryKey NowRegPath, String KeyName, String FirstPath, bool NeedFind)
        {
            bool KeyResult = false;
            if (Select_Keys)
            {//Search Key and Value name
                if (NeedFind)
                {
                    // need find will be true after the end of search path
                    // and it always false at first search
                    if (Select_Match)
                    {
                        if (KeyName == SearchName)
                        {
                            FoundPath = NowRegPath.OpenSubKey(KeyName).ToString();
                            return true;
                        }
                    }
                    else
                    {
                        if (KeyName.IndexOf(SearchName) >= 0)
                        {
                            FoundPath = NowRegPath.OpenSubKey(KeyName).ToString();
                            return true;
                        }
                    }
                }
            }
            
            {
                //Search Data
                int Start_Value_Index = 0;
                if (NeedFind == false)
                {
                    String[] Paths;
                    Paths = FirstPath.Split('\\');
                    if (Paths.Length == 1)
                    {
                        Start_Value_Index = NowValueIndex + 1;
                    }
                    else
                    {
                        return false;
                    }
                }
                if (SearchValues(NowRegPath.OpenSubKey(KeyName), Start_Value_Index))
                {
                    FoundPath = NowRegPath.OpenSubKey(KeyName).ToString();
                    return true;
                }
                
            }
            return KeyResult;
        }
        /// <summary>
        /// Tests each value from ValueIndex onward in sorted name order: first its name when
        /// Select_Values is set, then its data, where SearchData checks Select_Data itself. The
        /// first hit records its index and stops the search. With both flags false, nothing is
        /// tested.
        /// </summary>
        private bool SearchValues(RegistryKey NowRegPath, int ValueIndex)
        {

            if ((Select_Values || Select_Data))
            {//Search Value name
                // Values     //
                String[] ValueNames = NowRegPath.GetValueNames();
                Array.Sort(ValueNames);
                for (int NowV = ValueIndex; NowV < ValueNames.Length; NowV++)
                {
                    if (Select_Values)
                    {
                        // select all or match or part
                        if (Select_Match)
                        {
                            if (ValueNames[NowV].ToUpper() == SearchName)
                            {
                                FountValueIndex = NowV;
                                return true;
                            }
                        }
                        else
                        {
                            if (ValueNames[NowV].ToUpper().IndexOf(SearchName) >= 0)
                            {
                                FountValueIndex = NowV;
                                return true;
                            }
                        }
                    }
                    if (SearchData(NowRegPath, ValueNames[NowV]))
                    {
                        FountValueIndex = NowV;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Compares only String data, each single MultiString entry, and ExpandString data; every
        /// other kind never matches. ExpandString data is matched with its variables expanded,
        /// because GetValue expands them by default.
        /// </summary>
        private bool SearchData(RegistryKey NowRegPath, String ValueName)
        {
            if (Select_Data)
            {//Search Data
                String tmp_str;
                switch (NowRegPath.GetValueKind(ValueName).ToString())
                {
                    case "String":
                        tmp_str = NowRegPath.GetValue(ValueName).ToString().ToUpper();
                        if (Select_Match)
                        {
                            if (tmp_str == SearchName)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (tmp_str.IndexOf(SearchName) >= 0)
                            {
                                return true;
                            }
                        }
                        break;
                    case "MultiString":
                        String[] MultiString = (String[])NowRegPath.GetValue(ValueName);
                        if (Select_Match)
                        {
                            foreach (String str in MultiString)
                            {
                                if (str.ToUpper() == SearchName)
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            foreach (String str in MultiString)
                            {
                                if (str.ToUpper().IndexOf(SearchName) >= 0)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                    case "ExpandString":
                        tmp_str = NowRegPath.GetValue(ValueName).ToString().ToUpper();
                        if (Select_Match)
                        {
                            if (tmp_str == SearchName)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (tmp_str.IndexOf(SearchName) >= 0)
                            {
                                return true;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs one search step from NowNode; upper-casing SearchName again on a later call changes
        /// nothing. Otherwise the search starts in NowNode's hive with its upper-cased subpath, or
        /// with an empty subpath for a bare hive name, which covers that whole hive.
        /// </summary>
        public void StartSearch()
        {
            SearchName = SearchName.ToUpper();
            if (RegistryUtilities.GetRegKey(NowNode) == null)
            {
                Searching(Registry.ClassesRoot, "");
                return;
            }
            String SubPath = "";
            if (RegistryUtilities.GetSubPath(NowNode) != null)
            {
                SubPath = RegistryUtilities.GetSubPath(NowNode).ToUpper();
            }
            Searching(RegistryUtilities.GetBaseKind(NowNode), SubPath);
        }
    }
}
