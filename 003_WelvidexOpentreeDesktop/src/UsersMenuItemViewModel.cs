/*
 * Represents the Users entry in the settings menu. Its input validates and carries the view id,
 * the root settings model, the connection and the cancellation token. The constructor immediately
 * asks the factory for the users content view model with the same values and exposes it as Item.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;

// this is the 'Users' option in the list of menu items in the main settings screen
namespace Welvidex.Opentree.Desktop
{
    public class UsersMenuItemViewModelInput
    {
        public Guid ViewId { get; }
        public ISettingsContainerViewModel RootModel { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public UsersMenuItemViewModelInput(Guid viewId, ISettingsContainerViewModel rootModel, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Empty view ids, null root models and null connections are rejected; the token is
            // kept as given.
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(RootModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UsersMenuItemViewModel : AbstractViewModel, IUsersMenuItemViewModel
    {
        private readonly IUsersMenuItemViewModelAggregateService _ioc;
        private readonly UsersMenuItemViewModelInput _input;

        public UsersMenuItemViewModel(IUsersMenuItemViewModelAggregateService ioc, UsersMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Item is a get-only property set here once, so this menu entry keeps the same content
            // view model for its whole lifetime.
            Item = ioc.CreateUsersViewModel.Invoke(new UsersSettingsContentViewModelInput(_input.ViewId, input.RootModel, _input.Connection, _input.CancellationToken));
        }

        public ISettingsContainerViewModel Item { get; }
    }
}
