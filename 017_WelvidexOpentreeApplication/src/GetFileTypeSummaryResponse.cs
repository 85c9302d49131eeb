namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for sending a structured JSON response to a GetFileTypeSummary operation
    /// </summary>
    public class GetFileTypeSummaryResponse
    {
        /// <summary>
        /// The file type is set at construction; Extensions stays null until assigned.
        /// </summary>
        public GetFileTypeSummaryResponse(FileTypeDto fileType)
        {
            FileType = fileType;
        }

        public FileTypeDto FileType { get; set; }
         public System.Collections.Generic.List<string> Extensions { get; set; }
    }
}
