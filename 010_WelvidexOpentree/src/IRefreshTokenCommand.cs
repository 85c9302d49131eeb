using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Gets a new access token and refresh token for the user token of its <see cref="RefreshTokenCommandInput"/>.
    /// </summary>
    public interface IRefreshTokenCommand
    {
        /// <summary>
        /// Executes the command; both tokens are null when no token was issued.
        /// </summary>
        Task<(string AccessToken, string RefreshToken)> Execute();
    }
}
