namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents criteria container for template criteria
    /// </summary>
    public class TemplateCriteriaContainerDto : CriteriaContainerDto
    {
        /// <summary>
        /// Gets or sets the containers current <see cref="TemplateMode"/>
        /// </summary>
        public TemplateMode CurrentMode { get; set; }
    }
}
