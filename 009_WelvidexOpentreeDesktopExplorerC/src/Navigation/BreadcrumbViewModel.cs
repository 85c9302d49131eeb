/*
 * Holds the view model for one breadcrumb segment: a tree node, its child nodes for a popup, and
 * commands to toggle that popup or navigate to a node. When navigation runs, GotoPathImpl runs the
 * GotoPathUow for the node's path. It then sends the server's reply as a GotoPathMessage scoped to
 * the view id. The constructor fills ChildrenNodes and HasSubFolders according to the node's
 * concrete type.
 */
using Autofac.Extras.Bootstrap;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	using ICommand = System.Windows.Input.ICommand;
	public class BreadcrumbViewModelInput
	{
		public Guid ViewId { get; }
		public ITreeNodeViewModel FolderNode { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public BreadcrumbViewModelInput(Guid viewId, ITreeNodeViewModel folderNode, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			// An empty Guid is rejected with ArgumentNullException, although the value itself is
			// not null.
			if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));

			this.ViewId = viewId;
			this.FolderNode = folderNode ?? throw new ArgumentNullException(nameof(FolderNode));
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}

	[IocType]
	internal class BreadcrumbViewModel : AbstractViewModel, IBreadcrumbViewModel
	{
		private readonly IBreadcrumbViewModelAggregateService _ioc;
		private readonly BreadcrumbViewModelInput _input;

		private bool _togglePopup;
		private ITreeNodeViewModel _selectedChildNode;
		private ICommand _togglePopupCommand;

		public ITreeNodeViewModel FolderNode { get; }
		public bool HasSubFolders { get; }
		public ObservableCollection<ITreeNodeViewModel> ChildrenNodes { get; }

		public ITreeNodeViewModel SelectedChildNode
		{
			get => this._selectedChildNode;
			set
			{
				this._selectedChildNode = value;
				this.OnPropertyChanged(nameof(this.SelectedChildNode));
			}
		}

		public bool TogglePopup
		{
			get => this._togglePopup;
			set
			{
				this._togglePopup = value;
				this.OnPropertyChanged(nameof(this.TogglePopup));
			}
		}

		public ICommand GoToPath { get; }
		public ICommand TogglePopupCommand
		{
			get => this._togglePopupCommand;
			set
			{
				this._togglePopupCommand = value;
				this.OnPropertyChanged(nameof(this.TogglePopupCommand));
			}
		}

		public BreadcrumbViewModel(IBreadcrumbViewModelAggregateService ioc, BreadcrumbViewModelInput input)
		{
			this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			this._input = input ?? throw new ArgumentNullException(nameof(input));

			// The navigation task is discarded rather than awaited. GotoPathImpl catches and logs
			// its own exceptions, so failures end in the log. A parameter that is not an
			// ITreeNodeViewModel does nothing.
			this.GoToPath = new RelayCommand(o =>
			{
				if (o is ITreeNodeViewModel node)
					_ = this.GotoPathImpl(node.GetPath());
			}, o => !this.IsBusy && !string.IsNullOrEmpty(this.FolderNode.Name));

			// PathViewModel.GenerateBreadcrumbs replaces this default toggle with one that also
			// updates the popups of the other crumbs.
			this.TogglePopupCommand = new RelayCommand(o => { this.TogglePopup = !this.TogglePopup; }, o => !this.IsBusy && this.ChildrenNodes.Any());

			this.FolderNode = this._input.FolderNode;

			if (this.FolderNode is RootNode RN)
			{
				this.ChildrenNodes = new ObservableCollection<ITreeNodeViewModel>(RN.Children);
				// A selected node reports subfolders only if it actually has children. An
				// unselected node always reports true, whatever its Children holds.
				this.HasSubFolders = this.FolderNode.IsSelected ? RN.Children.Any() : true;
			}
			else if (this.FolderNode is InstanceNode IN)
			{
				this.ChildrenNodes = new ObservableCollection<ITreeNodeViewModel>(IN.Children);
				this.HasSubFolders = this.FolderNode.IsSelected ? IN.Children.Any() : true;
			}
			else if (this.FolderNode is FolderNode FN)
			{
				this.ChildrenNodes = new ObservableCollection<ITreeNodeViewModel>(FN.Children);
				this.HasSubFolders = this.FolderNode.IsSelected ? FN.Children.Any() : true;
			}
			else if (this.FolderNode is SetNode)
			{
				// A SetNode gets an empty child list and never reports subfolders.
				this.ChildrenNodes = new ObservableCollection<ITreeNodeViewModel>();
				this.HasSubFolders = false;
			}

			// This is null when no child is marked selected.
			this.SelectedChildNode = this.ChildrenNodes.FirstOrDefault(node => node.IsSelected);
		}

		private async Task GotoPathImpl(string path)
		{
			// OperationEnded runs in finally, so an operation that fails is still ended.
			this.OperationStarted();

			try
			{
				// The reply carries the tree, container state, statistics and current path state.
				// These are copied into the message in that order.
				var navigateByPath = await this._ioc.GotoPathUow(new GotoPathUowInput(this._input.ViewId, path, this._input.Connection, this._input.CancellationToken)).Run();
				var navigated = new GotoPathMessage(navigateByPath.Tree, navigateByPath.ContainerState, navigateByPath.Statistics, navigateByPath.CurrentPathState);
				this._ioc.ApplicationMessenger.Send(navigated, this._input.ViewId);
			}
			catch (Exception ex)
			{
				Log.Warning($"{this}: An error occurred whilst navigating");
				Log.Error(ex.ToString());
			}
			finally
			{
				this.OperationEnded();
			}
		}
	}
}
