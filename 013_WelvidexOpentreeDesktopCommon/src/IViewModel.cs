using System;
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common.Util;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The data and control logic of a view: busy state, automation names, error reporting and
    /// the dispatcher of the UI thread it belongs to.
    /// </summary>
    public interface IViewModel : INotifyPropertyChanged
    {
        string AutomationId { get; set; }

        string AutomationName { get; set; }

        GenericEventHandler<Exception> ErrorEventHandler { get; set; }

        /// <summary>
        /// True when the caller is not on the view model's UI thread.
        /// </summary>
        bool InvokeRequired { get; }

        ICoreUIDispatcherProvider DispatcherProvider { get; }

        /// <summary>
        /// True while at least one operation started and has not ended.
        /// </summary>
        bool IsBusy { get; }

        bool IsDisabled { get; set; }

        /// <summary>Starts an operation; disposing the result ends it, as OperationEnded does.</summary>
        System.IDisposable OperationStarted();

        void OperationEnded();
    }
}
