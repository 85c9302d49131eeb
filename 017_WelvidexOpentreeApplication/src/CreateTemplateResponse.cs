namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for responding to a template creation
    /// </summary>
    public class CreateTemplateResponse
    {
        /// <summary>
        /// Identifier of the new template.
        /// </summary>
        public System.Guid Id { get; set; }
    }
}
