/*
 * Backs an application-owned side panel that lists and edits one document's keywords. The input
 * type fixes the view id, the starting instance and document ids, the connection and a token.
 * Initialise loads keywords for the input's document. After that, each row selection containing a
 * document reloads the panel for the first document row. Each load fetches keyword groups through
 * GetDocumentKeywordsUow and builds a keywords view model whose update, add and delete callbacks
 * forward to this class. The Close command ends the panel by sending a completion message on the
 * view's channel.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Welvidex.Opentree.WebApi;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class ViewDocumentKeywordsViewModelInput
    {
        public Guid ViewId { get; }

        public long InstanceId { get; }

        public long DocumentId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public ViewDocumentKeywordsViewModelInput(Guid viewId, long instanceId, long documentId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id throws ArgumentNullException naming viewId, and a null connection
            // throws too; the ids themselves are not checked.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            InstanceId = instanceId;
            DocumentId = documentId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }


    [IocType]
    internal partial class ViewDocumentKeywordsViewModel : AbstractViewModel, IViewDocumentKeywordsViewModel
    {
        #region Fields

        private readonly IViewDocumentKeywordsViewModelAggregateService _ioc;
        private readonly ViewDocumentKeywordsViewModelInput _input;

        private IKeywordsViewModel _keywords;
        #endregion

        #region Properties

        /// <summary>
        /// Application ownership, unlike the details panel, which is owned by the side panel.
        /// </summary>
        public SidePanelOwnership Ownership => SidePanelOwnership.Application;

        public ISidePanelIdentifier PanelIdentifier => new KeywordsSidePanelIdentifier();

        public long InstanceId => _input.InstanceId;

        public long DocumentId => _input.DocumentId;

        public IKeywordsViewModel Keywords
        {
            get => _keywords;
            private set
            {
                _keywords = value;
                OnPropertyChanged(nameof(Keywords));
            }
        }

        public ICommand Close { get; }

        #endregion

        #region Constructor

        public ViewDocumentKeywordsViewModel(IViewDocumentKeywordsViewModelAggregateService ioc, ViewDocumentKeywordsViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // A selection with no document row returns early and leaves the current keywords
            // shown; loads are not numbered, so whichever finishes last sets Keywords.
            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, async n =>
            {
                var doc = n.RowItems.OfType<IDocumentRowItemViewModel>().FirstOrDefault();
                if (doc == null)
                {
                    return;
                }
                await ShowDocumentKeywords(doc.InstanceId, doc.Id);
            });

            // Close announces completion for this view; it can run only while IsBusy is false.
            Close = new RelayCommand(o => _ioc.ApplicationMessenger.Send(new SidePanelTaskCompleteMessage(this), _input.ViewId), o => !IsBusy);
        }
        #endregion

        public async Task Initialise()
        {
            // Uses the ids fixed in the input, not the current selection.
            await ShowDocumentKeywords(_input.InstanceId, _input.DocumentId);
        }

        private async Task ShowDocumentKeywords(long instanceId, long documentId)
        {
            OperationStarted();
            try
            {
                // There is no catch in this method, so a fetch failure propagates to Initialise or
                // to the message handler after OperationEnded has run.
                var documentKeywords = await _ioc.GetKeywordsUow(new GetDocumentKeywordsUowInput(instanceId, documentId, _input.Connection, _input.CancellationToken)).Run();

                // Each callback awaits this class's matching method, so keyword edits flow back
                // here.
                Keywords = _ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(documentKeywords.KeywordGroups, new KeywordUpdateCallback()
                {
                    ValueUpdated = async o => await ValueUpdated(o),
                    ValueAdded = async o => await ValueAdded(o),
                    ValueDeleted = async o => await ValueDeleted(o)
                }, _input.CancellationToken));

                Keywords.Initialise();
            }
            finally
            {
                OperationEnded();
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes this instance's registrations so that selection messages stop reaching
                // it once it is disposed.
                _ioc.ApplicationMessenger.Unregister(this);
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #endregion
    }
}
