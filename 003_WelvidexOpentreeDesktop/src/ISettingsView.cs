using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings window.
    /// </summary>
    public interface ISettingsView : IView
    {
    }
}
