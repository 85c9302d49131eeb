using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Summary of a file transfer that is complete.
    /// </summary>
    public interface IFileTransferCompleteSummaryViewModel : IViewModel
    {
    }
}
