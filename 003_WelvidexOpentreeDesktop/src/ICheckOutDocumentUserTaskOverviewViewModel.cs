/*
 * Contract for an overview view model that exposes child task view models in an observable
 * collection, with an awaitable Initialise and Dispose to release it.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
	internal interface ICheckOutDocumentUserTaskOverviewViewModel : IViewModel, System.IDisposable
	{
		ObservableCollection<IChildTaskViewModel> ChildTasks { get; }

		Task Initialise();
	}
}
