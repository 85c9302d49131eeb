namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="UploadDocumentToThirdPartyAction"/>.
    /// </summary>
    public class UploadDocumentToThirdPartyActionIdentifier : IActionIdentifier
    {

    }
}
