/*
 * Wraps the Win32 private-profile API to read and write one INI file, whose path the constructor
 * checks and stores. Each read copies into a fixed-size buffer and turns the text into a string,
 * int or bool. A missing key reads as an empty string, which each typed reader then maps to its
 * fallback. ReadSection returns a whole section as raw key=value lines.
 */
using System.Runtime.InteropServices;
using System.Text;
using System;
using System.IO;

namespace SynTools
{
    public class IniFile
    {
        public string path;

        /// <summary>
        /// No CharSet is given, so strings are marshalled as ANSI, the default for DllImport in C#.
        /// ReadSection relies on this by reading one byte per character.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string section, IntPtr lpReturnedString, int nSize, string lpFileName);

        #region Constructors

        public IniFile(string INIPath)
        {
            if (string.IsNullOrEmpty(INIPath))
            {
                throw new ArgumentNullException("INIPath", "IniFile.ctor : Path to file must be filled");
            }
            try
            {
                // The FileInfo is discarded; constructing it only serves to reject malformed path
                // syntax, which is rethrown as ArgumentException. The file does not need to exist.
                new FileInfo(INIPath);
            }
            catch
            {
                throw new ArgumentException(string.Format("IniFile.Ctor : Provided path is not correct (actual : {0})", INIPath));  
            }

            path = INIPath;
            try
            {
                // Resets the attributes, which clears a read-only flag so later writes can
                // succeed. Errors such as a file that does not yet exist are swallowed.
                File.SetAttributes(path, FileAttributes.Normal);
            }
            catch
            {
                
            }
        }

        #endregion

        public void IniWriteValue(string sSection, string sKey, string sValue)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                throw new ArgumentNullException("sKey", "IniFile.IniWriteValue : Key must be filled");
            }
            WritePrivateProfileString(sSection, sKey, sValue, path);
        }

        public string IniReadValue(string sSection, string sKey)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                throw new ArgumentNullException("sKey", "IniFile.IniReadValue : Key must be filled");
            }
            Log.bench("Debut IniReadValue\n " + sSection + " : " + sKey + " " + SynTools.Tools.pile());
            StringBuilder temp = new StringBuilder(355);
            // The empty default means a missing section or key yields an empty string. The
            // 355-character buffer truncates longer values.
            GetPrivateProfileString(sSection, sKey, "", temp, 355, path);
            Log.bench("Fin IniReadValue");
            return temp.ToString();
        }


        public int IniReadInt(string sSection, string sKey, int iDefaultValue = -1)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                throw new ArgumentNullException("sKey", "IniFile.IniReadInt : Key must be filled");
            }
            Log.bench("Debut IniReadValue\n " + sSection + " : " + sKey + " " + SynTools.Tools.pile());
           
            StringBuilder temp = new StringBuilder(355);
            GetPrivateProfileString(sSection, sKey, "", temp, 355, path);
            Log.bench("Fin IniReadValue");
            int i;
            // Anything that is not an integer, including a missing key, returns iDefaultValue. For
            // example, "abc" with no default given returns -1.
            if (Int32.TryParse(temp.ToString(), out i))
            {
                return i;
            }
            else
                return iDefaultValue;
        }

        public bool IniReadBool(string sSection, string sKey)
        {
            if (string.IsNullOrEmpty(sKey))
            {
                throw new ArgumentNullException("sKey", "IniFile.IniReadBool : Key must be filled");
            }
            Log.bench("Debut IniReadValue\n " + sSection + " : " + sKey + " " + SynTools.Tools.pile());
            StringBuilder temp = new StringBuilder(355);
            GetPrivateProfileString(sSection, sKey, "", temp, 355, path);
            Log.bench("Fin IniReadValue");
            // Only the exact text "0" gives false, so a missing key, which reads as empty, counts
            // as true.
            return temp.ToString() != "0";
        }

        public String[] ReadSection(String sSection)
        {
            StringBuilder returnString = new StringBuilder();
            // Unmanaged 2048-byte buffer, freed in the finally block even if the call throws. A
            // section larger than this is cut off.
            IntPtr pReturnedString = Marshal.AllocCoTaskMem(2048);
            try
            {
                int bytesReturned  = GetPrivateProfileSection(sSection, pReturnedString, 2048, path);
                // Entries arrive as key=value strings each ending with a null byte. Stopping one
                // short of bytesReturned drops the last null, so splitting on null gives one
                // string per line with no trailing empty entry.
                for (int i = 0; i < bytesReturned - 1; i++)
                    returnString.Append((char)Marshal.ReadByte(pReturnedString, i));
            }
            finally
            {
                Marshal.FreeCoTaskMem(pReturnedString);
            }
            return returnString.ToString().Split((char)0);
        }
    }
}
