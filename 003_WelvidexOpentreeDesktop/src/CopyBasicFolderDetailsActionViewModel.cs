/*
 * Edits the basic details of a folder being copied and sends them back. Initialise loads the
 * details of the first task item through the get unit of work and copies them into the bindable
 * properties. It then rebuilds two selection lists, numbering systems and folder types, and each
 * list starts with an "Inherit from parent" entry whose Id is -1. Next posts the edited values
 * through the post unit of work. Next is only enabled after Initialise has filled a name and a
 * selected entry in each list.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "CopyBasicFolderDetailsActionIdentifier")]
    internal class CopyBasicFolderDetailsActionViewModel : AbstractViewModel, ICopyBasicFolderDetailsActionViewModel
    {
        /// <summary>
        /// Aggregate service that supplies both units of work: the get call in Initialise and the
        /// post call in NextImpl.
        /// </summary>
        private readonly ICopyBasicFolderDetailsActionViewModelAggregateService _ioc;
        /// <summary>
        /// Shared input for every call: action information, task items, connection and cancellation
        /// token.
        /// </summary>
        private readonly ActionViewModelInput _input;
        private string _name;
        private string _description;
        private string _prefix;
        private string _referencePrefix;
        /// <summary>
        /// Full prefix of the parent read from the server; only Initialise writes it, through the
        /// private setter.
        /// </summary>
        private string _parentPrefix;
        private string _parentReferencePrefix;
        private bool _inheritKeywords;
        private bool _inheritIntents;
        private bool _inheritPrefix;
        private bool _inheritReferencePrefix;
        private BasicFolderDetailsFolderTypeViewModel _selectedFolderType;
        private BasicFolderDetailsNumberingSystemViewModel _selectedNumberingSystem;

        public bool AllowAutoselect => true;
        /// <summary>
        /// SupportsMultiple is false, so the get and post calls both work on Items.First() only.
        /// </summary>
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;
        public bool IsFinalAction => true;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged();
            }
        }

        public string Prefix
        {
            get => _prefix;
            set
            {
                _prefix = value;
                OnPropertyChanged();
            }
        }

        public string ReferencePrefix
        {
            get => _referencePrefix;
            set
            {
                _referencePrefix = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private setter: the parent prefixes are display-only values that only Initialise sets
        /// from server data.
        /// </summary>
        public string ParentPrefix
        {
            get => _parentPrefix;
            private set
            {
                _parentPrefix = value;
                OnPropertyChanged();
            }
        }

        public string ParentReferencePrefix
        {
            get => _parentReferencePrefix;
            private set
            {
                _parentReferencePrefix = value;
                OnPropertyChanged();
            }
        }

        public bool InheritKeywords
        {
            get => _inheritKeywords;
            set
            {
                _inheritKeywords = value;
                OnPropertyChanged();
            }
        }

        public bool InheritIntents
        {
            get => _inheritIntents;
            set
            {
                _inheritIntents = value;
                OnPropertyChanged();
            }
        }

        public bool InheritPrefix
        {
            get => _inheritPrefix;
            set
            {
                _inheritPrefix = value;
                OnPropertyChanged();
            }
        }

        public bool InheritReferencePrefix
        {
            get => _inheritReferencePrefix;
            set
            {
                _inheritReferencePrefix = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Its Id is sent by NextImpl; a null selection is sent as -1, the same Id as the inherit
        /// entry.
        /// </summary>
        public BasicFolderDetailsFolderTypeViewModel SelectedFolderType
        {
            get => _selectedFolderType;
            set
            {
                _selectedFolderType = value;
                OnPropertyChanged();
            }
        }

        public BasicFolderDetailsNumberingSystemViewModel SelectedNumberingSystem {
            get => _selectedNumberingSystem;
            set {
                _selectedNumberingSystem = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These collections are created once and only cleared and refilled, so bindings keep the
        /// same instances across repeated Initialise calls.
        /// </summary>
        public ObservableCollection<BasicFolderDetailsNumberingSystemViewModel> NumberingSystems { get; } = new ObservableCollection<BasicFolderDetailsNumberingSystemViewModel>();
        public ObservableCollection<BasicFolderDetailsFolderTypeViewModel> FolderTypes { get; } = new ObservableCollection<BasicFolderDetailsFolderTypeViewModel>();


        public ICommand Back { get; }
        public ICommand Next { get; }

        public CopyBasicFolderDetailsActionViewModel(ICopyBasicFolderDetailsActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Can run only when not busy and IsDataValid passes; a failure in NextImpl is not
            // caught there and flows out of the async lambda.
            Next = new RelayCommand(async o => await NextImpl(), o => !IsBusy && IsDataValid());
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Items.First() throws InvalidOperationException if the input has no items, before
                // any server call is made.
                var folderDetails = await _ioc.CopyBasicFolderDetailsActionGetUow(new CopyBasicFolderDetailsActionGetUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                Name = folderDetails.Name;
                Description = folderDetails.Description;
                // The parent prefix takes the server's FullPrefix, while Prefix takes the folder's
                // own part; the reference prefixes are split the same way.
                ParentPrefix = folderDetails.FullPrefix;
                Prefix = folderDetails.Prefix;
                ParentReferencePrefix = folderDetails.FullReferencePrefix;
                ReferencePrefix = folderDetails.ReferencePrefix;
                InheritIntents = folderDetails.InheritIntents;
                InheritKeywords = folderDetails.InheritKeywords;
                InheritPrefix = folderDetails.InheritPrefix;
                InheritReferencePrefix = folderDetails.InheritReferencePrefix;

                // The collection changes are run through the dispatcher provider because the lists
                // are bound ObservableCollections; the cancellation token can abandon this step.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    NumberingSystems.Clear();
                    FolderTypes.Clear();

                    var parent = string.Empty;
                    // The translated text is written into parent through the ref argument and then
                    // used as the name of both inherit entries.
                    StringTranslatorCs.StaticTranslateString("Inherit from parent", ref parent);

                    // The inherit entry uses Id -1, so the server value -1 selects it. For
                    // example, NumberingSystemId -1 selects this entry, and 7 selects the system
                    // whose Id is 7.
                    var numberingSystemInherit = new BasicFolderDetailsNumberingSystemViewModel
                    {
                        Id = -1,
                        Name = parent,
                        IsSelected = folderDetails.NumberingSystemId == -1,
                    };
                    NumberingSystems.Add(numberingSystemInherit);
                    if (numberingSystemInherit.IsSelected)
                    {
                        SelectedNumberingSystem = numberingSystemInherit;
                    }


                    // If the server's NumberingSystemId matches no entry, nothing is flagged
                    // selected, SelectedNumberingSystem keeps its earlier value and IsDataValid
                    // fails.
                    foreach (var numbering in folderDetails.NumberingSystems)
                    {
                        var numberingSystem = new BasicFolderDetailsNumberingSystemViewModel
                        {
                            Id = numbering.Id,
                            Name = numbering.Name,
                            IsSelected = folderDetails.NumberingSystemId == numbering.Id,
                        };
                        NumberingSystems.Add(numberingSystem);
                        if (numberingSystem.IsSelected)
                        {
                            SelectedNumberingSystem = numberingSystem;
                        }
                    }

                    var folderTypeInherit = new BasicFolderDetailsFolderTypeViewModel
                    {
                        Id = -1,
                        Name = parent,
                        IsSelected = folderDetails.FolderTypeId == -1
                    };
                    FolderTypes.Add(folderTypeInherit);
                    if (folderTypeInherit.IsSelected)
                    {
                        SelectedFolderType = folderTypeInherit;
                    }

                    // Groups are flattened into one list, and each entry keeps a reference to its
                    // group. If two entries share the matching Id, both are flagged and the later
                    // one becomes SelectedFolderType.
                    foreach (var folderTypeGroup in folderDetails.FolderTypeGroups)
                    {
                        foreach (var folderType in folderTypeGroup.FolderTypes)
                        {
                            var folderTypeViewModel = new BasicFolderDetailsFolderTypeViewModel
                            {
                                Id = folderType.Id,
                                Name = folderType.Name,
                                FolderTypeGroup = folderTypeGroup,
                                IsSelected = folderDetails.FolderTypeId == folderType.Id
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
                // The failure is logged as a warning plus the full exception and then rethrown, so
                // the caller sees it; the finally block still ends the operation.
                Log.Warning($"{this}: Init Failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Sends the current field values as they stand. Null selections become -1, and the input's
        /// connection and cancellation token go with them.
        /// </summary>
        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                await _ioc.CopyBasicFolderDetailsActionPostUow(new CopyBasicFolderDetailsActionPostUowInput(ActionInformation, Items.First(),
                    Name, Description, Prefix, ReferencePrefix, SelectedFolderType?.Id ?? -1, SelectedNumberingSystem?.Id ?? -1, InheritKeywords, InheritIntents, InheritPrefix, InheritReferencePrefix,
                    _input.Connection, _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// The checks read the items' IsSelected flags, not the Selected properties. For example,
        /// Name "  " fails, and a folder type list with no flagged entry fails even when a name is
        /// set.
        /// </summary>
        private bool IsDataValid()
        {
            return !string.IsNullOrWhiteSpace(Name) && FolderTypes.Any(i => i.IsSelected) && NumberingSystems.Any(i => i.IsSelected);
        }
    }
}
