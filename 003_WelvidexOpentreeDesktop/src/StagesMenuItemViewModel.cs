/*
 * Wraps the stages settings page as a menu entry. The input object carries the view id, context
 * id, root settings container, connection and token. The view model's constructor at once asks the
 * aggregate service to build a StagesSettingsContentViewModel from those same values and exposes
 * it as Item. The content page therefore exists as soon as the menu entry does, one per entry.
 * Loading the stage list is left to whoever calls NavigateTo on Item.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class StagesMenuItemViewModelInput
    {
        public System.Guid ViewId { get; }
        public long ContextId { get; }
        public ISettingsContainerViewModel RootModel { get; }

        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }
        
        public StagesMenuItemViewModelInput(
            System.Guid viewId,
            long contextId,
            ISettingsContainerViewModel rootModel,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is treated as missing and reported as ArgumentNullException.
            if (viewId == System.Guid.Empty) { throw new System.ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;
            
            ContextId = contextId;
            RootModel = rootModel ?? throw new System.ArgumentNullException(nameof(RootModel));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;

        }
    }
    [IocType]
    internal class StagesMenuItemViewModel : AbstractViewModel, IStagesMenuItemViewModel
    {
        private readonly IStagesMenuItemViewModelAggregateService _ioc;
        private readonly StagesMenuItemViewModelInput _input;

        public ISettingsContainerViewModel Item { get; }


        public StagesMenuItemViewModel(IStagesMenuItemViewModelAggregateService ioc,
            StagesMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            // input.RootModel and _input.RootModel are the same object here, since _input was just
            // assigned from input.
            Item = ioc.CreateStagesSettingsContentViewModel(new StagesSettingsContentViewModelInput(_input.ViewId, _input.ContextId, input.RootModel, _input.Connection, _input.CancellationToken));
        }
    }
}
