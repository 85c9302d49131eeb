namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to check out a document that is not
    /// available for check out.
    /// </summary>
    public class DocumentNotAvailableForCheckoutFault
    {
        /// <summary>
        /// Indicates whether the request and document are on the same machine.
        /// </summary>
        public bool SameMachine { get; set; }
    }
}
