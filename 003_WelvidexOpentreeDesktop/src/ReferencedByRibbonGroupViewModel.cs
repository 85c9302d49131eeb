/*
 * Shows which references point at the selected document and lets the user detach one. A row
 * selection message for the view stores the selected document rows, loads references for the first
 * of them through a unit of work, and replaces ReferencedBy on the dispatcher. Detach runs a
 * detach unit of work for SelectedReference against that first document, then removes the entry
 * from the list. Both paths bracket their work with OperationStarted and OperationEnded.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.Desktop.Common;
using Autofac.Extras.Bootstrap;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Microsoft.AspNetCore.SignalR.Client;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class ReferencedByRibbonGroupViewModel : AbstractViewModel, IReferencedByRibbonGroupViewModel
    {
        public ObservableCollection<DocumentReferenceDto> ReferencedBy { get; } = new ObservableCollection<DocumentReferenceDto>();

        /// <summary>
        /// Each read builds a new header instance.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new ReferencedByRibbonGroupHeaderViewModel();

        private bool _isEnabled = true;
        public bool Enabled 
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public DocumentReferenceDto SelectedReference { get; set; }

        public ICommand Detach { get; }

        public ICommand LocateDocument { get; }

        private readonly IReferencedByRibbonGroupViewModelAggregateService _ioc;

        private readonly ReferencedByRibbonGroupViewModelInput _input;

        /// <summary>
        /// Set by the selection handler and read by Detach. It stays null until the first selection
        /// message arrives, which the Detach can-execute check allows for.
        /// </summary>
        private IList<IDocumentRowItemViewModel> _selectedDocuments;

        public ReferencedByRibbonGroupViewModel(
            ReferencedByRibbonGroupViewModelInput input,
            IReferencedByRibbonGroupViewModelAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _ioc.ApplicationMessenger.Register(this, input.ViewId, true, async (RowSelectionChangedMessage n) =>
            {
                OperationStarted();

                try
                {
                    _selectedDocuments = n.RowItems.OfType<IDocumentRowItemViewModel>().ToList();

                    var selectedDocument = _selectedDocuments.FirstOrDefault();
                    // With no document rows selected the list keeps its previous entries, and the
                    // finally block still calls OperationEnded.
                    if (selectedDocument == null) return;

                    var response = await _ioc.GetDocumentReferencesUow(
                        new GetDocumentReferencesUowInput(
                            selectedDocument.InstanceId, selectedDocument.Id,
                            _input.Connection, _input.CancellationToken))
                        .Run();

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        // Clearing before adding, on the dispatcher, leaves the bound list showing
                        // only the newest result.
                        ReferencedBy.Clear();
                        foreach (var reference in response.ReferencedBy)
                        {
                            ReferencedBy.Add(reference);
                        }
                    }, cancellationToken: _input.CancellationToken);
                }
                finally
                {
                    OperationEnded();
                }
            });

            // Can run only when a document is selected and a reference is chosen;
            // _selectedDocuments may still be null, hence the null-conditional in the check.
            Detach = new RelayCommand(async o =>
            {
                OperationStarted();

                try
                {
                    var selectedDocument = _selectedDocuments.FirstOrDefault();
                    if (selectedDocument == null) return;
                    
                    // The detach input takes the document's instance id, the selected reference's
                    // id and the document id, in that order.
                    await _ioc.DetachDocumentReferenceUow(
                            new DetachDocumentReferenceUowInput(
                                selectedDocument.InstanceId, SelectedReference.Id, selectedDocument.Id,
                                _input.Connection, _input.CancellationToken))
                        .Run();

                    // The local entry is removed only after the unit of work completes; if Run
                    // throws, the list is left unchanged.
                    await _dispatcherProvider.InvokeAsync(() => ReferencedBy.Remove(SelectedReference),
                        cancellationToken: _input.CancellationToken);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => _selectedDocuments?.FirstOrDefault() != null && SelectedReference != null);

            LocateDocument = new RelayCommand(o => { }, o => false);
        }
    }
}
