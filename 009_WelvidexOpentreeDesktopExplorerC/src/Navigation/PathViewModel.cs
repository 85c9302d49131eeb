/*
 * Holds the address bar state for one explorer view: the typed address, the current node, the
 * breadcrumb list and the mode (address, search or initialising). Initalise registers handlers
 * scoped to the view id. When a NodeNavigatedMessage arrives, these handlers update Address and
 * CurrentNode, rebuild the breadcrumbs and apply any pending file focus. Goto sends navigation or
 * focus messages, and RefreshPath repeats the current navigation or search. Dispose unregisters
 * every messenger handler held by this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	using ICommand = System.Windows.Input.ICommand;
	public class PathViewModelInput
	{
		public Guid ViewId { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }
		public PathViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			this.ViewId = viewId;
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}

	[IocType]
	internal class PathViewModel : AbstractViewModel, IPathViewModel
	{
		private readonly IPathViewModelAggregateService _ioc;
		private readonly PathViewModelInput _input;

		private string _address;
		private PathViewMode _viewMode;
		private ITreeNodeViewModel _currentNode;
		private string _focusPath;

		public string Address
		{
			get => this._address;
			set
			{
				this._address = value;
				this.OnPropertyChanged(nameof(this.Address));
			}
		}
		public PathViewMode ViewMode
		{
			get => this._viewMode;
			set
			{
				this._viewMode = value;
				this.OnPropertyChanged(nameof(this.ViewMode));
			}
		}
		public ITreeNodeViewModel CurrentNode
		{
			get => this._currentNode;
			set
			{
				this._currentNode = value;
				this.OnPropertyChanged(nameof(this.CurrentNode));
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<IBreadcrumbViewModel> Breadcrumbs { get; } = new ObservableCollection<IBreadcrumbViewModel>();

		public ICommand GoToPath { get; }
		public ICommand RefreshList { get; }

		public PathViewModel(IPathViewModelAggregateService ioc, PathViewModelInput input)
		{
			this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			this._input = input ?? throw new ArgumentNullException(nameof(input));

			this.GoToPath = new RelayCommand(async o =>
			{
				// From a key event, only Enter navigates. Any other parameter, such as a button
				// click, navigates at once.
				if (o is System.Windows.Input.KeyEventArgs keyArg && keyArg.Key != System.Windows.Input.Key.Enter) return;

				await this.Goto(this.Address);
				this.ViewMode = PathViewMode.Address;
			},
				o => !this.IsBusy && !string.IsNullOrEmpty(this.Address));

			this.RefreshList = new RelayCommand(async o => await this.RefreshPath(),
				o => !this.IsBusy && !string.IsNullOrEmpty(this.Address));

			// For a full file path, only its directory is navigated to, and then the view's full
			// screen display is closed.
			this._ioc.ApplicationMessenger.Register<GotoFullPathMessage>(this, true, async n =>
			{
				string path = System.IO.Path.GetDirectoryName(n.FullPath);
				string filename = System.IO.Path.GetFileName(n.FullPath);
				await this.Goto(path);
				this._ioc.ApplicationMessenger.Send(new CloseFullscreenMessage(), this._input.ViewId);
			}, false);
		}

		/// <summary>
		/// Handlers registered here only take effect once this has been called. The returned task
		/// is always already completed.
		/// </summary>
		public Task Initalise()
		{
			this.OperationStarted();
			try
			{
				// Register user interactions with the document list view
				this._ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, this._input.ViewId, true, async n =>
				{
					this.OperationStarted();

					try
					{
						// The pending focus path is read before the navigation task is awaited, so
						// the value set by Goto is the one applied after this navigation.
						string toPath = this._focusPath;
						var nav = await n.NavigationTask;
						this.Address = n.Node?.GetPath();
						this.CurrentNode = n.Node;

						await this.GenerateBreadcrumbs();

						if (!string.IsNullOrWhiteSpace(toPath))
						{
							this._ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(toPath), this._input.ViewId);
							// The focus path is cleared so that a later navigation does not focus
							// the same file again.
							this._focusPath = string.Empty;
						}
					}
					catch (WebApiFaultException<ViewNotFoundFault> rex)
					{
						await this._ioc.ViewNotFoundExceptionHandler.HandleException(rex);
					}
					finally
					{
						this.OperationEnded();
					}
				}, true);

				this._ioc.ApplicationMessenger.Register<RefreshMessage>(this, this._input.ViewId, true, async n =>
				{
					await this.RefreshPath();
				}, true);

				this._ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, this._input.ViewId, true, n => { this.ViewMode = PathViewMode.Search; }, true);
				this._ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, this._input.ViewId, true, async n =>
				{
					this.ViewMode = PathViewMode.Address;
					await this.RefreshPath();
				}, true);

				this.ViewMode = PathViewMode.Address;
			}
			finally
			{
				this.OperationEnded();
			}

			return Task.CompletedTask;
		}

		private async Task Goto(string path)
		{
			this.OperationStarted();

			try
			{
				// The current and target paths have their trailing separators trimmed, so a folder
				// written with or without a final separator compares equal.
				var currentPath = this._currentNode?.GetPath() ?? string.Empty;
				var targetPath = path;

				currentPath = currentPath.TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

				if (targetPath.StartsWith("opentree://", System.StringComparison.OrdinalIgnoreCase))
				{
					targetPath = targetPath.Substring("opentree://".Length, targetPath.Length - "opentree://".Length);
				}

				bool toFile = Path.HasExtension(targetPath);

				if (toFile)
				{
					targetPath = Path.GetDirectoryName(targetPath);
				}

				targetPath = targetPath.TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

				// The server navigates, using the full original path, unless the target is a file in
				// the current folder; a file is focused after the resulting NodeNavigatedMessage
				// arrives.
				if (!toFile || !currentPath.Equals(targetPath, System.StringComparison.OrdinalIgnoreCase))
				{
					var navigateByPath = await this._ioc.GotoPathUow(new GotoPathUowInput(this._input.ViewId, path, this._input.Connection, this._input.CancellationToken)).Run();

					// _focusPath is set before GotoPathMessage is sent. This ensures it is already
					// in place when the NodeNavigatedMessage handler reads it.
					if (toFile)
					{
						this._focusPath = path;
					}

					this._ioc.ApplicationMessenger.Send(new GotoPathMessage(navigateByPath.Tree, navigateByPath.ContainerState, navigateByPath.Statistics, navigateByPath.CurrentPathState), this._input.ViewId);
				}
				else
				{
					// The current folder is not navigated again; only a focus change for the file
					// is sent.
					this._ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(path), this._input.ViewId);
				}
			}
			finally
			{
				this.OperationEnded();
			}
		}
		/// <summary>
		/// Runs on the dispatcher because Breadcrumbs is a bound ObservableCollection. It clears
		/// the list and adds one crumb for each node that CurrentNode.GetHierarchy returns.
		/// </summary>
		private async Task GenerateBreadcrumbs()
		{
			await this._dispatcherProvider.InvokeAsync(() =>
			{
				this.Breadcrumbs.Clear();

				foreach (var node in this.CurrentNode.GetHierarchy())
				{
					var bcVM = this._ioc.CreateBreadcrumbViewModel(new BreadcrumbViewModelInput(this._input.ViewId, node, this._input.Connection, this._input.CancellationToken));
					bcVM.TogglePopupCommand = new RelayCommand(o =>
					{
						if (o is IBreadcrumbViewModel breadcrumb)
						{
							// The new state is the opposite of the clicked crumb's current state.
							// It is then given to every crumb that has children, and crumbs
							// without children are always set closed. For example, clicking a
							// closed crumb sets every crumb that has children to open.
							bool shouldDisplayPopup = !breadcrumb.TogglePopup;

							foreach (var crumb in this.Breadcrumbs)
							{
								crumb.TogglePopup = shouldDisplayPopup && crumb.ChildrenNodes.Any();
							}
						}
					}, o => !this.IsBusy && bcVM.ChildrenNodes.Any());
					this.Breadcrumbs.Add(bcVM);
				}
			}, System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);
		}
		/// <summary>
		/// In Address mode, the typed address is navigated to again. In Search mode, a
		/// RunSearchMessage(false) is sent. Initialising does nothing, and any other value throws
		/// NotSupportedException.
		/// </summary>
		private async Task RefreshPath()
		{
			switch (this.ViewMode)
			{
				case PathViewMode.Address:
					await this.Goto(this.Address);
					break;
				case PathViewMode.Initialising:
					break;
				case PathViewMode.Search:
					this._ioc.ApplicationMessenger.Send(new RunSearchMessage(false), this._input.ViewId);
					break;
				default:
					throw new NotSupportedException($"{this.ViewMode} not found");
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// This removes the GotoFullPathMessage handler added in the constructor as well as
				// the ones added in Initalise.
				this._ioc.ApplicationMessenger.Unregister(this);
			}
		}
	}
}
