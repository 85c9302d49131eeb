namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Bim.Tools.Managed;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.WebApi;
    using Serilog;

    /// <summary>
    /// View Model class for the EditFolderDetailsActionView.
    /// All external dependencies have been abstracted, that allows for simple and quick unit and integration testing.<br/>
    /// All classes with the at least one ioc dependency should follow <see cref="EditFolderDetailsActionViewModel"/> structure in order for unit tests to validate all dependencies are passed in.
    /// </summary>
    [IocType(Key = "EditFolderDetailsActionIdentifier")]
    internal class EditFolderDetailsActionViewModel
        : AbstractViewModel, IEditFolderDetailsActionViewModel
    {
        private readonly IEditFolderDetailsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        private string _name;
        private string _description;
        private string _prefix;
        private string _referencePrefix;
        private string _parentPrefix;
        private string _parentReferencePrefix;
        private bool _inheritKeywords;
        private bool _inheritIntents;
        private bool _inheritPrefix;
        private bool _inheritReferencePrefix;

        private BasicFolderDetailsFolderTypeViewModel _selectedFolderType;
        private BasicFolderDetailsNumberingSystemViewModel _selectedNumberingSystem;

        /// <summary>Initializes a new instance of the <see cref="EditFolderDetailsActionViewModel"/> class.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="ioc"/> argument is <see langword="null"/>
        /// or
        /// input argument is <see langword="null"/>.</exception>
        public EditFolderDetailsActionViewModel(IEditFolderDetailsActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next stays disabled while an operation runs or the data is invalid, which keeps a
            // second save from starting while one is in flight.
            Next = new RelayCommand(async o => await NextImpl(), o => !IsBusy && IsDataValid());
        }

        /// <summary>Whether this action can be auto-selected or not. This should be <see langword="false"/> if further user input is required.</summary>
        public bool AllowAutoselect => true;

        /// <summary>Whether this action supports multiple. This should be <see langword="false"/> if only one ActionTaskItem can be accepted.</summary>
        public bool SupportsMultiple => false;

        /// <summary>The action information, usually derived from the service response.</summary>
        public ActionInformation ActionInformation => _input.ActionInformation;

        /// <summary>The items the action will be applied to.</summary>
        public IList<ActionTaskItem> Items => _input.Items;

        /// <summary>Whether this action is the terminating action in the ActionTask or not.</summary>
        public bool IsFinalAction => true;

        /// <summary>Initializes this instance.</summary>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                // Only the first item is loaded, since SupportsMultiple is false and the action
                // handles a single folder.
                var folderDetails = await _ioc.EditFolderDetailsActionGetUow(new EditFolderDetailsActionGetUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();

                Name = folderDetails.Name;
                Description = folderDetails.Description;
                Prefix = folderDetails.Prefix;
                ReferencePrefix = folderDetails.ReferencePrefix;
                // The parent's full prefixes come from the Full* values of the response, not from
                // the folder's own prefixes.
                ParentPrefix = folderDetails.FullPrefix;
                ParentReferencePrefix = folderDetails.FullReferencePrefix;
                InheritIntents = folderDetails.InheritIntents;
                InheritKeywords = folderDetails.InheritKeywords;
                InheritPrefix = folderDetails.InheritPrefix;
                InheritReferencePrefix = folderDetails.InheritReferencePrefix;

                // The lists are observable collections bound to the view, so they are rebuilt on
                // the dispatcher thread.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Clearing first keeps a repeat of Initialise from adding the options twice.
                    NumberingSystems.Clear();
                    FolderTypes.Clear();

                    var inheritFromParent = string.Empty;
                    StringTranslatorCs.StaticTranslateString("Inherit from parent", ref inheritFromParent);

                    // Id -1 stands for "Inherit from parent" and is always the first option; it is
                    // selected when the folder's numbering system id is -1.
                    var inheritNumbering = new BasicFolderDetailsNumberingSystemViewModel
                    {
                        Id = -1,
                        Name = inheritFromParent,
                        IsSelected = folderDetails.NumberingSystemId == -1,
                    };

                    NumberingSystems.Add(inheritNumbering);

                    if (inheritNumbering.IsSelected)
                    {
                        // If several entries match the current id, the last one added stays
                        // selected, because each match replaces the selection.
                        SelectedNumberingSystem = inheritNumbering;
                    }

                    foreach (var numindSystem in folderDetails.NumberingSystems)
                    {
                        var numberingSystem = new BasicFolderDetailsNumberingSystemViewModel
                        {
                            Id = numindSystem.Id,
                            Name = numindSystem.Name,
                            IsSelected = numindSystem.Id == folderDetails.NumberingSystemId,
                        };

                        NumberingSystems.Add(numberingSystem);

                        if (numberingSystem.IsSelected)
                        {
                            SelectedNumberingSystem = numberingSystem;
                        }
                    }

                    // The folder type list uses the same -1 "Inherit from parent" entry as the
                    // numbering list.
                    var inheritFolderType = new BasicFolderDetailsFolderTypeViewModel
                    {
                        Id = -1,
                        Name = inheritFromParent,
                        IsSelected = folderDetails.FolderTypeId == -1,
                    };

                    FolderTypes.Add(inheritFolderType);

                    if (inheritFolderType.IsSelected)
                    {
                        SelectedFolderType = inheritFolderType;
                    }

                    // Folder types from all groups go into one flat list, and each keeps its group
                    // so the view can categorise it.
                    foreach (var folderTypeGroup in folderDetails.FolderTypeGroups)
                    {
                        foreach (var folderType in folderTypeGroup.FolderTypes)
                        {
                            var folderTypeViewModel = new BasicFolderDetailsFolderTypeViewModel
                            {
                                Id = folderType.Id,
                                Name = folderType.Name,
                                FolderTypeGroup = folderTypeGroup,
                                IsSelected = folderType.Id == folderDetails.FolderTypeId,
                            };

                            FolderTypes.Add(folderTypeViewModel);

                            if (folderTypeViewModel.IsSelected)
                            {
                                SelectedFolderType = folderTypeViewModel;
                            }
                        }
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                // The error is logged and then rethrown, so the caller still sees the failure.
                Log.Warning($"{this}: Init Failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                // OperationEnded runs even when loading fails, so the busy state never stays set.
                OperationEnded();
            }
        }

        /// <summary>
        /// The name of the folder.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// The description of the folder.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// The prefix of the folder.
        /// </summary>
        public string Prefix
        {
            get => _prefix;
            set
            {
                _prefix = value;
                OnPropertyChanged(nameof(Prefix));
            }
        }

        /// <summary>
        /// The reference prefix of the folder.
        /// </summary>
        public string ReferencePrefix
        {
            get => _referencePrefix;
            set
            {
                _referencePrefix = value;
                OnPropertyChanged(nameof(ReferencePrefix));
            }
        }

        /// <summary>
        /// The prefix of the parent folder.
        /// </summary>
        public string ParentPrefix
        {
            get => _parentPrefix;
            private set
            {
                _parentPrefix = value;
                OnPropertyChanged(nameof(ParentPrefix));
            }
        }

        /// <summary>
        /// The reference prefix of the parent folder.
        /// </summary>
        public string ParentReferencePrefix
        {
            get => _parentReferencePrefix;
            private set
            {
                _parentReferencePrefix = value;
                OnPropertyChanged(nameof(ParentReferencePrefix));
            }
        }

        /// <summary>
        /// Whether the keywords should be inherited from the parent folder or not.
        /// </summary>
        public bool InheritKeywords
        {
            get => _inheritKeywords;
            set
            {
                _inheritKeywords = value;
                OnPropertyChanged(nameof(InheritKeywords));
            }
        }

        /// <summary>
        /// Whether the intents should be inherited from the parent folder or not.
        /// </summary>
        public bool InheritIntents
        {
            get => _inheritIntents;
            set
            {
                _inheritIntents = value;
                OnPropertyChanged(nameof(InheritIntents));
            }
        }

        /// <summary>
        /// Whether the prefix should be inherited from the parent folder or not.
        /// </summary>
        public bool InheritPrefix
        {
            get => _inheritPrefix;
            set
            {
                _inheritPrefix = value;
                OnPropertyChanged(nameof(InheritPrefix));
            }
        }

        /// <summary>
        /// Whether the reference prefix should be inherited from the parent folder or not.
        /// </summary>
        public bool InheritReferencePrefix
        {
            get => _inheritReferencePrefix;
            set
            {
                _inheritReferencePrefix = value;
                OnPropertyChanged(nameof(InheritReferencePrefix));
            }
        }

        /// <summary>
        /// The selected Folder Type.
        /// </summary>
        public BasicFolderDetailsFolderTypeViewModel SelectedFolderType
        {
            get => _selectedFolderType;
            set
            {
                _selectedFolderType = value;
                OnPropertyChanged(nameof(SelectedFolderType));
            }
        }

        /// <summary>
        /// The selected Numbering System.
        /// </summary>
        public BasicFolderDetailsNumberingSystemViewModel SelectedNumberingSystem
        {
            get => _selectedNumberingSystem;
            set
            {
                _selectedNumberingSystem = value;
                OnPropertyChanged(nameof(SelectedNumberingSystem));
            }
        }

        /// <summary>
        /// Command called when user asks to go back to previous step.
        /// </summary>
        public ICommand Back { get; }

        /// <summary>
        /// Command called when user clicks next to move forward on the wizard.
        /// </summary>
        public ICommand Next { get; }

        /// <summary>
        /// The Numbering Systems available for selection.
        /// </summary>
        public ObservableCollection<BasicFolderDetailsNumberingSystemViewModel> NumberingSystems { get; } = new ObservableCollection<BasicFolderDetailsNumberingSystemViewModel>();

        /// <summary>
        /// The Folder types avialable for selection, categorised by Folder type group.
        /// </summary>
        public ObservableCollection<BasicFolderDetailsFolderTypeViewModel> FolderTypes { get; } = new ObservableCollection<BasicFolderDetailsFolderTypeViewModel>();

        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                // A missing selection is sent as -1, the same value as the inherit option, so no
                // selection means inheriting from the parent.
                await _ioc.EditFolderDetailsActionPostUow(new EditFolderDetailsActionPostUowInput(ActionInformation, Items.First(), Name, Description, Prefix, ReferencePrefix, SelectedFolderType?.Id ?? -1, SelectedNumberingSystem?.Id ?? -1, InheritKeywords, InheritIntents, InheritPrefix, InheritReferencePrefix, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (WebApiFaultException<FolderNameInUseFault>)
            {
                // The dialog is shown on the dispatcher because this code may resume on a
                // background thread after the await.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    var title = "Duplicate Folder Name";
                    var message =
                        "Folder name already exists";

                    var availableButtons = new[]
                    {
                        new AvailableButton(MessageBoxReturn.Ok, true),
                    };

                    var msgInput = new MessageBoxViewModelInput(title, message, availableButtons, false, false, new WarningStatus(), string.Empty);
                    var messageVm = _ioc.CreateMessageBoxViewModel(msgInput);

                    _ioc.ViewMediator.ShowDialog(this, _ioc.CreateMessageBoxView(new MessageBoxViewInput(messageVm)));
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Valid means the name is not blank and each list has a selected entry. The "Inherit from
        /// parent" entries count as selections.
        /// </summary>
        private bool IsDataValid()
        {
            return
                !string.IsNullOrWhiteSpace(Name) &&
                FolderTypes.Any(i => i.IsSelected) &&
                NumberingSystems.Any(i => i.IsSelected);
        }
    }
}
