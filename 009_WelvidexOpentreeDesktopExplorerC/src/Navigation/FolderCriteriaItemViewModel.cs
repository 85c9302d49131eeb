/*
 * Folder criterion that records which tree node a search is limited to, as a path text plus an
 * instance id and a folder id. ShowFolderPath copies these from a tree node and can ask the owning
 * view to run its search again when the path changes. SetNavigation attaches the folder navigation
 * and shows its current selection without searching. SetDto and ToDto move the same three values
 * to and from PathCriteriaItemDto, and SearchEnabled is false only while ShowFolderPath is
 * updating them.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    internal class FolderCriteriaItemViewModelInput
    {
        public Guid ViewId { get; }

        public ICriteriaContainerViewModel Container { get; }

        public FolderCriteriaItemViewModelInput(Guid viewId, ICriteriaContainerViewModel container)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Container = container ?? throw new ArgumentNullException(nameof(container));
        }
    }

    [IocType(InstanceRegistrationType.Factory, IocExternalFactoryKey = typeof(IFolderCriteriaItemViewModelAggregateService))]
    internal class FolderCriteriaItemViewModel : AbstractCriteriaItem, IFolderCriteriaItemViewModel
    {
        private readonly IFolderCriteriaItemViewModelAggregateService _ioc;
        private readonly FolderCriteriaItemViewModelInput _input;

        private IFolderNavigationViewModel _navigation;

        private string _folderPath = string.Empty;
        /// <summary>
        /// Both ids start at 0, which HasValidSearchValue already treats as valid. Instance nodes
        /// set the folder id to -1.
        /// </summary>
        private long _instanceId;
        private long _folderId;
        private bool _isOpen;
        private bool _searchEnabled;

        public string FolderPath
        {
            get => _folderPath;
            set
            {
                _folderPath = value;
                OnPropertyChanged(nameof(FolderPath));
            }
        }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                _isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        public bool SearchEnabled
        {
            get => _searchEnabled;
            private set
            {
                _searchEnabled = value;
                OnPropertyChanged(nameof(SearchEnabled));
            }
        }

        public IFolderNavigationViewModel Navigation => _navigation;

        public ICommand ShowFolderCommand { get; }

        public FolderCriteriaItemViewModel(IFolderCriteriaItemViewModelAggregateService ioc, FolderCriteriaItemViewModelInput input) : base(input.Container)
        {
            _ioc = ioc;
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The command only sets IsOpen to true, and it is disabled while IsBusy is true.
            ShowFolderCommand = new RelayCommand(o => IsOpen = true, o => !IsBusy);
        }

        public void SetDto(ICriteriaItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            PathCriteriaItemDto dto = item as PathCriteriaItemDto;
            // Unlike the other criteria items, a DTO of the wrong type or with no value is
            // ignored, and the current folder stays in place.
            if (dto?.Value == null)
            {
                return;
            }

            _instanceId = dto.Value.InstanceId;
            _folderId = dto.Value.FolderId;
            FolderPath = dto.Value.Path;
        }

        public ICriteriaItem ToDto()
        {
            return new PathCriteriaItemDto { Value = new PathCriteriaItemValueDto { InstanceId = _instanceId, FolderId = _folderId, Path = _folderPath } };
        }

        public override bool HasValidSearchValue()
        {
            // Only a negative instance id makes the criterion invalid; 0, the starting value,
            // counts as valid.
            return _instanceId >= 0;
        }

        public void SetNavigation(IFolderNavigationViewModel navigation)
        {
            _navigation = navigation;

            // runSearch is false, so attaching the navigation shows the selected node without
            // sending a search. A null SelectedItem makes ShowFolderPath throw
            // ArgumentNullException.
            ShowFolderPath(_navigation.SelectedItem, false);
        }

        public void ShowFolderPath(ITreeNodeViewModel treeNode, bool runSearch)
        {
            if (treeNode == null)
            {
                throw new ArgumentNullException(nameof(treeNode));
            }

            try
            {
                // Cleared for the whole update and restored in finally, so it is true again even
                // after the favourites early return or an exception.
                SearchEnabled = false;

                string path = treeNode.GetPath();
                // run search if folderpath changed
                var pathChanged = !path.Equals(FolderPath, StringComparison.Ordinal);
                // Compared before FolderPath is overwritten. The comparison is ordinal, so a
                // change of letter case alone, e.g. "Docs" to "docs", counts as a change.
                FolderPath = path;

                // The favourites root only updates the shown path: the ids keep their previous
                // values, no search is sent, and InvalidateRequerySuggested makes WPF query the
                // commands' CanExecute again.
                if (treeNode is IFavouritesRootNode)
                {
                    CommandManager.InvalidateRequerySuggested();
                    return;
                }

                _instanceId = treeNode.GetInstanceId();

                // An instance node selects the whole instance and is stored as folder id -1. A
                // node that is neither an instance nor a folder keeps the previous folder id.
                if (treeNode is IInstanceNode)
                {
                    _folderId = -1;
                }
                else if (treeNode is IFolderNode node)
                {
                    _folderId = node.Id;
                }

                // Both conditions are needed. Selecting a node with the same path, or calling with
                // runSearch false, never sends RunSearchMessage.
                if (pathChanged && runSearch)
                {
                    _ioc.ApplicationMessenger.Send(new RunSearchMessage(true), _input.ViewId);
                }
            }
            finally
            {
                SearchEnabled = true;
            }
        }
    }
}
