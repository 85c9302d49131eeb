/*
 * Adds Process helpers: one finds a parent process through Windows performance counters, and the
 * other waits for exit with a TimeSpan. Parent first maps the process id to its indexed counter
 * instance name, such as name#1. It then reads that instance's creating-process id and opens the
 * process with that id.
 */
using System;
using System.Diagnostics;

namespace Internal.Build
{
    public static class ProcessExtensions
    {
        /// <see cref="http://stackoverflow.com/a/3346055"/>
        private static string FindIndexedProcessName(int pid)
        {
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (int i = 0; i < processesByName.Length; i++)
            {
                // Instances that share a name are numbered name, name#1, name#2 and so on, so each
                // index is tried until the counter's process id matches.
                processIndexdName = i == 0 ? processName : processName + "#" + i;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexdName;
                }
            }

            // If no instance matches, the last name tried is returned, or null when no process has
            // that name.
            return processIndexdName;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            return Process.GetProcessById((int)parentId.NextValue());
        }

        /// <see cref="http://stackoverflow.com/a/3346055"/>
        public static Process Parent(this Process process)
        {
            if (process == null) throw new ArgumentNullException("process");
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        }

        public static bool WaitForExit(this Process process, TimeSpan timeout)
        {
            if (process == null) throw new ArgumentNullException("process");
            return process.WaitForExit((int)timeout.TotalMilliseconds);
        }
    }
}
