/*
 * Backs the saved-search list. Initalise loads the user's saved searches once, wraps each in a
 * search-properties view model on the dispatcher thread, and then subscribes to messages scoped to
 * the view id. A save-new-search response puts the new search at the top, selects it and opens it
 * for editing, and a delete message removes a listed search after the server delete. Each piece of
 * work is bracketed by OperationStarted and OperationEnded, and Dispose unregisters the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Threading;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;

    [IocType]
    internal class GetSavedSearchesViewModel : AbstractViewModel, IGetSavedSearchesViewModel
    {
        private readonly IGetSavedSearchesViewModelAggregateService _ioc;
        private readonly GetSavedSearchesViewModelInput _input;
        private ISearchPropertiesViewModel _selectedItem;

        public ISearchPropertiesViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Setting the selection to the item it already holds returns early, so no change
                // notification is raised.
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Observable so the bound list follows adds, inserts and removes; it is only changed
        /// inside dispatcher calls.
        /// </summary>
        public IList<ISearchPropertiesViewModel> Items { get; } = new ObservableCollection<ISearchPropertiesViewModel>();

        public GetSavedSearchesViewModel(IGetSavedSearchesViewModelAggregateService ioc, GetSavedSearchesViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initalise()
        {
            OperationStarted();
            try
            {
                var savedSearch = await _ioc.GetSavedSearchesUow(new GetSavedSearchesUowInput(_input.Connection, _input.CancellationToken)).Run();
                // New view models are added on the dispatcher, and each one shares this view's id,
                // connection and token.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (var item in savedSearch.Searches)
                    {
                        var viewModel = _ioc.CreateSearchPropertiesViewModel(new SearchPropertiesViewModelInput(_input.ViewId, item, _input.Connection, _input.CancellationToken));
                        Items.Add(viewModel);
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);

                // These handlers exist only after the initial load completes, so messages sent
                // before then are not handled here.
                _ioc.ApplicationMessenger.Register<SaveNewSearchResponseMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        SelectedItem = await _dispatcherProvider.InvokeAsync(() =>
                        {
                            var viewModel = _ioc.CreateSearchPropertiesViewModel(new SearchPropertiesViewModelInput(_input.ViewId, n.Response.SearchProperties, _input.Connection, _input.CancellationToken));
                            Items.Insert(0, viewModel);
                            // The new search starts editable so its name can be typed at once, and
                            // inserting at index 0 puts it above the loaded ones.
                            viewModel.IsReadOnly = false;
                            return viewModel;
                        }, DispatcherPriority.Normal, _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                });

                _ioc.ApplicationMessenger.Register<DeleteSavedSearchMessage>(this, _input.ViewId, true, async n =>
                {
                    // The message carries the search view model itself, and deletes aimed at an
                    // item this list does not hold are ignored.
                    if (!Items.Contains(n.SavedSearch))
                    {
                        return;
                    }

                    OperationStarted();
                    try
                    {
                        await _dispatcherProvider.InvokeAsync(async () =>
                        {
                            // The item is removed only after the server delete returns, so a
                            // delete that throws leaves it listed.
                            await _ioc.DeleteSavedSearchUow(new DeleteSavedSearchUowInput(n.SavedSearch.Properties, _input.Connection, _input.CancellationToken)).Run();
                            Items.Remove(n.SavedSearch);
                        }, DispatcherPriority.Normal, _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                });
            }
            finally
            {
                OperationEnded();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
