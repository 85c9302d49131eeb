using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The main window, over one view of the server.
    /// </summary>
    public interface IMainWindowView : IView
    {
    }
}
