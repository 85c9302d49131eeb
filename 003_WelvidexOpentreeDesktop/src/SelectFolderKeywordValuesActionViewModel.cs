/*
 * Action view model that lets the user pick keyword values for a folder task. Initialise and the
 * Refresh command load keyword groups through the get unit of work and build a new keywords view
 * model on the dispatcher. The Next command checks that all mandatory keywords are set, showing a
 * warning dialog if not, and otherwise posts the selection through the post unit of work. Each
 * path brackets its work with OperationStarted and OperationEnded, and both commands are enabled
 * only while IsBusy is false.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "SelectFolderKeywordValuesActionIdentifier")]
    internal sealed class SelectFolderKeywordValuesActionViewModel
        : AbstractViewModel, ISelectFolderKeywordValuesActionViewModel
    {
        private readonly ISelectFolderKeywordValuesActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
        /// <summary>
        /// Stays null until RefreshImpl assigns it on the dispatcher; NextImpl reads it directly,
        /// so a refresh must have finished first.
        /// </summary>
        private IKeywordsViewModel _keywords;

        public SelectFolderKeywordValuesActionViewModel(ISelectFolderKeywordValuesActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            Next = new RelayCommand(async (o) => await NextImpl(), (o) => !IsBusy);
            Refresh = new RelayCommand(async (o) => await RefreshImpl(), (o) => !IsBusy);
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            await RefreshImpl();
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction { get => false; }

        public IKeywordsViewModel Keywords
        {
            get => _keywords;
            set
            {
                // Raises PropertyChanged so bindings pick up each replaced keywords view model.
                _keywords = value;
                OnPropertyChanged();
            }
        }

        public ICommand Refresh { get; }
        public ICommand Back { get; }
        public ICommand Next { get; }

        private async Task RefreshImpl()
        {
            OperationStarted();
            try
            {
                // Only the first item is sent; an empty Items list makes First throw, and that
                // error is logged and rethrown below.
                var getSelectKeywordValuesResponse = await _ioc.GetSelectFolderKeywordValuesUow(new GetSelectFolderKeywordValuesUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Each refresh builds a fresh keywords view model from the response's keyword
                    // groups and initialises it on the dispatcher, replacing any earlier
                    // selections.
                    Keywords = _ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(getSelectKeywordValuesResponse.KeywordGroups, new KeywordUpdateCallback(), _input.CancellationToken));
                    Keywords.Initialise();
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                // Failures are logged and then rethrown with a bare throw, which keeps the stack
                // trace so the caller still sees the original error.
                Serilog.Log.Warning($"{this}: Refresh Failed");
                Serilog.Log.Error(e.ToString());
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
                // If any mandatory keyword lacks a value, a modal warning with a single OK button
                // is shown and nothing is posted.
                if (!Keywords.AllMandatorySet())
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        var message = "Required keyword values are not set";
                        var reason = "Please review the required keywords and provide values";

                        var returnClose = new AvailableButton(MessageBoxReturn.OK, true);
                        var status = new WarningStatus();

                        var messageBox = _ioc.CreateMessageBoxViewModel(new MessageBoxViewModelInput(message, reason, new[] { returnClose }, false, false, status, string.Empty));
                        var view = _ioc.CreateMessageBoxView(new MessageBoxViewInput(messageBox));

                        _ioc.ViewMediator.ShowDialog(this, view);
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                else
                {
                    // The whole keywords view model goes to the post unit of work, which converts
                    // it to DTOs.
                    await _ioc.PostSelectFolderKeywordValuesUow(new PostSelectFolderKeywordValuesUowInput(ActionInformation, Items.First(), Keywords, _input.Connection, _input.CancellationToken)).Run();
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Warning($"{this}: Next Failed");
                Serilog.Log.Error(e.ToString());
                throw;
            }
            finally
            {
                // OperationEnded runs on every path, including the dialog path and rethrown
                // errors.
                OperationEnded();
            }
        }
    }
}
