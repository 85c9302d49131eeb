/*
 * Drives the post-copyout action step for one task item. Initialise first fetches the action
 * through the get unit of work and then posts it through the post unit of work; both are built
 * from the same action, item, connection and token. The two calls run in that order inside one
 * busy period marked by OperationStarted and OperationEnded. OnNext does nothing further.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "PostCopyoutActionIdentifier")]
    class PostCopyoutActionViewModel
        : AbstractViewModel
        , IPostCopyoutActionViewModel
    {
        private readonly IPostCopyoutActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public ICommand Back { get; }

        public ICommand Next { get; }

        public PostCopyoutActionViewModel(
            IPostCopyoutActionViewModelAggregateService ioc,
            OverviewActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            this.OperationStarted();
            try
            {
                var overview = await this._ioc.GetPostCopyoutActionUow(new GetPostCopyoutActionUowInput(
                    this.ActionInformation,
                    this._input.ActionTaskItem,
                    this._input.Connection,
                    this._input.CancellationToken)).Run();

                await this._ioc.PostCopyoutActionUow(new PostCopyoutActionUowInput(
                    this.ActionInformation,
                    this._input.ActionTaskItem,
                    this._input.Connection,
                    this._input.CancellationToken)).Run();
            }
            catch (Exception ex)
            {
                // A failure in either call is logged as a warning naming this view model, then as
                // an error with the full exception text. It is rethrown with a bare throw, so the
                // caller still sees the original stack trace.
                Log.Warning($"{this}: Init failed");
                Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                // The busy state is cleared whether the two calls succeed or fail.
                this.OperationEnded();
            }
        }

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
