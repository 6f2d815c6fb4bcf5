/*
 * Reads and writes single keys in INI files through the Win32 profile-string functions in
 * kernel32, using ANSI strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace IxneVan.Dao
{
    public class INIFile
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern Int32 WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        public static void WriteValue(string SectionName, string KeyName, string KeyValue, string FileName)
        {
            WritePrivateProfileString(SectionName, KeyName, KeyValue, FileName);
        }
        public static string ReadValue(string SectionName, string KeyName, string FileName)
        {
            // The 10000-character buffer caps the value's length. When the key or file is missing,
            // Win32 copies the PumpMessages.a() default into the buffer instead, and the result is
            // trimmed either way.
            System.Text.StringBuilder SB = new StringBuilder(10000);
            GetPrivateProfileString(SectionName, KeyName, Resources2.PumpMessages.a(), SB, 10000, FileName);
            return SB.ToString().Trim();
        }
    }
}
