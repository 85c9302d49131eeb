using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists the user accounts.
    /// </summary>
    public interface IGetUsersUow : IUnitOfWork<GetUsersResponse>
    {
    }
}
