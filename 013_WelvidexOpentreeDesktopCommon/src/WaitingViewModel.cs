using System;
using System.ComponentModel;
using System.Timers;
using Autofac.Extras.Bootstrap;
using Serilog;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>   Class that encapsulates the input for the <see cref="WaitingViewModel" />. </summary>
    public class WaitingViewModelInput
    {
        /// <summary>   Initializes a new instance of <see cref="WaitingViewModelInput" /> without a timeout. </summary>
        public WaitingViewModelInput() : this(null)
        {
        }

        /// <summary>   Initializes a new instance of <see cref="WaitingViewModelInput" />. </summary>
        /// <param name="timeout">  The time after which the dialog closes itself. </param>
        public WaitingViewModelInput(TimeSpan? timeout)
        {
            Timeout = timeout;
        }

        /// <summary>   Gets the time after which the dialog closes itself. </summary>
        /// <value> The timeout, or <c>null</c> when the dialog does not close by itself. </value>
        public TimeSpan? Timeout { get; }
    }

    /// <inheritdoc cref="IWaitingViewModel" />
    [IocType]
    internal class WaitingViewModel : AbstractViewModel, IWaitingViewModel
    {
        private readonly IWaitingViewModelAggregateService _ioc;
        private readonly WaitingViewModelInput _input;
        private Timer _closeTimer;
        private string _title;
        private Timer _isCancelledTimer;
        /// <summary>
        /// Guards _currentState and both timers. System.Timers.Timer raises Elapsed on thread pool
        /// threads while Closing runs on the UI thread.
        /// </summary>
        private readonly object _syncLock = new object();
        /// <summary>
        /// Starts Closed, so a close request before Loaded does nothing. It is Open only between
        /// Loaded and Closing.
        /// </summary>
        private WaitingState _currentState = WaitingState.Closed;

        /// <summary>   Gets or sets a callback that tells whether the waiting has been cancelled. </summary>
        public Func<bool> CancelledCallback { get; set; }

        /// <inheritdoc />
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>   Initializes a new instance of <see cref="WaitingViewModel" />. </summary>
        /// <param name="ioc"> The IoC container we are currently using. </param>
        /// <param name="input"> The input for this class. </param>
        /// <exception cref="ArgumentNullException"> Thrown when one or more arguments are null</exception>
        public WaitingViewModel(IWaitingViewModelAggregateService ioc, WaitingViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            if (_input.Timeout.HasValue)
            {
                // The interval is in milliseconds: a 5 second timeout gives 5000. A zero or
                // negative timeout makes the Timer constructor throw. AutoReset is left at true,
                // so it keeps firing until Closing stops it, and CloseSelf's state check makes
                // repeated ticks harmless.
                _closeTimer = new Timer(_input.Timeout.Value.TotalMilliseconds);
                _closeTimer.Elapsed += (o, s) => CloseSelf();
            }
        }

        /// <inheritdoc />
        public void Loaded(object sender)
        {
            // Marked Open before the timers start, so an early tick finds the dialog open.
            _currentState = WaitingState.Open;
            _closeTimer?.Start();

            if (CancelledCallback != null)
            {
                // Polls CancelledCallback every 100 ms on a thread pool thread, so the callback
                // must not need the UI thread.
                _isCancelledTimer = new Timer { Interval = 100 };
                _isCancelledTimer.Elapsed += (o, s) =>
                {
                    if (CancelledCallback())
                    {
                        // Checked under the lock because Closing may already have stopped,
                        // disposed and nulled this timer.
                        lock (_syncLock)
                        {
                            if (_isCancelledTimer != null && _isCancelledTimer.Enabled)
                            {
                                _isCancelledTimer.Stop();
                            }
                        }

                        // Called outside the lock. CloseSelf takes the lock itself once it is on
                        // the UI thread.
                        CloseSelf();
                    }
                };
                _isCancelledTimer.Start();
            }
        }

        private void CloseSelf()
        {
            // Both timers call in from background threads. CloseView works on the window, so the
            // call is moved to the UI thread.
            if (InvokeRequired)
            {
                _dispatcherProvider.Invoke(CloseSelf);
                return;
            }

            lock (_syncLock)
            {
                // Closes only while Open, so a timeout and a cancel arriving together, or a tick
                // after Closing, do not close the view twice.
                if (_currentState == WaitingState.Open)
                {
                    _ioc.ViewMediator.CloseView(this, null);
                }
            }
        }

        /// <inheritdoc />
        public void Closing(CancelEventArgs e)
        {
            lock (_syncLock)
            {
                Log.Verbose($"{this}: Closing dialog");
                // Marked Closed first, so timer ticks already queued find nothing to close.
                _currentState = WaitingState.Closed;

                if (_closeTimer != null)
                {
                    if (_closeTimer.Enabled)
                    {
                        _closeTimer.Stop();
                    }

                    // Nulled after disposal, so the cancel poll's null check sees the timer as
                    // gone.
                    _closeTimer.Dispose();
                    _closeTimer = null;
                }

                if (_isCancelledTimer != null)
                {
                    if (_isCancelledTimer.Enabled)
                    {
                        _isCancelledTimer.Stop();
                    }

                    _isCancelledTimer.Dispose();
                    _isCancelledTimer = null;
                }
            }
        }
    }
}
