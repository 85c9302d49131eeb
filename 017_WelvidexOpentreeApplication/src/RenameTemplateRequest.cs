/*
 * Request body carrying only the new name for a template.
 */
namespace Welvidex.Opentree.Application
{
    public class RenameTemplateRequest
    {
        public string Name { get; set; }
    }
}
