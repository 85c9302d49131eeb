/*
 * Runs one external process and watches it. Start launches the process, optionally forwards its
 * output and error lines to callbacks, and starts a timer that periodically runs the policy's
 * health check, which may stop or restart the process. Start, Stop, Restart and each health check
 * do their work synchronously under _syncLock, then post the resulting task to an ActionBlock on
 * the exclusive side of a scheduler pair. The token source created by Start ties Stop and any
 * external cancellation to the same stop path. Once that source is cancelled, no start or health
 * check runs until Start is called again.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Welvidex.Opentree.Threading;
using Serilog;

namespace Welvidex.Opentree
{
    public class ProcessSupervisor : IDisposable
    {
        /// <summary>
        /// Default timeout for the overloads that take none: 3 seconds, which StopProcess turns
        /// into a wait of up to 3000 ms for the process to exit after asking it to close.
        /// </summary>
        private const double DEFAULT_TIMEOUT_SECONDS = 3;

        private readonly ProcessStartInfo _startInfo;
        private readonly ProcessSupervisorPolicy _managementPolicy;

        /// <summary>
        /// Recreated by every StartProcess and completed by StopProcess, so anything posted after a
        /// stop is declined until the next start.
        /// </summary>
        private ActionBlock<Func<Task>> _taskProcessor;
        private CancellationTokenSource _cts;
        private Process _process;
        private AsyncTimer _healthTimer;

        /// <summary>
        /// Must be set before Start, because StartProcess reads them to decide which streams to
        /// redirect. Each handler reads the property again for every line, so a later change alters
        /// forwarding but not redirection.
        /// </summary>
        public Action<string> OutputDataReceived { set; private get; }
        public Action<string> ErrorDataReceived { set; private get; }

        public ProcessState State { get; private set; }
        private readonly ConcurrentExclusiveSchedulerPair _cesp = new ConcurrentExclusiveSchedulerPair();
        private readonly object _syncLock = new object();

        public ProcessSupervisor(ProcessStartInfo startInfo, ProcessSupervisorPolicy managementPolicy)
        {
            _startInfo = startInfo ?? throw new ArgumentNullException(nameof(startInfo));
            _managementPolicy = managementPolicy ?? throw new ArgumentNullException(nameof(managementPolicy));
        }

        public Task Start()
        {
            return Start(TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SECONDS));
        }

        public Task Start(CancellationToken cancellationToken)
        {
            return Start(TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SECONDS), cancellationToken);
        }

        public Task Start(TimeSpan timeout)
        {
            lock (_syncLock)
            {
                // A fresh token source for each start; cancelling it, as Stop does, runs StopImpl
                // through this registration.
                _cts = new CancellationTokenSource();
                _cts.Token.Register(() => StopImpl(timeout));

                // StartProcess does its work synchronously inside the lock and returns a completed
                // task, which is then posted to the block created during that call.
                Task task = StartProcess(timeout);
                _taskProcessor.Post(() => task);

                return task;
            }
        }

        public Task Start(TimeSpan timeout, CancellationToken cancellationToken)
        {
            lock (_syncLock)
            {
                // Linking to the caller's token means an external cancellation also triggers
                // StopImpl.
                _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                _cts.Token.Register(() => StopImpl(timeout));

                Task task = StartProcess(timeout);
                _taskProcessor?.Post(() => task);

                return task;
            }
        }

        public Task Stop()
        {
            return Stop(TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SECONDS));
        }

        public Task Stop(TimeSpan timeout)
        {
            // Cancel runs the StopImpl registered by Start before it returns, and StopImpl is then
            // called again. The second call changes nothing, because the timer field is already
            // null and State is already Stopped.
            _cts.Cancel();
            return StopImpl(timeout);
        }

        private Task StopImpl(TimeSpan timeout)
        {
            lock (_syncLock)
            {
                Task task = Task.WhenAll(StopHealthCheck(), StopProcess(timeout));
                _taskProcessor?.Post(() => task);

                return task;
            }
        }

        public Task Restart()
        {
            return Restart(TimeSpan.FromSeconds(DEFAULT_TIMEOUT_SECONDS));
        }

        public Task Restart(TimeSpan timeout)
        {
            Log.Verbose($"{this}: Restarting process {_startInfo.FileName}");
            lock (_syncLock)
            {
                // Arguments are evaluated left to right and each call runs synchronously. The
                // timer and process are therefore fully stopped before StartProcess creates the
                // new process, timer and block, and this task is posted to that new block.
                Task task = Task.WhenAll(StopHealthCheck(), StopProcess(timeout), StartProcess(timeout));
                _taskProcessor.Post(() => task);

                return task;
            }
        }

        private Task StartProcess(TimeSpan timeout)
        {
            if (_cts.IsCancellationRequested)
            {
                return Task.FromResult(0);
            }

            Log.Verbose($"{this}: Starting process");

            // With Func<Task> items, the block awaits each returned task before taking the next
            // one, and the exclusive scheduler keeps those runs from overlapping.
            _taskProcessor = new ActionBlock<Func<Task>>(
                func => func.Invoke(),
                new ExecutionDataflowBlockOptions()
                {
                    TaskScheduler = _cesp.ExclusiveScheduler
                }
            );

            // The same ProcessStartInfo is reused on every start, so redirect flags set below stay
            // on it for later starts.
            _process = new Process
            {
                StartInfo = _startInfo
            };

            if (OutputDataReceived != null)
            {
                _process.StartInfo.RedirectStandardOutput = true;
                _process.OutputDataReceived += (o, s) => { OutputDataReceived?.Invoke(s.Data); };
            }

            if (ErrorDataReceived != null)
            {
                _process.StartInfo.RedirectStandardError = true;
                _process.ErrorDataReceived += (o, s) => { ErrorDataReceived?.Invoke(s.Data); };
            }

            if (OutputDataReceived != null || ErrorDataReceived != null)
            {
                // Standard input is redirected only when at least one output callback is set.
                _process.StartInfo.RedirectStandardInput = true;
            }

            bool started = _process.Start();

            // Asynchronous line reading can begin only after Start and only on a redirected
            // stream, which is why the callback checks are repeated here.
            if (OutputDataReceived != null)
            {
                _process.BeginOutputReadLine();
            }

            if (ErrorDataReceived != null)
            {
                _process.BeginErrorReadLine();
            }

            if (started)
            {
                Log.Debug($"{this}: Started process '{_startInfo.FileName}' '{_startInfo.Arguments}' - process id = '{_process.Id}'");
            }
            else
            {
                Log.Warning("Process failed to start - " + _startInfo.FileName + " " + _startInfo.Arguments + " ");
            }

            // A new timer for each start; its callback captures this start's timeout.
            _healthTimer = new AsyncTimer();
            _healthTimer.Start(_managementPolicy.HealthCheckStartupDelay, _managementPolicy.HealthCheckInterval, () => HealthCheck(timeout));

            // When Process.Start returns false, State is left as it was, but the health timer has
            // still been started.
            if (started)
            {
                State = ProcessState.Started;
            }

            Log.Verbose($"{ this}: Process started");

            return Task.FromResult(0);
        }

        private Task StopProcess(TimeSpan timeout)
        {
            Log.Verbose($"{this}: Stopping process");

            // Completing the block first means health ticks that fire during the stop are no
            // longer queued.
            _taskProcessor?.Complete();

            // Repeated stops return here once State is Stopped, without touching the process
            // again.
            if (State == ProcessState.Stopped)
            {
                return Task.FromResult(0);
            }

            if (_process != null)
            {
                if (!_process.HasExited)
                {
                    Log.Debug($"{this}: Stopping process '{_startInfo.FileName}' '{_startInfo.Arguments}' - process id = '{_process.Id}'");

                    // CloseMainWindow returns false when the process has no main window, as with
                    // most console programs. Only when it returns true is the timeout waited on;
                    // otherwise the process is killed at once and no warning is logged.
                    bool hasCloseMainWindow = _process.CloseMainWindow();

                    if (hasCloseMainWindow)
                    {
                        // Example: a 3-second timeout waits up to 3000 ms before the exit check
                        // below decides whether to kill.
                        _process.WaitForExit(Convert.ToInt32(timeout.TotalMilliseconds));
                    }

                    if (!_process.HasExited)
                    {
                        if (hasCloseMainWindow)
                        {
                            Log.Warning($"{this}: Process '{_startInfo.FileName}' didn't close in a timely manner - attempting to kill it forcefully");
                        }

                        _process.Kill();
                    }

                    Log.Debug($"{this}: Process '{_startInfo.FileName}' {(_process.HasExited ? "has been killed" : "has not been killed")}");
                }
                else
                {
                    Log.Debug($"{this}: Cannot stop process '{_startInfo.FileName}' as it is no longer running");
                }

                _process.Dispose();
            }
            else
            {
                Log.Warning($"{this}: Cannot kill process '{_startInfo.FileName}'");
            }

            // Stopped is set even when there was no process to stop.
            State = ProcessState.Stopped;
            _process = null;

            Log.Verbose ($"{this}: Process stopped");
            return Task.FromResult(0);
        }

        private void HealthCheck(TimeSpan timeout)
        {
            lock (_syncLock)
            {
                // Skips the tick once Stop or an external cancellation has fired; RunHealthCheck
                // checks again before doing anything.
                if (_cts.IsCancellationRequested)
                {
                    return;
                }

                Task task = RunHealthCheck(timeout);
                _taskProcessor.Post(() => task);
            }
        }

        /// <summary>
        /// With no timer this only clears the field, so repeated calls have no further effect.
        /// </summary>
        public Task StopHealthCheck()
        {
            if (_healthTimer != null)
            {
                Log.Debug($"{this}: Stopping health check for '{_startInfo.FileName}'");
                _healthTimer.Stop();
                _healthTimer.Dispose();
                Log.Verbose($"{this}: Stopped health check for '{_startInfo.FileName}'");
            }

            _healthTimer = null;

            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns null before the first start and after a stop.
        /// </summary>
        public Process GetProcess()
        {
            return _process;
        }

        private async Task RunHealthCheck(TimeSpan timeout)
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            Log.Verbose($"{this}: Run health check for '{_startInfo.FileName}'");

            // A clean exit with code 0 ends supervision without a restart, whatever the policy; a
            // non-zero exit falls through to the policy's own check.
            if (_process.HasExited && _process.ExitCode == 0)
            {
                Log.Warning($"{this}: Process '{_startInfo.FileName}' is no longer running, it has exited with code 0 therefore the process policy will not attempt to restart it.");
                await StopHealthCheck();
                await StopProcess(timeout);
                return;
            }

            Task<bool> healthCheck = _managementPolicy.HealthCheck();

            // Result blocks this thread until the policy's check finishes.
            if (!healthCheck.Result)
            {
                // The timer is stopped before acting on the result. Under None it stays stopped,
                // so no more checks run for this process; under Restart, StartProcess creates a
                // new one.
                await StopHealthCheck();

                if (_managementPolicy.HealthPolicy == ProcessUnhealthyPolicy.None)
                {
                    Log.Warning($"{this}: Process '{_startInfo.FileName}' is no longer healthy, current policy is not to do anything");
                    return;
                }
                else
                {
                    await StopProcess(timeout);

                    // Any policy value other than None or Restart leaves the process stopped.
                    if (_managementPolicy.HealthPolicy == ProcessUnhealthyPolicy.Restart)
                    {
                        Log.Warning($"{this}: Process '{_startInfo.FileName}' is no longer healthy, current policy is to restart");
                        await StartProcess(timeout);
                    }
                }
            }

            Log.Verbose($"{this}: Health check for '{_startInfo.FileName}' completed.");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Stop is called only while a process exists, and its task is not awaited, so disposal
            // returns once the synchronous stop work is done.
            if (disposing && _process != null)
            {
                Stop();
            }
        }
    }
}
