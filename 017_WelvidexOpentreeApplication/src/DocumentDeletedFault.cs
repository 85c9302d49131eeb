namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to retrieve a document that is in the recycle bin.
    /// </summary>
    public class DocumentDeletedFault
    {
    }
}
