namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for sending a structured JSON response to a GetTemplate operation
    /// </summary>
    public class GetTemplatesResponse
    {
        /// <summary>
        /// The templates in the database with they're respective Ids
        /// </summary>
        public System.Collections.Generic.List<TemplateDto> Templates { get; set; } = new System.Collections.Generic.List<TemplateDto>();
    }
}
