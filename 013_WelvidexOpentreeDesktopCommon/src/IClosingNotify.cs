using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A view model that is told when its window is closing, and may cancel it.
    /// </summary>
    public interface IClosingNotify
    {
        void Closing(CancelEventArgs e);
    }
}
