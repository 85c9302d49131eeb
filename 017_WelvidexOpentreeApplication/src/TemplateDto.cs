namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A Simple Template class for defining the structure of a template dto without extra logic
    /// </summary>
    public class TemplateDto
    {
        /// <summary>
        /// Carries only identity, name and file type.
        /// </summary>
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        /// <remarks>Needed to load Regex rules to validate the filename</remarks>
        public System.Guid FiletypeId { get; set; }
    }
}
