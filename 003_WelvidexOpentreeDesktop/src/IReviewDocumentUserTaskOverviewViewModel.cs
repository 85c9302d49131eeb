/*
 * Contract for the review document user task overview view model. It exposes its child task view
 * models as an ObservableCollection, so bound views see items added or removed, and has an
 * awaitable Initialise and Dispose.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal interface IReviewDocumentUserTaskOverviewViewModel : IViewModel, INotifyPropertyChanged, System.IDisposable
    {
        ObservableCollection<IChildTaskViewModel> ChildTasks { get; }

        Task Initialise();
    }
}
