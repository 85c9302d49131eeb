/*
 * Wraps reads of the Windows registry. The open methods default to read-only, log and swallow any
 * exception from opening an HKLM or HKCR subkey, and return null, so null means either missing or
 * failed. A returned key belongs to the caller to dispose.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    public static class RegistryHelper
    {
        public static RegistryKey OpenLocalMachineSubkey(string keyName)
            => OpenLocalMachineSubkey(keyName, false);

        [DebuggerHidden]
        public static RegistryKey OpenLocalMachineSubkey(string keyName, bool writable)
        {
            // Stays null if OpenSubKey throws, and OpenSubKey itself returns null for a missing
            // key.
            RegistryKey key = null;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(keyName, writable);
            }
            catch (Exception e)
            {
                Log.Warning($"RegistryHelper: Failed to open registry key {keyName}");
                Log.Error(e.ToString());
            }
            return key;
        }

        public static RegistryKey OpenClassesRootSubkey(string keyName)
            => OpenClassesRootSubkey(keyName, false);

        [DebuggerHidden]
        public static RegistryKey OpenClassesRootSubkey(string keyName, bool writable)
        {
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(keyName, writable);
            }
            catch (Exception e)
            {
                Log.Warning($"RegistryHelper: Failed to open HKCR key {keyName}");
                Log.Error(e.ToString());
            }

            return key;
        }

        public static bool RegistryKeyExists(RegistryKey start, string path)
        {
            if (start == null)
            {
                throw new ArgumentNullException(nameof(start));
            }

            // A null start throws; a missing path gives false.
            return start.OpenSubKey(path) != null;
        }

        public static bool TryReadIntegerValue(RegistryKey key, string name, out int value)
        {
            // The value is 0 whenever false is returned. A missing, null or whitespace-only value
            // returns false; otherwise the value's text is parsed, so a stored 42 or ' 42 ' gives
            // 42, and 'abc' gives false.
            value = 0;

            var temp = key.GetValue(name, null);
            if (temp == null || temp.ToString().Trim().Length == 0)
            {
                return false;
            }

            return int.TryParse(temp.ToString(), out value);
        }
    }
}
