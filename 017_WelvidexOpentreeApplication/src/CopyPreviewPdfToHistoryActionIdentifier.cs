namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifer for copying the preview pdf to history.
    /// </summary>
    public class CopyPreviewPdfToHistoryActionIdentifier : IActionIdentifier
    {
    }
}
