namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to checkout a superseded document.
    /// </summary>
    public class DocumentSupersededFault
    {
    }
}
