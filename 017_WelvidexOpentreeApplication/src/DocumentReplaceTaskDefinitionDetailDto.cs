/*
 * Detail for a replace task: the publishing preferences applied after replacement.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentReplaceTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public DocumentPublishingPreferencesDto PostReplacePublishingPreferences { get; set; }
    }
}
