namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to checkout a document that is
    /// checked out.
    /// </summary>
    public class DocumentCheckedOutFault
    {
    }
}
