namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Gets tokens for a user name and password from the identity service.
    /// </summary>
    public interface IGetCabinetAccessTokenCommand : ICommand<(string AccessToken, string RefreshToken)>
    {
    }
}
