using System.Threading.Tasks;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Reads the caller's identity from the claims of its HTTP context.
    /// </summary>
    public interface IGetClientIdentityCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>UserClientIdentity</returns>
        Task<UserClientIdentity> Execute();
    }
}
