namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to check in a document that is not
    /// checked out.
    /// </summary>
    public class DocumentNotAvailableForCheckinFault
    {
    }
}
