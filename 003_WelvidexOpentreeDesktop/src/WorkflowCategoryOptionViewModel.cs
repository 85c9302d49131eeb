/*
 * Represents the workflow category as a selectable settings option and builds its page on demand.
 * The input carries the view id, connection and token. GetViewModel passes these to the aggregate
 * service to create a WorkflowCategoryViewModel, and since nothing is cached, every call yields a
 * new page instance. Category is a plain settable property that raises no change notification.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowCategoryOptionViewModelInput
    {
        public System.Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }


        public WorkflowCategoryOptionViewModelInput(
            System.Guid viewId,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is treated as missing and reported as ArgumentNullException.
            if (viewId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;

            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
    [IocType]
    internal class WorkflowCategoryOptionViewModel : AbstractViewModel, IWorkflowCategoryOptionViewModel
    {
        private readonly IWorkflowCategoryOptionViewModelAggregateService _ioc;
        private readonly WorkflowCategoryOptionViewModelInput _input;

        public ISettingsContainerViewModel GetViewModel()
        {
            return _ioc.CreateWorkflowCategoryViewModel(
                new WorkflowCategoryViewModelInput(
                    _input.ViewId,
                    _input.Connection,
                    _input.CancellationToken)
                );
        }

        public ICategoryViewModel Category { get; set; }

        public WorkflowCategoryOptionViewModel(IWorkflowCategoryOptionViewModelAggregateService ioc,
            WorkflowCategoryOptionViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
        }
    }
}
