namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Gets tokens for a Windows identity from the identity service.
    /// </summary>
    public interface IGetWindowsIntegratedAccessTokenCommand : ICommand<(string AccessToken, string RefreshToken)>
    {
    }
}
