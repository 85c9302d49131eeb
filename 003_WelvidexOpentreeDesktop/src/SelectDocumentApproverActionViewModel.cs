/*
 * Lets the user pick one or more approvers for a document task and submits the choice.
 * ApproverViewModel wraps one candidate with a Selected flag.
 * SelectDocumentApproverActionViewModel loads the candidates for the first task item in Initialise
 * and lists them in Approvers. Its Next command then posts the ids of the selected candidates
 * through the post unit of work. Changing Selected prompts WPF to re-query command state, which is
 * what enables or disables Next.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// A UI model for an approver item
    /// </summary>
    public class ApproverViewModel : AbstractViewModel
    {
        private bool _selected;

        #region Public properties
        /// <summary>
        /// The approver id
        /// </summary>
        public long Id { get; }

        /// <summary>
        /// The approver display name
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Indicates if this approver has been selected by the user
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set 
            { 
                _selected = value;
                OnPropertyChanged();
                // Makes WPF re-evaluate CanExecute for all commands. Next becomes enabled as soon
                // as any approver is ticked and disabled again when the last tick is cleared.
                CommandManager.InvalidateRequerySuggested();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Id and DisplayName are fixed at construction, and a new instance starts unselected.
        /// </summary>
        public ApproverViewModel(long id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }
        #endregion
    }

    [IocType(Key = "SelectDocumentApproverActionIdentifier")]
    internal class SelectDocumentApproverActionViewModel : AbstractViewModel, ISelectDocumentApproverActionViewModel
    {
        #region Fields
        private readonly ISelectDocumentApproverActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
        /// <summary>
        /// Backing field for IsEmpty; it is set true when a refresh returns no approvers.
        /// </summary>
        private bool _isEmpty;
        #endregion

        #region Constructors
        public SelectDocumentApproverActionViewModel(
            ISelectDocumentApproverActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Sends the ids of selected approvers in list order. With approvers 10 (selected), 11
            // and 12 (selected), the request carries [10, 12]. CanExecute requires no running
            // operation and at least one selected approver. OperationEnded runs even if the post
            // throws.
            Next = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var selectedApproverIds = Approvers.Where(i => i.Selected).Select(i => i.Id).ToList();

                    await _ioc.PostSelectDocumentApproverActionUow(
                        new PostSelectDocumentApproverActionUowInput(
                            ActionInformation,
                            _input.Items.First(),
                            selectedApproverIds,
                            _input.Connection,
                            _input.CancellationToken)).Run();
                    IsEmpty = Approvers.Count == 0;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && Approvers.Where(i => i.Selected).Any());
        }
        #endregion

        #region Delegated Properties
        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        /// <summary>
        /// Refresh and Next use only the first item, so Items must hold at least one entry; First
        /// throws on an empty list.
        /// </summary>
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => true;

        /// <summary>
        /// Indicates if there's nothing to display (there is no approver in any of the accessible documents)
        /// </summary>
        public bool IsEmpty
        {
            get { return _isEmpty; }
            set 
            { 
                _isEmpty = value;
                OnPropertyChanged();
            }
        }

        public IList<ApproverViewModel> Approvers { get; } = new ObservableCollection<ApproverViewModel>();
        #endregion

        #region Commands
        public ICommand Back { get; }

        public ICommand Next { get; }
        #endregion

        #region Public Methods
        public async Task Initialise()
        {
            await RefreshImpl();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Fetches the candidates first, then replaces the Approvers contents on the dispatcher
        /// thread, so selections are lost on every refresh. Zero users leave Approvers empty and
        /// set IsEmpty to true. Failures are logged and rethrown, and the busy state is always
        /// cleared.
        /// </summary>
        private async Task RefreshImpl()
        {
            OperationStarted();
            try
            {
                var getSelectDocumentApproverResponse = await _ioc.GetSelectDocumentApproverActionUow(
                    new GetSelectDocumentApproverActionUowInput(
                        ActionInformation,
                        _input.Items.First(),
                        _input.Connection,
                        _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Approvers.Clear();
                    foreach (var item in getSelectDocumentApproverResponse.Users)
                    {
                        Approvers.Add(new ApproverViewModel(item.UserId, item.DisplayName));
                    }
                    IsEmpty = Approvers.Count == 0;
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }
        #endregion
    }
}
