/*
 * Keeps two search-location toggles for one view, current folder only or all subfolders, in step
 * with search messages, and turns user clicks on those toggles into messages. Every incoming
 * message goes through SetCurrentFolder: hiding or clearing the criteria panel resets to
 * FolderMode.In, a FolderModeMessage applies its mode, and replaying a history entry applies the
 * mode stored in its saved path criteria. Registrations are keyed by the view id and are removed
 * in Dispose.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class SearchLocationRibbonGroupViewModel : AbstractViewModel, ISearchLocationRibbonGroupViewModel
    {
        private readonly ISearchLocationRibbonGroupViewModelAggregateService _ioc;

        private readonly SearchLocationRibbonGroupViewModelInput _input;

        private bool _allSubFolder;

        /// <summary>
        /// Starts true while _allSubFolder starts false, matching the state that SetCurrentFolder
        /// produces for FolderMode.In.
        /// </summary>
        private bool _currentFolder = true;

        private bool _isEnabled = true;

        public IRibbonGroupHeaderViewModel Header => new SearchLocationRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool CurrentFolder
        {
            get => _currentFolder;
            set
            {
                _currentFolder = value;
                OnPropertyChanged(nameof(CurrentFolder));
            }
        }

        public bool AllSubFolder
        {
            get => _allSubFolder;
            set
            {
                _allSubFolder = value;
                OnPropertyChanged(nameof(AllSubFolder));
            }
        }

        public ICommand AllSubFolderCommand { get; }

        public ICommand CurrentFolderCommand { get; }

        public SearchLocationRibbonGroupViewModel(ISearchLocationRibbonGroupViewModelAggregateService ioc, SearchLocationRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Hiding and clearing the criteria panel both return the toggles to the current-folder
            // state.
            _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _input.ViewId, true, _ => SetCurrentFolder(FolderMode.In));

            _ioc.ApplicationMessenger.Register<RunSearchCriteriaHistoryMessage>(this, _input.ViewId, true, HandleHistory);

            _ioc.ApplicationMessenger.Register<FolderModeMessage>(this, _input.ViewId, true, n => SetCurrentFolder(n.Mode));

            _ioc.ApplicationMessenger.Register<ClearSearchCriteriaPanelMessage>(this, _input.ViewId, true, _ => SetCurrentFolder(FolderMode.In));

            // The commands only send a request; neither changes CurrentFolder or AllSubFolder
            // itself.
            AllSubFolderCommand = new RelayCommand(h => EnableAllSubFolder(h), o => !IsBusy);
            CurrentFolderCommand = new RelayCommand(h => EnableCurrentFolder(h), o => !IsBusy);
        }

        /// <summary>
        /// Takes the mode from the first path container found in the first path criteria, then
        /// stops. If the list holds no PathCriteriaDto, the toggles stay as they are.
        /// </summary>
        private void HandleHistory(RunSearchCriteriaHistoryMessage message)
        {
            // The string is read back as a list of CriteriaDto, and OfType below picks out the
            // PathCriteriaDto entries among them.
            var criteria = JsonConvert.DeserializeObject<List<CriteriaDto>>(message.CriteriaDtoString, JsonSerializerConstants.State.WithObjectName);
            var conjunctions = criteria.OfType<PathCriteriaDto>().FirstOrDefault()?.Conjunctions;
            if (conjunctions == null)
            {
                return;
            }

            // Conjunctions without a PathCriteriaContainerDto are passed over; if none has one,
            // the toggles keep their values.
            foreach (var conjunction in conjunctions)
            {
                var container = conjunction.CriteriaContainers.OfType<PathCriteriaContainerDto>().FirstOrDefault();
                if (container != null)
                {
                    SetCurrentFolder(container.CurrentMode);
                    return;
                }
            }
        }

        private void EnableAllSubFolder(object o)
        {
            // Only a boolean true parameter sends the request, so false, null or a non-boolean
            // does nothing and unchecking a toggle sends no message.
            if (o is bool state && state)
            {
                _ioc.ApplicationMessenger.Send<SearchFolderInSubfoldersMessage>(new SearchFolderInSubfoldersMessage(), _input.ViewId);
            }
        }

        private void EnableCurrentFolder(object o)
        {
            // Same rule as EnableAllSubFolder: only true sends SearchFolderModeInMessage.
            if (o is bool state && state)
            {
                _ioc.ApplicationMessenger.Send<SearchFolderModeInMessage>(new SearchFolderModeInMessage(), _input.ViewId);
            }
        }

        /// <summary>
        /// Both toggles come from one mode, so after each call exactly one is true: FolderMode.In
        /// gives CurrentFolder true and AllSubFolder false, and any other mode gives false and
        /// true.
        /// </summary>
        private void SetCurrentFolder(FolderMode mode)
        {
            CurrentFolder = mode == FolderMode.In;
            AllSubFolder = !CurrentFolder;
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
                // Drops this instance's messenger registrations made in the constructor.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
