namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for creating a template
    /// </summary>
    public class CreateTemplateRequest
    {
        /// <summary>
        /// UserFileId names the file the template is made from; FileTypeId sets its type.
        /// </summary>
        public string Name { get; set; }
        public System.Guid UserFileId { get; set; }
        public System.Guid FileTypeId { get; set; }
        public string Description { get; set; }
    }
}
