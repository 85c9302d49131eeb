/*
 * Runs a callback repeatedly on a thread-pool task: after an optional delay it calls onElapsed,
 * waits the interval and repeats until its token is cancelled. Start creates the token source,
 * linked to a caller token when one is given, and Stop or Dispose cancels it to end the loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Threading
{
    public sealed class AsyncTimer : IDisposable
    {
        private CancellationTokenSource _tokenSource;
        private Task _current;

        public void Start(TimeSpan interval, Action onElapsed)
        {
            Start(TimeSpan.Zero, interval, onElapsed, CancellationToken.None);
        }

        public void Start(TimeSpan interval, Action onElapsed, CancellationToken token)
        {
            Start(TimeSpan.Zero, interval, onElapsed, token);
        }

        public void Start(TimeSpan delay, TimeSpan interval, Action onElapsed)
        {
            Start(delay, interval, onElapsed, CancellationToken.None);
        }

        public void Start(TimeSpan delay, TimeSpan interval, Action onElapsed, CancellationToken token)
        {
            async Task GetTask(CancellationToken loopToken)
            {
                // Cancellation during this first delay throws and ends the task as cancelled
                // without running the callback.
                if (delay > TimeSpan.Zero)
                    await Task.Delay(delay, loopToken);

                while (!loopToken.IsCancellationRequested)
                {
                    onElapsed();
                    // A zero or negative interval runs the callback back to back without waiting.
                    if (interval > TimeSpan.Zero)
                    {
                        // The continuation swallows the cancellation of the delay, so the loop
                        // re-checks the token and exits normally.
                        await Task.Delay(interval, loopToken)
                            .ContinueWith(t => { });
                    }
                }
            }

            // A default token equals CancellationToken.None and gets a standalone source.
            _tokenSource = token != CancellationToken.None
                ? _tokenSource = CancellationTokenSource.CreateLinkedTokenSource(token)
                : _tokenSource = new CancellationTokenSource();

            var startToken = _tokenSource.Token;
            // An exception from onElapsed ends the loop and faults the stored task.
            _current = Task.Run(() => GetTask(startToken), startToken);
        }

        public void Stop()
        {
            if (_current != null)
                _current.ContinueWith(task => new Task(() =>
                {
                    _current.Dispose();
                    _current = null;
                }));

            if (_tokenSource != null)
                _tokenSource.Cancel();
        }

        #region IDisposable pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (disposing && _current != null)
            {
                Stop();
            }
        }

        #endregion
    }
}
