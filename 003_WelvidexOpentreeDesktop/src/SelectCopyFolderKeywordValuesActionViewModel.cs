/*
 * Shows and submits keyword values for the folder being copied. RefreshImpl fetches the keyword
 * groups through the get unit of work. On the dispatcher it replaces Keywords with a newly created
 * and initialised keywords view model. NextImpl checks that all mandatory keywords are set: if
 * not, it shows a warning dialog and stops; if so, it posts the values through the post unit of
 * work. Both paths log failures and rethrow them.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "SelectCopyFolderKeywordValuesActionIdentifier")]
    internal class SelectCopyFolderKeywordValuesActionViewModel : AbstractViewModel, ISelectCopyFolderKeywordValuesActionViewModel
    {
        private readonly ISelectCopyFolderKeywordValuesActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
        /// <summary>
        /// Replaced as a whole on each refresh, not updated in place, so bindings see a property
        /// change.
        /// </summary>
        private IKeywordsViewModel _keywords;

        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;
        public bool IsFinalAction => false;

        public IKeywordsViewModel Keywords
        {
            get => _keywords;
            set
            {
                _keywords = value;
                OnPropertyChanged();
            }
        }

        public ICommand Refresh { get; }
        public ICommand Back { get; }
        public ICommand Next { get; }

        public SelectCopyFolderKeywordValuesActionViewModel(ISelectCopyFolderKeywordValuesActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Both commands are disabled while an operation is running, so a refresh and a post do
            // not overlap through these commands.
            Next = new RelayCommand(async o => await NextImpl(), o => !IsBusy);
            Refresh = new RelayCommand(async o => await RefreshImpl(), o => !IsBusy);
        }

        /// <summary>
        /// Initial load and the Refresh command share one path.
        /// </summary>
        public async Task Initialise()
        {
            await RefreshImpl();
        }

        private async Task RefreshImpl()
        {
            OperationStarted();
            try
            {
                // Only the first task item is queried, because SupportsMultiple is false.
                var getSelectKeywordValuesResponse = await _ioc.GetSelectCopyFolderKeywordValuesUow(new GetSelectCopyFolderKeywordValuesUowInput(ActionInformation, Items.First(), 
                    _input.Connection, _input.CancellationToken)).Run();
                
                // The new keywords view model is created and initialised on the dispatcher,
                // because it becomes a bound property.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // KeywordGroups from the response seed the view model, with a new callback and
                    // the input's cancellation token.
                    Keywords = _ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(getSelectKeywordValuesResponse.KeywordGroups, new KeywordUpdateCallback(), _input.CancellationToken));
                    Keywords.Initialise();
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                // The failure is logged and rethrown, so Initialise also fails; the finally block
                // still ends the operation.
                Log.Warning($"{this}: Refresh Failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                // Mandatory keywords are checked on the client before any post is made.
                if (!Keywords.AllMandatorySet())
                {
                    // The warning dialog is built and shown on the dispatcher with a single OK
                    // button.
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        var buttons = new[]
                        {
                            new AvailableButton(MessageBoxReturn.Ok, true)
                        };

                        var header = "Required keyword values are not set";
                        var message = "Please review the required keywords and provide values";
                        var messageBox = _ioc.CreateMessageBoxViewModel(new MessageBoxViewModelInput(header, message, buttons, false, false, new WarningStatus(), string.Empty));
                        _ioc.ViewMediator.ShowDialog(this, _ioc.CreateMessageBoxView(new MessageBoxViewInput(messageBox)));
                    }, DispatcherPriority.Normal, _input.CancellationToken);
                    
                    // Returning here skips the post; the finally block still ends the operation,
                    // so Next becomes usable again.
                    return;
                }

                // The whole keywords view model is passed to the post unit of work, which converts
                // it into DTOs.
                await _ioc.PostSelectCopyFolderKeywordValuesUow(new PostSelectCopyFolderKeywordValuesUowInput(ActionInformation, Items.First(), 
                    Keywords, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Next Failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
