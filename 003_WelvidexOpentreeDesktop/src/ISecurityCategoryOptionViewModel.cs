namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings main menu's entry that opens the security category.
    /// </summary>
    public interface ISecurityCategoryOptionViewModel : ICategoryOptionViewModel
    {
    }
}
