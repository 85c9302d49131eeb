using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree;
using Welvidex.Opentree.Threading;
using Xunit;

namespace Program.Tests.WelvidexOpentree
{
    public class StringExtensionsTests
    {
        [Theory]
        [InlineData("TRUE", true)]
        [InlineData("-1", true)]
        [InlineData("0", false)]
        [InlineData("maybe", null)]
        public void ToBoolean_ReadsKnownValuesAndNullOtherwise(string input, bool? expected)
        {
            Assert.Equal(expected, input.ToBoolean());
            Assert.Equal(expected ?? true, input.ToBoolean(true));
        }

        [Fact]
        public void ToBoolean_ThrowsOnBlank()
        {
            Assert.Throws<ArgumentNullException>(() => " ".ToBoolean());
        }
    }

    public class ExceptionExtensionsTests
    {
        [Fact]
        public void Unwrap_FindsTheInnermostNonAggregateExceptionOrKeepsAnEmptyOne()
        {
            var inner = new TimeoutException();
            var empty = new AggregateException();

            Assert.Same(inner, new AggregateException(new AggregateException(inner)).Unwrap());
            Assert.Same(empty, empty.Unwrap());
        }
    }

    public class AsyncTimerTests
    {
        [Fact]
        public async Task Start_RunsRepeatedlyUntilTheLinkedTokenCancels()
        {
            using var cancel = new CancellationTokenSource();
            using var timer = new AsyncTimer();
            var runs = 0;

            timer.Start(TimeSpan.FromMilliseconds(5), () =>
            {
                if (Interlocked.Increment(ref runs) == 3)
                {
                    cancel.Cancel();
                }
            }, cancel.Token);

            for (var i = 0; i < 200 && Volatile.Read(ref runs) < 3; i++)
            {
                await Task.Delay(10);
            }

            await Task.Delay(100);
            Assert.Equal(3, Volatile.Read(ref runs));
        }
    }

    public class ExtendedFileSystemWatcherTests
    {
        [Fact]
        public void FileDeletedBeforeItIsReleased_DoesNotStopLaterEvents()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var file = Path.Combine(folder, "a.txt");
            using var created = new ManualResetEventSlim();
            using var watcher = new ExtendedFileSystemWatcher { FileCreated = (o, e) => { if (e.Name == "b.txt") created.Set(); } };
            watcher.Start(folder);

            // The file stays held until it is gone, so it can never be opened exclusively.
            using (new FileStream(file, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete))
            {
                File.Delete(file);
            }

            File.WriteAllText(Path.Combine(folder, "b.txt"), "b");

            Assert.True(created.Wait(5000));
            watcher.Stop();
            Directory.Delete(folder, true);
        }
    }

    public class LockWrapperTests
    {
#pragma warning disable CS0618 // LockWrapper is obsolete but still used.
        [Fact]
        public void WriteLock_ShutsOutReadersOfOtherThreadsUntilDisposed()
        {
            var lockWrapper = new LockWrapper();
            var entered = new ManualResetEventSlim();

            Task reader;
            using (lockWrapper.EnterWriteLock())
            using (lockWrapper.EnterReadLock())
            {
                reader = Task.Run(() =>
                {
                    using (lockWrapper.EnterReadLock())
                    {
                        entered.Set();
                    }
                });

                Assert.False(entered.Wait(100));
            }

            Assert.True(entered.Wait(5000));
            reader.Wait();
        }
#pragma warning restore CS0618
    }
}
