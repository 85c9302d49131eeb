namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to checkout a document that is
    /// checked out.
    /// </summary>
    public class DocumentAlreadyCheckedoutFault
    {
        /// <summary>
        /// Indicates whether the request and document are on the same machine. If it is on the same machine no need to request a download
        /// </summary>
        public bool SameMachine { get; set; }
    }
}
