using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Summary of a file transfer that is cancelled.
    /// </summary>
    public interface IFileTransferCancelledSummaryViewModel : IViewModel
    {
    }
}
