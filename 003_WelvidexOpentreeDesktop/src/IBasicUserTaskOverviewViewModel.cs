/*
 * Disposable view model contract exposing an observable collection of child task view models and
 * an asynchronous Initialise.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal interface IBasicUserTaskOverviewViewModel : IViewModel, System.IDisposable
    {
        ObservableCollection<IChildTaskViewModel> ChildTasks { get; }

        Task Initialise();
    }
}
