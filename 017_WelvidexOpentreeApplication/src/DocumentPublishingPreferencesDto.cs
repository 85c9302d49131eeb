/*
 * Publishing options grouped together: a linked-text direction plus flags for PDF generation,
 * reference updates and preview updates.
 */
namespace Welvidex.Opentree.Application
{
    public class DocumentPublishingPreferencesDto
    {
        public LinkedTextDirection LinkedTextDirection { get; set; }
        public bool GeneratePDF { get; set; }
        public bool UpdateReferences { get; set; }
        public bool UpdatePreview { get; set; }
    }
}
