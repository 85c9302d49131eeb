using System;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree
{
    /// <summary>
    /// A public interface to the cluster identity element.
    /// </summary>
    public interface IClusterIdentityElement : IClusterElement, IModelElement, IUserToken, IAbstractModel<IUserTokenElement>
    {
        /// <summary>
        /// Null until a user has been set.
        /// </summary>
        DateTime? AuthenticationTime { get; }

        string AuthenticationMethod { get; }

        /// <summary>
        /// Sets the authenticated user.
        /// </summary>
        /// <param name="userInput">The input.</param>
        /// <remarks>
        /// This method does not belong here. It belongs somewhere more specific as it is not
        /// 031 compliant.
        /// </remarks>
        void SetAuthenticatedUser(AuthenticatedUserInput userInput);
    }
}
