using System;
using System.Diagnostics;
using Serilog;

namespace Welvidex.Opentree.Desktop.Common
{
    internal static class Logger
    {
        /// <summary>
        /// Logs the start of a block and, when the result is disposed, its end with the time it
        /// took.
        /// </summary>
        public static IDisposable LogTimedBlock(string blockName) => new TimedBlock(blockName);

        private sealed class TimedBlock : IDisposable
        {
            private readonly string _blockName;
            private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

            public TimedBlock(string blockName)
            {
                _blockName = blockName;
                Log.Verbose("{Block} started", _blockName);
            }

            public void Dispose() => Log.Verbose("{Block} ended after {Elapsed} ms", _blockName, _stopwatch.ElapsedMilliseconds);
        }
    }
}
