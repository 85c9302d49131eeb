/*
 * View model for the add-comment step of a task action: it holds the comment text, loads the
 * action through a get unit of work on initialisation, and posts the comment through a post unit
 * when Next runs. Each unit is resolved from the aggregate service with the action information,
 * connection and cancellation token taken from the shared input, then disposed after its single
 * Run.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "AddCommentToTaskActionIdentifier")]
    internal class AddCommentToTaskActionViewModel : AbstractViewModel, IAddCommentToTaskActionViewModel
    {
        private readonly IAddCommentToTaskActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        private string _comment;

        public AddCommentToTaskActionViewModel(
            IAddCommentToTaskActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next posts the Comment value as it stands when the command fires, and can execute
            // only while IsBusy is false; the OperationStarted scope is disposed even if the post
            // throws.
            Next = new RelayCommand(
                async o =>
                {
                    using (OperationStarted())
                    {
                        using var owned = _ioc.PostAddCommentToTaskActionUow(
                            new PostAddCommentToTaskActionUowInput(
                                ActionInformation,
                                Comment,
                                _input.Connection,
                                _input.CancellationToken));

                        await owned.Run(); 
                    }
                },
                o => !IsBusy);
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                // The setter stores any value, including null, and then raises the change
                // notification for Comment.
                OnPropertyChanged(nameof(Comment));
            }
        }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public async Task Initialise()
        {
            await RefreshImpl();
        }

        /// <summary>
        /// Initialise delegates here; any exception from the address lookup or the request
        /// propagates to Initialise's caller once both scopes are disposed.
        /// </summary>
        private async Task RefreshImpl()
        {
            using (OperationStarted())
            {
                using var owned = _ioc.GetAddCommentToTaskActionUow(
                    new GetAddCommentToTaskActionUowInput(
                        ActionInformation,
                        _input.Connection,
                        _input.CancellationToken));

                var response = await owned.Run();
            }
        }
    }
}
