/*
 * Tree node contract for one background operation: its task id, a details view model, asynchronous
 * Initialise and Start methods, and a Cancel command.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IBackgroundOperationViewModel : ITreeNodeViewModel
    {
        Guid TaskId { get; }

        IViewModel Details { get; }

        Task Initialise();

        Task Start();

        ICommand Cancel { get; }
    }
}
