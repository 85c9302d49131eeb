using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Creates a user account.
    /// </summary>
    public interface ICreateUserUow : IUnitOfWork<CreateUserResponse>
    {
    }
}
