using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings category of the signed-in user's own account.
    /// </summary>
    public interface IAccountCategoryViewModel : ICategoryViewModel
    {
        ICommand SelectOption { get; }
    }
}
