namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Gives the path and the application the client should use to open the document.
    /// </summary>
    public class OpenDocumentActionGetResponse
    {   
        /// <summary>
        /// Gets the copyout path (actual when switching direct store on).
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets the application used to open the document.
        /// </summary>
        public ApplicationDto Application { get; set; }
    }
}
