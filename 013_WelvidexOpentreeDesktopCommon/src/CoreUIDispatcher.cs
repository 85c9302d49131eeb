using System;
using System.Threading;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Dispatcher for the core ui framework.
    /// </summary>
    /// <seealso cref="Welvidex.Opentree.Desktop.Common.ICoreUIDispatcherProvider" />
    [IocType(InstanceScope.Singleton)]
    public class CoreUIDispatcher : ICoreUIDispatcherProvider
    {
        #region PROPERTIES

        /// <summary>Gets the <see cref="Dispatcher"/> associated with this <see cref="T:System.Windows.Threading.DispatcherObject"/>.</summary>
        /// <returns>The <see cref="Dispatcher"/> this object is associated with. This object should always be associated with a <see cref="Dispatcher"/> because the constructor establishes this link.</returns>
        public Dispatcher Dispatcher { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether invoking is required.
        /// </summary>
        /// <value>
        /// True if invoking is required, false otherwise.
        /// </value>
        public bool InvokeRequired => Dispatcher.InvokeRequired();
        #endregion

        #region METHODS

        /// <summary>Executes the specified delegate synchronously with the specifed arguments on the thread the <see cref="T:System.Windows.Threading.Dispatcher"/> was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <param name="args">The parameters to pass to the delegate</param>
        public void Invoke(Delegate action, params object[] args)
        {
            // Every member forwards to Dispatcher, which stays null until
            // SetupCoreUIDispatcher.Setup runs, so earlier calls throw NullReferenceException.
            Dispatcher.Invoke(action, args);
        }

        /// <summary>Executes the specified <see cref="Action"/> synchronously on the thread that the Dispatcher was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters and does not return a value.</param>
        public void Invoke(Action action)
        {
            Dispatcher.Invoke(action);
        }

        /// <summary>Executes the specified delegate at the specified priority with the specifed spriority on the thread the <see cref="T:System.Windows.Threading.Dispatcher"/> was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <param name="priority">The <see cref="Dispatcher"/> priority to invoke the method at.</param>
        /// <param name="args">The parameters to pass to the delegate</param>
        public void Invoke(Delegate action, DispatcherPriority priority, params object[] args)
        {
            Dispatcher.Invoke(action, priority, args);
        }

        /// <summary>Executes the specified <see cref="Action"/> synchronously on the thread that the Dispatcher was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters and does not return a value.</param>
        /// <param name="priority">The <see cref="Dispatcher"/> priority to invoke the method at.</param>
        public void Invoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.Invoke(action, priority);
        }

        /// <summary>Executes the specified <see cref="DispatcherOperation"/> synchronously on the thread the <see cref="P:System.Windows.Threading.DispatcherOperation.Dispatcher" /> is associated with.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <returns>The value that is returned by the delegate.</returns>
        public TResult Invoke<TResult>(Func<TResult> action)
        {
            return Dispatcher.Invoke(action);
        }

        /// <summary>Executes the specified <see cref="DispatcherOperation"/> asynchronously on the thread the <see cref="P:System.Windows.Threading.DispatcherOperation.Dispatcher" /> is associated with.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <param name="priority">The <see cref="T:System.Windows.Threading.DispatcherPriority"/> that is used to determine the order of event processing.</param>
        /// <param name="cancellationToken">The <see cref="T:System.Threading.CancellationToken"/> used to cancel the event.</param>
        /// <returns>The <see cref="DispatcherOperation"/> object pending invocation.</returns>
        public DispatcherOperation InvokeAsync(Action action, DispatcherPriority priority, CancellationToken cancellationToken)
        {
            return Dispatcher.InvokeAsync(action, priority, cancellationToken);
        }

        /// <summary>Executes the specified <see cref="DispatcherOperation"/> asynchronously on the thread the <see cref="P:System.Windows.Threading.DispatcherOperation.Dispatcher" /> is associated with.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <param name="priority">The <see cref="T:System.Windows.Threading.DispatcherPriority"/> that is used to determine the order of event processing.</param>
        /// <param name="cancellationToken">The <see cref="T:System.Threading.CancellationToken"/> used to cancel the event.</param>
        /// <returns>The <see cref="DispatcherOperation"/> object pending invocation.</returns>
        public DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action, DispatcherPriority priority, CancellationToken cancellationToken)
        {
            return Dispatcher.InvokeAsync(action, priority, cancellationToken);
        }

        public DispatcherOperation InvokeAsync(Action action, CancellationToken cancellationToken)
            => InvokeAsync(action, DispatcherPriority.Normal, cancellationToken);

        public DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action, CancellationToken cancellationToken)
            => InvokeAsync(action, DispatcherPriority.Normal, cancellationToken);

        public DispatcherOperation InvokeAsync(Action action)
            => InvokeAsync(action, CancellationToken.None);

        public DispatcherOperation<TResult> InvokeAsync<TResult>(Func<TResult> action)
            => InvokeAsync(action, CancellationToken.None);

        /// <summary>Executes the specified delegate asynchronously on the thread the Dispatcher was created on.</summary>
        /// <param name="action">A delegate to a method that takes parameters specified in args.</param>
        /// <param name="args">An array of objects to pass as arguments to the given method. Can be null.</param>
        public void BeginInvoke(Delegate action, params object[] args)
        {
            Dispatcher.BeginInvoke(action, args);
        }

        /// <summary>Executes the specified <see cref="T:System.Action"/> asynchronously on the thread that the Dispatcher was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters and does not return a value.</param>
        public void BeginInvoke(Action action)
        {
            // An empty argument array selects the delegate overload, so the action runs at the
            // dispatcher's default priority.
            Dispatcher.BeginInvoke(action, new object[0]);
        }

        /// <summary>Executes the specified delegate at the specified priority with the specifed priority on the thread the <see cref="T:System.Windows.Threading.Dispatcher"/> was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters.</param>
        /// <param name="priority">The <see cref="Dispatcher"/> priority to invoke the method at.</param>
        /// <param name="args">The parameters to pass to the delegate</param>
        public void BeginInvoke(Delegate action, DispatcherPriority priority, params object[] args)
        {
            Dispatcher.BeginInvoke(action, priority, args);
        }

        /// <summary>Executes the specified <see cref="T:System.Action"/> asynchronously on the thread that the Dispatcher was created on.</summary>
        /// <param name="action">A delegate to a method that takes zero parameters and does not return a value.</param>
        /// <param name="priority">The <see cref="Dispatcher"/> priority to invoke the method at.</param>
        public void BeginInvoke(Action action, DispatcherPriority priority)
        {
            Dispatcher.BeginInvoke(action, priority, new object[0]);
        }


        /// <summary>Serves as a hash function for a particular type. </summary>
        /// <returns>A hash code for the current <see cref="T:object"/> type.</returns>
        public override int GetHashCode()
        {
            // Hash and equality follow the wrapped dispatcher, so two wrappers around the same
            // dispatcher compare equal.
            return Dispatcher.GetHashCode();
        }

        /// <summary>Returns whether an object equals the current Object.</summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>true if the specified object  equals the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            var objAsCoreDispatcher = obj as CoreUIDispatcher;
            if (objAsCoreDispatcher == null)
            {
                return false;
            }
            // Equality also fails with NullReferenceException while Dispatcher is unset.
            return Dispatcher.Equals(objAsCoreDispatcher.Dispatcher);
        }
        #endregion
    }
}
