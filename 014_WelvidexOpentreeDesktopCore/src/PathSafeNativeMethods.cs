/*
 * Holds the mpr.dll WNetGetUniversalNameA import, which maps a drive-based path to its network
 * name.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ConstrainedExecution;

namespace Welvidex.Opentree.Desktop.Core
{
    [SuppressUnmanagedCodeSecurity]
    internal static class PathSafeNativeMethods
    {
        /// <summary>
        /// With no CharSet given, the path string is marshalled as ANSI.
        /// </summary>
        [DllImport("mpr.dll")]
        internal static extern int WNetGetUniversalNameA(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref Int32 lpBufferSize);
    }
}
