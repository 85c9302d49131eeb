/*
 * Drives a dialog step in which the user edits a folder's name, description, prefixes, inheritance
 * flags, folder type and numbering system. Initialise loads the details through the get unit of
 * work and sets every inherit flag to true. It then fills the two selection lists through the
 * dispatcher, each list headed by an id -1 "Inherit from parent" entry. The Next command stays
 * disabled while busy or until IsDataValid passes; NextImpl then posts the values through the post
 * unit of work. A name clash reported by the service is shown as a warning message box instead of
 * propagating.
 */
namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Serilog;
    using Welvidex.Opentree;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.WebApi;

    /// <summary>
    /// Registered under the same key as BasicFolderDetailsOverviewActionViewModel.
    /// </summary>
    [IocTypeAttribute(Key = "BasicFolderDetailsActionIdentifier")]
    class BasicFolderDetailsActionViewModel : AbstractViewModel, IBasicFolderDetailsActionViewModel
    {
        readonly IBasicFolderDetailsActionViewModelAggregateService _ioc;
        /// <summary>
        /// Supplies the action, the items, the connection and the cancellation token used by both
        /// service calls.
        /// </summary>
        readonly ActionViewModelInput _input;

        string _name;
        string _description;
        string _prefix;
        string _referencePrefix;
        string _parentPrefix;
        string _parentReferencePrefix;
        bool _inheritKeywords;
        bool _inheritIntents;
        bool _inheritPrefix;
        bool _inheritReferencePrefix;
        BasicFolderDetailsFolderTypeViewModel _selectedFolderType;
        BasicFolderDetailsNumberingSystemViewModel _selectedNumberingSystem;

        public bool AllowAutoselect => true;

        /// <summary>
        /// Matches the fact that Initialise and NextImpl both use only the first of Items.
        /// </summary>
        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => true;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string Prefix
        {
            get
            {
                return _prefix;
            }

            set
            {
                _prefix = value;
                OnPropertyChanged(nameof(Prefix));
            }
        }
        
        public string ReferencePrefix
        {
            get
            {
                return _referencePrefix;
            }

            set
            {
                _referencePrefix = value;
                OnPropertyChanged(nameof(ReferencePrefix));
            }
        }

        /// <summary>
        /// Filled only from the service response in Initialise; the private setters keep these
        /// read-only to the view.
        /// </summary>
        public string ParentPrefix
        {
            get
            {
                return _parentPrefix;
            }

            private set
            {
                _parentPrefix = value;
                OnPropertyChanged(nameof(ParentPrefix));
            }
        }

        public string ParentReferencePrefix
        {
            get
            {
                return _parentReferencePrefix;
            }

            private set
            {
                _parentReferencePrefix = value;
                OnPropertyChanged(nameof(ParentReferencePrefix));
            }
        }

        public bool InheritKeywords
        {
            get
            {
                return _inheritKeywords;
            }

            set
            {
                _inheritKeywords = value;
                OnPropertyChanged(nameof(InheritKeywords));
            }
        }

        public bool InheritIntents
        {
            get
            {
                return _inheritIntents;
            }

            set
            {
                _inheritIntents = value;
                OnPropertyChanged(nameof(InheritIntents));
            }
        }

        public bool InheritPrefix
        {
            get
            {
                return _inheritPrefix;
            }

            set
            {
                _inheritPrefix = value;
                OnPropertyChanged(nameof(InheritPrefix));
            }
        }

        public bool InheritReferencePrefix
        {
            get
            {
                return _inheritReferencePrefix;
            }

            set
            {
                _inheritReferencePrefix = value;
                OnPropertyChanged(nameof(InheritReferencePrefix));
            }
        }

        /// <summary>
        /// NextImpl sends the ids of these selected entries, while IsDataValid reads the IsSelected
        /// flags of the list items instead.
        /// </summary>
        public BasicFolderDetailsFolderTypeViewModel SelectedFolderType
        {
            get
            {
                return _selectedFolderType;
            }

            set
            {
                _selectedFolderType = value;
                OnPropertyChanged(nameof(SelectedFolderType));
            }
        }

        public BasicFolderDetailsNumberingSystemViewModel SelectedNumberingSystem
        {
            get
            {
                return _selectedNumberingSystem;
            }

            set
            {
                _selectedNumberingSystem = value;
                OnPropertyChanged(nameof(SelectedNumberingSystem));
            }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        /// <summary>
        /// Both lists are rebuilt on every Initialise call, and the first entry of each is the id
        /// -1 inherit entry.
        /// </summary>
        public ObservableCollection<BasicFolderDetailsNumberingSystemViewModel> NumberingSystems { get; } =
            new ObservableCollection<BasicFolderDetailsNumberingSystemViewModel>();

        public ObservableCollection<BasicFolderDetailsFolderTypeViewModel> FolderTypes { get; } =
            new ObservableCollection<BasicFolderDetailsFolderTypeViewModel>();

        public BasicFolderDetailsActionViewModel(
            IBasicFolderDetailsActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next is enabled only when no operation is running and IsDataValid holds.
            Next = new RelayCommand(
                async (o) =>
                {
                    await NextImpl();
                },
                (o) =>
                    IsBusy == false && IsDataValid());
        }

        /// <summary>
        /// Items.First() throws when Items is empty. Any failure is logged as a warning plus the
        /// full exception text and then rethrown. OperationEnded runs in every case, so each
        /// OperationStarted is paired with an OperationEnded.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                var folderDetails =
                    await _ioc.BasicFolderDetailsActionGetUow(
                        new BasicFolderDetailsActionGetUowInput(
                            ActionInformation,
                            Items.First(),
                            _input.Connection,
                            _input.CancellationToken)).Run();

                ParentPrefix = folderDetails.FullPrefix;
                ParentReferencePrefix = folderDetails.FullReferencePrefix;

                // Every inherit flag starts true, so without user changes the posted request asks
                // to inherit keywords, intents and both prefixes.
                InheritIntents = true;
                InheritKeywords = true;
                InheritPrefix = true;
                InheritReferencePrefix = true;

                // The collection changes are queued through the dispatcher provider at Normal
                // priority. Clearing first makes a repeated Initialise replace the entries rather
                // than append to them.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    NumberingSystems.Clear();
                    FolderTypes.Clear();

                    var inheritFromParent = string.Empty;
                    // The translated caption is written into inheritFromParent through the ref
                    // argument and reused for both inherit entries.
                    Bim.Tools.Managed.StringTranslatorCs.StaticTranslateString("Inherit from parent", ref inheritFromParent);

                    // Id -1 marks the inherit choice; NextImpl sends the same -1 when nothing is
                    // selected.
                    NumberingSystems.Add(new BasicFolderDetailsNumberingSystemViewModel { Id = -1, Name = inheritFromParent });
                    foreach (var numberingSystem in folderDetails.NumberingSystems)
                    {
                        NumberingSystems.Add(new BasicFolderDetailsNumberingSystemViewModel
                        {
                            Id = numberingSystem.Id,
                            Name = numberingSystem.Name
                        });
                    }

                    FolderTypes.Add(new BasicFolderDetailsFolderTypeViewModel { Id = -1, Name = inheritFromParent });
                    // The groups are flattened into one list, and each entry keeps its source
                    // group in FolderTypeGroup. For example, two groups holding 2 and 3 types give
                    // 1 + 5 = 6 entries.
                    foreach (var folderTypeGroup in folderDetails.FolderTypeGroups)
                    {
                        foreach (var folderType in folderTypeGroup.FolderTypes)
                        {
                            FolderTypes.Add(new BasicFolderDetailsFolderTypeViewModel
                            {
                                Id = folderType.Id,
                                Name = folderType.Name,
                                FolderTypeGroup = folderTypeGroup
                            });
                        }
                    }
                },
                System.Windows.Threading.DispatcherPriority.Normal,
                _input.CancellationToken);
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Init Failed");
                Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Posts the edited values for the first item. A null Description is sent as an empty
        /// string, and a missing folder type or numbering system selection is sent as -1. Name and
        /// the prefixes pass through unchanged.
        /// </summary>
        async Task NextImpl()
        {
            OperationStarted();

            try
            {
                await _ioc.BasicFolderDetailsActionPostUow(
                    new BasicFolderDetailsActionPostUowInput(
                        ActionInformation,
                        Items.First(),
                        Name,
                        Description ?? string.Empty,
                        Prefix,
                        ReferencePrefix,
                        SelectedFolderType?.Id ?? -1,
                        SelectedNumberingSystem?.Id ?? -1,
                        InheritKeywords,
                        InheritIntents,
                        InheritPrefix,
                        InheritReferencePrefix,
                        _input.Connection,
                        _input.CancellationToken)).Run();
            }
            catch (WebApiFaultException<Application.FolderNameInUseFault>)
            {
                // Only the service's FolderNameInUseFault is handled here: the user gets a warning
                // dialog with a single default OK button, and NextImpl then returns normally. Any
                // other exception propagates after OperationEnded runs.
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        var titleString = "Duplicate Folder Name";
                        var messageString = "Folder name already exists";

                        IList<AvailableButton> buttons = new[] { new AvailableButton(MessageBoxReturn.OK, isDefault: true) };

                        var viewmodel = _ioc.CreateMessageBoxViewModel(
                            new MessageBoxViewModelInput(titleString, messageString, buttons, false, false, new WarningStatus(), string.Empty));

                        // The dialog is built and shown inside the dispatcher callback, with this
                        // view model passed to ShowDialog.
                        _ioc.ViewMediator.ShowDialog(this, _ioc.CreateMessageBoxView(new MessageBoxViewInput(viewmodel)));
                    },
                    System.Windows.Threading.DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Requires a name with at least one non-whitespace character and an IsSelected item in
        /// each list. For example, a name of "  " keeps Next disabled.
        /// </summary>
        bool IsDataValid()
        {
            return
                string.IsNullOrWhiteSpace(Name) == false &&
                FolderTypes.Any(i => i.IsSelected) &&
                NumberingSystems.Any(i => i.IsSelected);
        }
    }

    /// <summary>
    /// A list item for one folder type or for the id -1 inherit entry. Changes to Name and
    /// IsSelected raise property change notifications.
    /// </summary>
    public class BasicFolderDetailsFolderTypeViewModel : AbstractViewModel
    {
        string _name;
        bool _isSelected;

        /// <summary>
        /// Null for the inherit entry; for types that come from the service it is set to the owning
        /// group.
        /// </summary>
        public Application.FolderTypeGroupDto FolderTypeGroup { get; set; }

        public long Id { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }

    /// <summary>
    /// A list item for one numbering system or for the id -1 inherit entry. Unlike folder types, it
    /// carries no group.
    /// </summary>
    public class BasicFolderDetailsNumberingSystemViewModel : AbstractViewModel
    {
        string _name;
        bool _isSelected;

        public long Id { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
