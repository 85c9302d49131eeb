/*
 * Drives the action step in which the user fills in document keyword values for a single task
 * item. Initialise and the Refresh command both run RefreshImpl, which fetches keyword groups for
 * the first item and builds and initialises a keywords view model from them. The Next command runs
 * NextImpl, which stops with a warning dialog while mandatory keywords are unset and otherwise
 * posts the current Keywords for the same first item. Each operation is wrapped in
 * OperationStarted and OperationEnded.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    using Serilog;

    [IocType(Key = "SelectDocumentKeywordValuesActionIdentifier")]
    class SelectDocumentKeywordValuesActionViewModel : AbstractViewModel, ISelectDocumentKeywordValuesActionViewModel
    {
        private readonly ISelectDocumentKeywordValuesActionViewModelAggregateService _ioc;

        private readonly ActionViewModelInput _input;

        private IKeywordsViewModel _keywords;

        public SelectDocumentKeywordValuesActionViewModel(ISelectDocumentKeywordValuesActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Both commands share the !IsBusy check, so while IsBusy is true neither Next nor
            // Refresh can execute.
            this.Next = new RelayCommand(async o => await this.NextImpl(), p => !this.IsBusy);
            this.Refresh = new RelayCommand(async o => await this.RefreshImpl(), p => !this.IsBusy);
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => this._input.Items;

        public bool IsFinalAction => false;

        /// <summary>
        /// Setting Keywords raises PropertyChanged so bound views switch to the new instance; each
        /// refresh assigns a fresh view model instead of updating the old one.
        /// </summary>
        public IKeywordsViewModel Keywords
        {
            get
            {
                return this._keywords;
            }

            set
            {
                this._keywords = value;
                this.OnPropertyChanged(nameof(Keywords));
            }
        }

        public ICommand Refresh { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public async Task Initialise()
        {
            await this.RefreshImpl();
        }

        private async Task RefreshImpl()
        {
            this.OperationStarted();
            try
            {
                // Items.First() throws when the item list is empty, and only the first item is
                // ever used.
                var response = await this._ioc.GetSelectDocumentKeywordValuesUow.Invoke(
                                   new GetSelectDocumentKeywordValuesUowInput(
                                       this.ActionInformation,
                                       this.Items.First(),
                                       this._input.Connection,
                                       this._input.CancellationToken)).Run();

                // The keywords view model is created through the dispatcher provider at Normal
                // priority, from the response's KeywordGroups and a new KeywordUpdateCallback.
                this.Keywords = await this._dispatcherProvider.InvokeAsync(
                                    () => this._ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(response.KeywordGroups, new KeywordUpdateCallback(), this._input.CancellationToken)),
                                    System.Windows.Threading.DispatcherPriority.Normal,
                                    this._input.CancellationToken);

                // It is initialised after the assignment, so Keywords already refers to the new
                // instance while it initialises.
                await this.Keywords.Initialise();
            }
            catch (Exception e)
            {
                // Failures are logged as a warning plus the full exception text and then rethrown,
                // so Initialise's caller sees them; the finally block still ends the operation.
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                this.OperationEnded();
            }
        }

        private async Task NextImpl()
        {
            this.OperationStarted();
            try
            {
                // NextImpl proceeds only when the keywords view model reports every mandatory
                // keyword as set.
                if (!this.Keywords.AllMandatorySet())
                {
                    await this._dispatcherProvider.InvokeAsync(
                        () =>
                            {
                                const string title = "Required keyword values are not set";
                                const string messageText = "Please review the required keywords and provide values";
                                // The warning dialog offers a single Ok button and is shown
                                // through the view mediator with this view model as its first
                                // argument.
                                var vm = this._ioc.CreateMessageBoxViewModel(
                                             new MessageBoxViewModelInput(
                                                 title,
                                                 messageText,
                                                 new[] { new AvailableButton(MessageBoxReturn.Ok, true) },
                                                 false,
                                                 false,
                                                 new WarningStatus(),
                                                 string.Empty));
                                this._ioc.ViewMediator.ShowDialog(this, this._ioc.CreateMessageBoxView(new MessageBoxViewInput(vm)));
                            },
                        System.Windows.Threading.DispatcherPriority.Normal,
                        this._input.CancellationToken);
                    // Returning here skips the post entirely, and the finally block still calls
                    // OperationEnded.
                    return;
                }

                // The whole Keywords view model, not a list extracted from it, goes into the post
                // input.
                await this._ioc.PostSelectDocumentKeywordValuesUow.Invoke(
                    new PostSelectDocumentKeywordValuesUowInput(
                        this.ActionInformation,
                        this.Items.First(),
                        this.Keywords,
                        this._input.Connection,
                        this._input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Next failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                this.OperationEnded();
            }
        }
    }
}
