/*
 * Refreshes one binding of the attached object at a fixed interval. Depending on Mode, it either
 * pulls the source value into the target or pushes the target value to the source. OnAttached
 * requires Property to be set, builds the tick callback and starts a WeakTimer whose first tick
 * comes after one Interval. OnDetaching disposes that timer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class PeriodicBindingUpdateBehavior : Behavior<DependencyObject>
    {
        public TimeSpan Interval { get; set; }
        public DependencyProperty Property { get; set; }
        public PeriodicBindingUpdateMode Mode { get; set; }

        private WeakTimer _timer;
        /// <summary>
        /// WeakTimer holds its callback only weakly, so this field is what keeps the callback alive
        /// while the behaviour is attached. Clearing it on detach lets the callback be collected.
        /// </summary>
        private TimerCallback _timerCallback;

        protected override void OnAttached()
        {
            if (Property == null)
                throw new ArgumentNullException(nameof(Property));

            _timerCallback = (s) =>
            {
                try
                {
                    switch (Mode)
                    {
                        case PeriodicBindingUpdateMode.UpdateTarget:
                            // Timer ticks arrive off the UI thread, so the binding is reached
                            // through the Dispatcher.
                            Dispatcher.Invoke(() =>
                            {
                                var be = BindingOperations.GetBindingExpression(AssociatedObject, Property);
                                be?.UpdateTarget();
                            });
                            break;
                        case PeriodicBindingUpdateMode.UpdateSource:
                            Dispatcher.Invoke(() =>
                            {
                                var be = BindingOperations.GetBindingExpression(AssociatedObject, Property);
                                be?.UpdateSource();
                            });
                            break;
                    }
                }
                catch (TaskCanceledException)
                {
                }
            };

            _timer = new WeakTimer(_timerCallback, null, Interval, Interval);

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _timer.Dispose();
            _timerCallback = null;
            
            base.OnDetaching();
        }
    }
}
