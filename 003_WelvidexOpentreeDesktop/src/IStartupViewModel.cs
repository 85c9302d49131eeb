using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The start-up wizard: connect, then sign in.
    /// </summary>
    public interface IStartupViewModel : IAbstractWizardViewModel
    {
    }
}
