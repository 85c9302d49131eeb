/*
 * Defines the input for one account navigation entry and a view model that turns that input into
 * an account settings page. The input rejects an empty view id and a null connection. Each call to
 * GetViewModel copies the view id, connection and token into a new AccountCategoryViewModelInput
 * and asks the aggregate service for a fresh settings container.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;

    public class AccountCategoryOptionViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public AccountCategoryOptionViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is treated as a missing id, so it is reported as ArgumentNullException
            // rather than ArgumentException.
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
    /// An item inside the left had nav list that represent the navigational menu and will be used inside its <see cref="Desktop.AccountCategoryViewModel"/> parent
    /// </summary>
    [IocType]
    internal class AccountCategoryOptionViewModel : Common.AbstractViewModel, IAccountCategoryOptionViewModel
    {
        private readonly IAccountCategoryOptionViewModelAggregateService _ioc;
        private readonly AccountCategoryOptionViewModelInput _input;

        /// <summary>
        /// Gets the category view parent threading.
        /// </summary>
        public ICategoryViewModel Category { get; set; }

        public AccountCategoryOptionViewModel(IAccountCategoryOptionViewModelAggregateService ioc, AccountCategoryOptionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// A new settings model is created on every call, not cached. The copied values pass the
        /// same empty-id and null-connection checks again in AccountCategoryViewModelInput.
        /// </summary>
        public ISettingsContainerViewModel GetViewModel() => this._ioc.CreateAccountSettingsModel(new AccountCategoryViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken));
    }
}
