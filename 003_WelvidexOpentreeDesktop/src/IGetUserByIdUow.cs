using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Gets one user account by its id.
    /// </summary>
    public interface IGetUserByIdUow : IUnitOfWork<GetUserResponse>
    {
    }
}
