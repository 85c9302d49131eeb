/*
 * A wizard page for browsing saved searches and search folders. Initalise creates the saved
 * searches and search folder navigation view models on the dispatcher, then initialises both
 * concurrently. Its commands leave for the owner's first folder page or report a chosen saved
 * search by message.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	using ICommand = System.Windows.Input.ICommand;
	[IocType]
	internal class SearchFolderPageViewModel : AbstractWizardPageViewModel, ISearchFolderPageViewModel
	{
		private readonly ISearchFolderPageViewModelAggregateService _ioc;
		private readonly SearchFolderPageViewModelInput _input;
		private ISearchFolderNavigationViewModel _searchFolderNavigation;
		private IGetSavedSearchesViewModel _savedSearches;

		public ISearchFolderNavigationViewModel SearchFolderNavigation
		{
			get => this._searchFolderNavigation;
			set
			{
				this._searchFolderNavigation = value;
				OnPropertyChanged(nameof(this.SearchFolderNavigation));
			}
		}
		public IGetSavedSearchesViewModel SavedSearches
		{
			get => this._savedSearches;
			set
			{
				this._savedSearches = value;
				OnPropertyChanged(nameof(this.SavedSearches));
			}
		}

		/// <summary>
		/// This reads and writes through SavedSearches, which is assigned only in Initalise, so the
		/// property needs Initalise to have run first.
		/// </summary>
		public ISearchPropertiesViewModel SelectedItem
		{
			get => this.SavedSearches.SelectedItem;
			set
			{
				this.SavedSearches.SelectedItem = value;
				OnPropertyChanged(nameof(this.SelectedItem));

			}
		}
		public ICommand ExitSearchCommand { get; }
		public ICommand SelectedItemCommand { get; }

		public SearchFolderPageViewModel(ISearchFolderPageViewModelAggregateService ioc, SearchFolderPageViewModelInput input)
		{
			this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			this._input = input ?? throw new ArgumentNullException(nameof(input));

			this.ExitSearchCommand = new RelayCommand(o =>
				{
					// First throws if the owner has no IFolderPageViewModel page.
					this.Owner.GoToPage.Execute(this.Owner.Pages.OfType<IFolderPageViewModel>().First());
				},
				o => !this.IsBusy);

			this.SelectedItemCommand = new RelayCommand(o =>
				{
					// The as cast sends null in the message when the parameter is not a
					// SearchPropertiesViewModel.
					this._ioc.ApplicationMessenger.Send(new SavedSearchPropertyChangedMessage(o as SearchPropertiesViewModel), this._input.ViewId);
				},
				o => !this.IsBusy);
		}

		public async System.Threading.Tasks.Task Initalise()
		{
			this.OperationStarted();
			try
			{
				await _dispatcherProvider.InvokeAsync(() =>
				{
					this.SavedSearches = this._ioc.CreateGetSavedSearchesViewModel(new GetSavedSearchesViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken));
					this.SearchFolderNavigation = this._ioc.CreateSearchFolderNavigationViewModel(new SearchFolderNavigationViewModelInput(this._input.ContextMenuProvider, this._input.ViewId, this._input.Connection, this._input.CancellationToken));
				}, System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);


				// Both child view models must already exist before this line. That is why it waits
				// until the dispatcher call that creates them has completed.
				await System.Threading.Tasks.Task.WhenAll(this.SavedSearches.Initalise(), this.SearchFolderNavigation.Initialise());
			}
			finally
			{
				this.OperationEnded();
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
				// Only the search folder navigation is disposed here, and the null check covers
				// disposal before Initalise.
				this.SearchFolderNavigation?.Dispose();
			}
		}
	}
}
