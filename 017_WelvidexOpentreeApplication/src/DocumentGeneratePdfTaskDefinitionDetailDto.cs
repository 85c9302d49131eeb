/*
 * Detail for a PDF-generation task: only the publishing preferences to apply.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentGeneratePdfTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public DocumentPublishingPreferencesDto OnGeneratePreferences { get; set; }
    }
}
