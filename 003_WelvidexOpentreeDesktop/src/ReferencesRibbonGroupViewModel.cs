/*
 * Shows the references of the first document selected in one view and lets the user detach one of
 * them. Row selection messages for the view id trigger a fetch of that document's references, and
 * the fetched references replace the References collection through the dispatcher. Detach uses the
 * stored selection and SelectedReference, then removes that reference from the collection. Both
 * paths wrap their work in OperationStarted and OperationEnded.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    class ReferencesRibbonGroupViewModel : AbstractViewModel, IReferencesRibbonGroupViewModel
    {
        private readonly IReferencedByRibbonGroupViewModelAggregateService _ioc;

        private readonly ReferencesRibbonGroupViewModelInput _input;

        /// <summary>
        /// This stays null until the first selection message arrives. Detach's can-execute checks
        /// it with a null-conditional before the command body reads it.
        /// </summary>
        private IList<IDocumentRowItemViewModel> _selectedDocuments;

        public IRibbonGroupHeaderViewModel Header
        {
            get => new ReferencesRibbonGroupHeaderViewModel();
        }

        public ObservableCollection<Application.DocumentReferenceDto> References { get; set; } = new ObservableCollection<Application.DocumentReferenceDto>();

        public Application.DocumentReferenceDto SelectedReference { get; set; }

        private bool _isEnabled = true;

        public bool Enabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        public ICommand Detach { get; }

        public ICommand LocateDocument { get; }

        public ReferencesRibbonGroupViewModel(ReferencesRibbonGroupViewModelInput input, IReferencedByRibbonGroupViewModelAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            _input = input ?? throw new ArgumentNullException(nameof(input));

            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, async n =>
            {
                OperationStarted();

                try
                {
                    // Rows in the selection that are not documents are dropped, and only the first
                    // remaining document is used below.
                    _selectedDocuments = n.RowItems.OfType<IDocumentRowItemViewModel>().ToList();

                    var selectedRow = _selectedDocuments.FirstOrDefault();

                    if (selectedRow == null)
                    {
                        // With no document selected, References keeps whatever list it showed
                        // before.
                        return;
                    }

                    var document = await _ioc.GetDocumentReferencesUow(new GetDocumentReferencesUowInput(selectedRow.InstanceId, selectedRow.Id, _input.Connection, _input.CancellationToken)).Run();

                    // The list is cleared first, then document references are added before
                    // template references, so it holds exactly the latest fetch.
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        References.Clear();

                        foreach (var reference in document.DocumentReferences)
                        {
                            References.Add(reference);
                        }

                        foreach (var reference in document.TemplateReferences)
                        {
                            References.Add(reference);
                        }
                    }, cancellationToken: _input.CancellationToken);
                }
                finally
                {
                    // This sits in finally, so an early return or a failed fetch still ends the
                    // operation.
                    OperationEnded();
                }
            });

            Detach = new RelayCommand(async o =>
            {
                OperationStarted();

                try
                {
                    var selectedRow = _selectedDocuments.FirstOrDefault();

                    if (selectedRow == null)
                    {
                        return;
                    }

                    // The detach runs first, and the local list is updated only once that call
                    // completes without throwing.
                    await _ioc.DetachDocumentReferenceUow(new DetachDocumentReferenceUowInput(selectedRow.InstanceId, selectedRow.Id, SelectedReference.Id, _input.Connection, _input.CancellationToken)).Run();

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        return References.Remove(SelectedReference);
                    }, cancellationToken: _input.CancellationToken);
                }
                finally
                {
                    OperationEnded();
                }
            }, o =>
            {
                // Enabled only when at least one document is selected and a reference is chosen. A
                // null selection list counts as no selection.
                return _selectedDocuments?.FirstOrDefault() != null && SelectedReference != null;
            });

            LocateDocument = new RelayCommand(o =>
            {
            }, o =>
            {
                // This is never executable, so the command never reaches its empty action.
                return false;
            });
        }     
    }
}
