/*
 * A navigation menu entry whose Item is a user-details settings page, built in the constructor
 * from the same view id, connection and token. AccountCategoryViewModel's SelectOption reads Item,
 * shows it and navigates it.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Common;

    public class UserDetailsMenuItemViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public UserDetailsMenuItemViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty id counts as missing. The same three values are passed on to
            // UserDetailsSettingContentViewModelInput, which repeats these checks.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// An item inside the left had nav list that represent the navigational menu and will be used inside its <see cref="AccountCategoryViewModel"/> parent
    /// </summary>
    [IocType]
    internal class UserDetailsMenuItemViewModel : AbstractViewModel, IUserDetailsMenuItemViewModel
    {
        private readonly IUserDetailsMenuItemViewModelAggregateService _ioc;
        private readonly UserDetailsMenuItemViewModelInput _input;

        public ISettingsContainerViewModel Item { get; set; }

        public UserDetailsMenuItemViewModel(IUserDetailsMenuItemViewModelAggregateService ioc, UserDetailsMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Built eagerly, so Item is set as soon as construction ends. Its public setter still
            // allows it to be replaced later.
            Item = _ioc.CreateUserDetailsViewModel(new UserDetailsSettingContentViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));
        }
    }
}
