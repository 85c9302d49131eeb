/*
 * Drives the select-copy-keyword-values step of an action. On initialise or refresh it fetches the
 * keyword groups and source document for the first task item and builds a keywords view model from
 * them. On next it checks that every mandatory keyword has a value before posting the keywords
 * back. Both operations bracket their work with OperationStarted and OperationEnded, and both
 * commands are enabled only while IsBusy is false. When mandatory values are missing, a warning
 * dialog is shown and nothing is posted.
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
    /// The key lets this view model be resolved by the action identifier string.
    /// </summary>
    [IocType(Key = "SelectCopyKeywordValuesActionIdentifier")]
    class SelectCopyKeywordValuesActionViewModel : AbstractViewModel, ISelectCopyKeywordValuesActionViewModel
    {
        readonly ISelectCopyKeywordValuesActionViewModelAggregateService _ioc;
        readonly ActionViewModelInput          _input;

        /// <summary>
        /// Replaced as a whole on each refresh. The setter raises a property change so bound views
        /// pick up the new instance.
        /// </summary>
        IKeywordsViewModel _keywords;

#region Properties

        public bool AllowAutoselect => true ;

        /// <summary>
        /// Refresh and next only ever use the first item of Items, which matches this flag.
        /// </summary>
        public bool SupportsMultiple => false ;

        public ActionInformation ActionInformation => this._input.ActionInformation ;

        public IList<ActionTaskItem> Items => this._input.Items;

        /// <summary>
        /// Not the last step, unlike the numbering step.
        /// </summary>
        public bool IsFinalAction => false;

        public PasteSourceDocumentDto SourceDocument { get; set; }

        public IKeywordsViewModel Keywords
        {
            get
            => _keywords;
            set
            {
                _keywords = value;
                OnPropertyChanged();
            }
        }

        public ICommand Refresh { get ; }
        public ICommand Back    { get ; }
        public ICommand Next    { get ; }

#endregion

        public SelectCopyKeywordValuesActionViewModel(ISelectCopyKeywordValuesActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Both commands run async work from the relay command, and their can-execute checks
            // hold them off while IsBusy is true.
            Next           = new RelayCommand(async o => await NextImpl(),          o => !IsBusy);
            Refresh        = new RelayCommand(async o => await this.RefreshImpl(),  o => !IsBusy);
        }

        /// <summary>
        /// The initial load is the same as a refresh.
        /// </summary>
        public async Task Initialise()
        {
            await this.RefreshImpl();
        }

        async Task RefreshImpl()
        {
            OperationStarted();

            try
            {
                // Items.First() throws InvalidOperationException if the input list is empty; the
                // catch below logs that and rethrows it.
                SelectCopyKeywordValuesActionGetResponse getSelectKeywordValuesResponse = await this._ioc.GetSelectCopyKeywordValuesUow(new GetSelectCopyKeywordValuesUowInput ( this.ActionInformation, this._input.Items.First(), this._input.Connection, this._input.CancellationToken )).Run();
                this.SourceDocument = getSelectKeywordValuesResponse.SourceDocument;

                // The keywords view model is created through the dispatcher at normal priority
                // with the input's token. It is initialised after that call returns.
                this.Keywords = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(getSelectKeywordValuesResponse.KeywordGroups, new KeywordUpdateCallback(), this._input.CancellationToken)),
                                                                           System.Windows.Threading.DispatcherPriority.Normal,
                                                                           this._input.CancellationToken );

                await this.Keywords.Initialise();
            }
            catch (Exception ex)
            {
                // Logs a warning that names this instance and then the full exception text, and
                // rethrows so the caller still sees the failure.
                Serilog.Log.Warning($"{this}: Refresh failed");
                Serilog.Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                // Runs on success and on failure, so OperationEnded always pairs with
                // OperationStarted.
                OperationEnded();
            }
        }

        async Task NextImpl()
        {
            OperationStarted();

            try
            {
                // The mandatory check runs against the keywords view model built by the last
                // refresh.
                if (!this.Keywords.AllMandatorySet())
                {
                    // The message box is built and shown through the dispatcher, with a single
                    // default OK button and a warning status.
                    await this._dispatcherProvider.InvokeAsync(() =>
                                                               {
                                                                   string title   = "Required keyword values are not set";
                                                                   string message = "Please review the required keywords and provide values";

                                                                   IMessageBoxViewModel messageBox = this._ioc.CreateMessageBoxViewModel(new MessageBoxViewModelInput(title,
                                                                                                                                                                     message,
                                                                                                                                                                     new AvailableButton[] { new AvailableButton(MessageBoxReturn.Ok, true) },
                                                                                                                                                                     false,
                                                                                                                                                                     false,
                                                                                                                                                                     new WarningStatus(),
                                                                                                                                                                     string.Empty));
                                                                   this._ioc.ViewMediator.ShowDialog(this, this._ioc.CreateMessageBoxView(new MessageBoxViewInput(messageBox)));
                                                               },
                                                               System.Windows.Threading.DispatcherPriority.Normal,
                                                               this._input.CancellationToken);
                    // Returning here skips the post, so the step stays where it is until the
                    // required values are filled in. The finally block still ends the operation.
                    return;
                }

                // The whole keywords view model is passed to the post unit of work, together with
                // the first item.
                await this._ioc.PostSelectCopyKeywordValuesUow(new PostSelectCopyKeywordValuesUowInput ( this.ActionInformation,
                                                                                                         this._input.Items.First(),
                                                                                                         this.Keywords,
                                                                                                         this._input.Connection,
                                                                                                         this._input.CancellationToken )).Run();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning($"{this}: Next failed");
                Serilog.Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
