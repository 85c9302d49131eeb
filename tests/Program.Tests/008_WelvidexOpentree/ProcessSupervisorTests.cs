using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree;
using Xunit;

namespace Program.Tests.WelvidexOpentree
{
    public class ProcessSupervisorTests
    {
        private static ProcessStartInfo Sleep() => new ProcessStartInfo("sleep", "30") { UseShellExecute = false };

        private static async Task WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                await Task.Delay(50);
            }
        }

        [Fact]
        public async Task StartAndStop_RunAndEndTheProcess()
        {
            using var supervisor = new ProcessSupervisor(Sleep(), ProcessSupervisorPolicy.None());

            await supervisor.Start();
            var process = supervisor.GetProcess();
            Assert.Equal(ProcessState.Started, supervisor.State);
            Assert.False(process.HasExited);

            await supervisor.Stop();

            Assert.Equal(ProcessState.Stopped, supervisor.State);
            Assert.Null(supervisor.GetProcess());
        }

        [Fact]
        public async Task CancellingTheStartToken_EndsTheProcess()
        {
            using var cancel = new CancellationTokenSource();
            using var supervisor = new ProcessSupervisor(Sleep(), ProcessSupervisorPolicy.None());

            await supervisor.Start(cancel.Token);
            cancel.Cancel();

            Assert.Equal(ProcessState.Stopped, supervisor.State);
            Assert.Null(supervisor.GetProcess());
        }

        [Theory]
        [InlineData(ProcessUnhealthyPolicy.Restart, ProcessState.Started)]
        [InlineData(ProcessUnhealthyPolicy.Stop, ProcessState.Stopped)]
        public async Task UnhealthyProcess_IsHandledByThePolicy(ProcessUnhealthyPolicy policy, ProcessState expected)
        {
            var checks = 0;
            var interval = TimeSpan.FromMilliseconds(50);
            using var supervisor = new ProcessSupervisor(Sleep(), new ProcessSupervisorPolicy(() => Task.FromResult(++checks > 1), interval, interval, policy));

            await supervisor.Start();
            var first = supervisor.GetProcess().Id;
            await WaitFor(() => supervisor.State == expected && supervisor.GetProcess()?.Id != first);

            Assert.Equal(expected, supervisor.State);
            Assert.NotEqual(first, supervisor.GetProcess()?.Id);
            await supervisor.Stop();
        }

        [Fact]
        public async Task RestartDuringAnUnhealthyCheck_WaitsForTheCheckAndLeavesTheNewProcessRunning()
        {
            using var checking = new ManualResetEventSlim();
            using var release = new ManualResetEventSlim();
            var checks = 0;
            var interval = TimeSpan.FromMilliseconds(50);
            using var supervisor = new ProcessSupervisor(Sleep(), new ProcessSupervisorPolicy(() =>
            {
                if (Interlocked.Increment(ref checks) == 1)
                {
                    checking.Set();
                    release.Wait();
                    return Task.FromResult(false);
                }

                return Task.FromResult(true);
            }, interval, interval, ProcessUnhealthyPolicy.Stop));

            await supervisor.Start();
            Assert.True(checking.Wait(5000));

            // The first check is held on the timer thread while Restart runs on another thread.
            var restart = Task.Run(() => supervisor.Restart());
            await Task.WhenAny(restart, Task.Delay(1000));
            release.Set();
            await restart;
            await WaitFor(() => Volatile.Read(ref checks) >= 3);

            Assert.Equal(ProcessState.Started, supervisor.State);
            Assert.False(supervisor.GetProcess().HasExited);
            await supervisor.Stop();
        }
    }
}
