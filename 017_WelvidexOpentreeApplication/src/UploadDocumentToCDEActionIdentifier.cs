namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="UploadDocumentToCDEAction"/>.
    /// </summary>
    public class UploadDocumentToCDEActionIdentifier : IActionIdentifier
    {

    }
}
