using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// A favourite of the signed-in user in the right pane; its command navigates to it.
    /// </summary>
    public interface IFavouriteViewModel : IViewModel
    {
        string ObjectName { get; }

        UserFavouriteDto Favourite { get; }

        ICommand Command { get; }
    }
}
