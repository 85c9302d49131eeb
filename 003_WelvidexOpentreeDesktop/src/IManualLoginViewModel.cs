namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Sign-in with a user name and password, a saved sign-in, or the Windows account.
    /// </summary>
    public interface IManualLoginViewModel : IUserAccountsViewModel
    {
    }
}
