using System;
using System.IO;
using Serilog;

namespace Welvidex.Opentree
{
    public static class ConsoleExtensions
    {
        /// <summary>
        /// The original writers are captured once, when the class is first used, so ResetAll always
        /// restores the streams that were current at that moment.
        /// </summary>
        private static TextWriter _standardOut = Console.Out;
        private static TextWriter _standardError = Console.Error;
        /// <summary>
        /// Redirected output accumulates in this in-memory writer until ResetAll disposes it and
        /// replaces it with an empty one.
        /// </summary>
        private static TextWriter _consoleOutDump = new StreamWriter(new MemoryStream());

        /// <summary>
        /// Prevent other external process pollute our own process console by redirecting
        /// standard output to a memory stream and keep track of the information.
        /// </summary>
        public static void RedirectStandardOut()
        {
            lock (_consoleOutDump)
            {
                Console.SetOut(_consoleOutDump);
            }
        }

        /// <summary>
        /// Prevent other external process pollute our own process console by redirecting
        /// standard error to a memory stream and keep track of the information.
        /// </summary>
        public static void RedirectStandardError()
        {
            lock (_consoleOutDump)
            {
                Console.SetError(_consoleOutDump);
            }
        }

        /// <summary>
        /// Prevent other external process pollute our own process console by redirecting
        /// both standard and error output to a memory stream and keep track of the information.
        /// </summary>
        public static void RedirectAll()
        {
            // The lock is re-entrant on the same thread, so the nested locks taken by the two
            // calls below do not deadlock.
            lock (_consoleOutDump)
            {
                RedirectStandardError();
                RedirectStandardOut();
            }
        }

        /// <summary>
        /// Reset all console output to the standard destination.
        /// </summary>
        public static void ResetAll()
        {
            // The flush and both Set calls happen outside the lock. A concurrent Redirect can
            // therefore point the console at the writer that is about to be disposed.
            _consoleOutDump.Flush();
            Console.SetOut(_standardOut);
            Console.SetError(_standardError);
            lock (_consoleOutDump)
            {
                _consoleOutDump.Dispose();
                _consoleOutDump = new StreamWriter(new MemoryStream());
            }
        }
    }
}
