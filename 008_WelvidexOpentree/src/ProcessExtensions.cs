/*
 * Finds the parent of a Windows process by asking ntdll's NtQueryInformationProcess for its basic
 * information block, then looking the parent id up as a Process. GetParent passes the process
 * handle to the handle-based lookup. That lookup returns null when the native query fails or when
 * no running process has the parent id.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Welvidex.Opentree
{
    public static class ProcessExtensions
    {
        #region global methods.

        /// <summary>
        /// Called with information class 0, which fills a basic-information structure for the given
        /// handle and returns an NTSTATUS code; 0 means success.
        /// </summary>
        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int
            processInformationClass, ref ParentProcessUtilities processInformation, int processInformationLength, out int returnLength);

        #endregion

        #region class internal.

        /// <summary>
        /// Sequential layout matches the six pointer-sized fields of the native basic-information
        /// structure, so the field order must not change; InheritedFromUniqueProcessId holds the
        /// parent's process id.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct ParentProcessUtilities
        {
            internal IntPtr Reserved1;
            internal IntPtr PebBaseAddress;
            internal IntPtr Reserved2_0;
            internal IntPtr Reserved2_1;
            internal IntPtr UniqueProcessId;
            internal IntPtr InheritedFromUniqueProcessId;
        }

        #endregion

        /// <summary>
        /// Gets parent <see cref="Process"/> for requested <see cref="Process"/>.
        /// </summary>
        /// <param name="process">Current processing <see cref="Process"/>.</param>
        /// <returns></returns>
        public static Process GetParent(this Process process)
        {
            // Reading Handle needs an accessible, started process; if it fails, the exception
            // reaches the caller rather than producing null.
            return GetParentProcess(process.Handle);
        }

        /// <summary>
        /// Returns parent <see cref="Process"/> for requested process id.
        /// </summary>
        /// <param name="id">Process Id <see cref="int"/>.</param>
        /// <returns></returns>
        private static Process GetParentProcess(int id)
        {
            // Throws ArgumentException when no process has this id, before the handle lookup runs.
            Process proc = Process.GetProcessById(id);
            return GetParentProcess(proc.Handle);
        }

        /// <summary>
        /// Gets parent <see cref="Process"/> for requested process handle.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        private static Process GetParentProcess(IntPtr handle)
        {
            ParentProcessUtilities pbi = new ParentProcessUtilities();
            int returnLength;

            // Marshal.SizeOf supplies the structure's size, which is larger in a 64-bit process
            // than in a 32-bit one because every field is an IntPtr.
            int status = NtQueryInformationProcess(handle, 0, ref pbi,
                Marshal.SizeOf(pbi), out returnLength);
            if (status != 0)
            {
                return null;
            }

            try
            {
                // GetProcessById throws ArgumentException when no running process has that id, for
                // example once the parent has exited, and that case becomes null.
                return Process.GetProcessById(pbi.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }

}
