namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because a keyword value could not be found in the data store
    /// for a specified keyword and document.
    /// </summary>
    public class DocumentKeywordValueNotFoundFault
    {
    }
}
