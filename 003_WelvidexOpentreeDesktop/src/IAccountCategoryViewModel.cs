namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings category of the signed-in user's own account.
    /// </summary>
    public interface IAccountCategoryViewModel : ICategoryViewModel, ISettingsContainerViewModel
    {
    }
}
