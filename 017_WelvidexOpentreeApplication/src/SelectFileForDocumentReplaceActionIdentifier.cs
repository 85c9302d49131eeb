namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="SelectFileForDocumentReplaceAction"/>.
    /// </summary>
    public class SelectFileForDocumentReplaceActionIdentifier : IActionIdentifier
    {

    }
}
