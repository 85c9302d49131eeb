/*
 * Wraps a System.Threading.Timer so that the timer does not keep its callback alive. The timer
 * calls the private OnTimerCallback, which looks up the callback through a WeakReference and runs
 * it with the timer's state. Once the callback has been collected, the next tick disposes the
 * timer instead. Callers must therefore hold a strong reference to the callback for as long as
 * ticks are wanted. The constructors and Change overloads pass their arguments through to Timer
 * unchanged.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    public class WeakTimer : IDisposable
    {
        private readonly Timer _timer;
        private readonly WeakReference<TimerCallback> _weakCallback;

        /// <summary>
        /// As with Timer's one-argument constructor, nothing is scheduled until Change is called.
        /// </summary>
        public WeakTimer(TimerCallback callback)
        {
            _timer = new Timer(OnTimerCallback);
            _weakCallback = new WeakReference<TimerCallback>(callback);
        }

        public WeakTimer(TimerCallback callback, object state, int dueTime, int period)
        {
            _weakCallback = new WeakReference<TimerCallback>(callback);
            _timer = new Timer(OnTimerCallback, state, dueTime, period);
        }

        public WeakTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
        {
            _weakCallback = new WeakReference<TimerCallback>(callback);
            _timer = new Timer(OnTimerCallback, state, dueTime, period);
        }

        [CLSCompliant(false)]
        public WeakTimer(TimerCallback callback, object state, uint dueTime, uint period)
        {
            _weakCallback = new WeakReference<TimerCallback>(callback);
            _timer = new Timer(OnTimerCallback, state, dueTime, period);
        }

        public WeakTimer(TimerCallback callback, object state, long dueTime, long period)
        {
            _weakCallback = new WeakReference<TimerCallback>(callback);
            _timer = new Timer(OnTimerCallback, state, dueTime, period);
        }

        /// <summary>
        /// This runs on a thread-pool thread, so the callback must not touch UI objects directly.
        /// </summary>
        private void OnTimerCallback(object state)
        {
            if(_weakCallback.TryGetTarget(out var callback))
                callback(state);
            else
                _timer.Dispose();
        }

        public bool Change(int dueTime, int period)
        {
            return _timer.Change(dueTime, period);
        }

        public bool Change(TimeSpan dueTime, TimeSpan period)
        {
            return _timer.Change(dueTime, period);
        }

        [CLSCompliant(false)]
        public bool Change(uint dueTime, uint period)
        {
            return _timer.Change(dueTime, period);
        }

        public bool Change(long dueTime, long period)
        {
            return _timer.Change(dueTime, period);
        }
        
        public bool Dispose(WaitHandle notifyObject)
        {
            return _timer.Dispose(notifyObject);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
