using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The window that shows the start-up wizard.
    /// </summary>
    public interface IStartupView : IView
    {
    }
}
