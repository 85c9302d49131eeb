namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The account category's entry for the signed-in user's details page.
    /// </summary>
    public interface IUserDetailsMenuItemViewModel : IMenuItemViewModel
    {
    }
}
