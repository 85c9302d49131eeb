/*
 * Drives the final select-copy-numbering step of an action. Initialise fetches the numbering
 * response for the first task item and keeps its source document. Through the dispatcher, it then
 * builds and initialises a numbering view model from the response's formats and its required and
 * issued values. Next posts that view model's freetypes, sequences and versions through the post
 * unit of work. Both methods bracket their work with OperationStarted and OperationEnded.
 */
using Autofac.Extras.Bootstrap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Resolved by the action identifier key.
    /// </summary>
    [IocType(Key = "SelectCopyNumberingActionIdentifier")]
    class SelectCopyNumberingActionViewModel : AbstractViewModel, ISelectCopyNumberingActionViewModel
    {
        readonly ISelectCopyNumberingActionViewModelAggregateService _ioc;
        readonly ActionViewModelInput          _input;
        INumberingViewModel _numbering;

#region Properties

        public bool AllowAutoselect => true ;

        public bool SupportsMultiple => false ;

        public ActionInformation ActionInformation => this._input.ActionInformation ;

        public IList<ActionTaskItem> Items => this._input.Items;

        /// <summary>
        /// Marks this as the last step of the action.
        /// </summary>
        public bool IsFinalAction => true;

        public PasteSourceDocumentDto SourceDocument { get; set; }

        public INumberingViewModel Numbering
        {
            get 
            => this._numbering;
            set
            {
                this._numbering = value;
                OnPropertyChanged();
            }
        }

        public ICommand Back { get ; }

        public ICommand Next { get ; }

#endregion

        public SelectCopyNumberingActionViewModel(ISelectCopyNumberingActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next is enabled only when the view model is not busy, a numbering view model exists
            // and it reports itself valid. It therefore stays disabled until Initialise has built
            // one.
            Next = new RelayCommand(async o => await NextImpl(), o => !IsBusy && (Numbering != null && Numbering.IsValid));
        }

        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                // Items.First() throws InvalidOperationException on an empty list; the catch below
                // logs that and rethrows it.
                SelectCopyNumberingActionGetResponse getNumberingActionResponse = await _ioc.GetSelectCopyNumberingActionUow(new GetSelectCopyNumberingActionUowInput ( this.ActionInformation, this.Items.First(), this._input.Connection, this._input.CancellationToken )).Run();
                this.SourceDocument = getNumberingActionResponse.SourceDocument;

                await this._dispatcherProvider.InvokeAsync(() =>
                {
                    // The first constructor argument is passed as false. The response's filename
                    // and name formats, required freetypes, versions and sequences, and issued
                    // sequences are handed over as received.
                    this.Numbering = this._ioc.CreateNumberingViewModel(new NumberingViewModelInput(false, getNumberingActionResponse.FilenameFormat, getNumberingActionResponse.NameFormat, getNumberingActionResponse.RequiredFreetypes, getNumberingActionResponse.RequiredVersions, getNumberingActionResponse.RequiredSequences, getNumberingActionResponse.IssuedSequences));
                    this.Numbering.Initialise();
                }, System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken );
            }
            catch (Exception ex)
            {
                // Logs which instance failed and the full exception, then rethrows.
                Serilog.Log.Warning($"{this}: Init failed");
                Serilog.Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// There is no catch here, unlike Initialise, so failures reach the caller without being
        /// logged here. The finally block still calls OperationEnded.
        /// </summary>
        async Task NextImpl()
        {
            OperationStarted();

            try
            {
                // The three lists are passed as the numbering view model holds them. The post unit
                // of work turns them into dictionaries keyed by format tag, so the tags must be
                // distinct.
                await this._ioc.PostSelectCopyNumberingActionUow(new PostSelectCopyNumberingActionUowInput ( this.ActionInformation,
                                                                                                             this.Items.First(),
                                                                                                             this.Numbering.Freetypes,
                                                                                                             this.Numbering.Sequences,
                                                                                                             this.Numbering.Versions,
                                                                                                             this._input.Connection,
                                                                                                             this._input.CancellationToken
                                                                                                           )).Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
