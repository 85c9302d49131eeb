namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Transfer data object for a single template type.
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Gets or sets the template id.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the template's name.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the template's description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the idl group id.
        /// </summary>
        public long IdlGroupId { get; set; }

        /// <summary>
        /// Gets or sets the template's file type.
        /// </summary>
        public long FileTypeId { get; set; }

        /// <summary>
        /// Gets or sets the context id.
        /// </summary>
        public long ContextId { get; set; }

        /// <summary>
        /// Gets or sets the template group id.
        /// </summary>
        public long TemplateGroupId { get; set; }
    }
}
