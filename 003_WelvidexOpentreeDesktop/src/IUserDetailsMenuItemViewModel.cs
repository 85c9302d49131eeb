namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The account category's entry for the signed-in user's own details.
    /// </summary>
    public interface IUserDetailsMenuItemViewModel : IMenuItemViewModel
    {
    }
}
