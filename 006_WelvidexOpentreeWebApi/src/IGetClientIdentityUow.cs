using System.Threading.Tasks;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Get client identity unit of work
    /// </summary>
    public interface IGetClientIdentityUow
    {
        /// <summary>
        /// Run the unit of work
        /// </summary>
        /// <returns>UserClientIdentity</returns>
        Task<UserClientIdentity> Run();
    }
}
