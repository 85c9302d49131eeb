using Welvidex.Opentree.Desktop.Core.Service.Identity;

namespace Welvidex.Opentree.Desktop.Security.SecuritySettings.Users.Uow
{
    /// <summary>
    /// Gets the signed-in user's profile.
    /// </summary>
    public interface IGetUserProfileUow : IUnitOfWork<CurrentUserDto>
    {
    }
}
