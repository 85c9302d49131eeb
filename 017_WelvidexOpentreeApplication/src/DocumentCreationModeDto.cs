/*
 * Ways a new document is created: from a template, by import, or by pasting.
 */
namespace Welvidex.Opentree.Application
{
    public enum DocumentCreationModeDto
    {
        Template, Import, Paste
    }
}
