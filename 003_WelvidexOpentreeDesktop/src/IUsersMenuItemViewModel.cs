namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The security category's entry for the users page.
    /// </summary>
    public interface IUsersMenuItemViewModel : IMenuItemViewModel
    {
    }
}
