namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The security category's entry for the teams page.
    /// </summary>
    public interface ITeamsMenuItemViewModel : IMenuItemViewModel
    {
    }
}
