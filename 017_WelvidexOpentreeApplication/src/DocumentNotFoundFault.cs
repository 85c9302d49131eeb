namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because a document cannot be found in the data source.
    /// </summary>
    public class DocumentNotFoundFault
    {
    }
}
