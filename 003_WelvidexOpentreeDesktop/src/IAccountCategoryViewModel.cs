using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// The settings category of the signed-in user's own account.
    /// </summary>
    public interface IAccountCategoryViewModel : ICategoryViewModel, ISettingsContainerViewModel
    {
        ICommand SelectOption { get; }
    }
}
