namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings main menu's entry that opens the signed-in user's account category.
    /// </summary>
    public interface IAccountCategoryOptionViewModel : ICategoryOptionViewModel
    {
    }
}
