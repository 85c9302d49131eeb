namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The security category: teams and users.
    /// </summary>
    public interface ISecurityCategoryViewModel : ICategoryViewModel, ISettingsContainerViewModel
    {
    }
}
