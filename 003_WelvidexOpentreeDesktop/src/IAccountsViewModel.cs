using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Sign-in as the saved account.
    /// </summary>
    public interface IAccountsViewModel : IUserAccountsViewModel
    {
    }

    /// <summary>
    /// The saved account's view needs nothing from the container: it signs in through the page.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IAccountsViewModelAggregateService
    {
    }
}
