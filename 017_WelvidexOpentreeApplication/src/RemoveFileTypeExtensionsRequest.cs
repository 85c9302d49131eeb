/*
 * Carries a list of extension strings, empty by default, to remove.
 */
namespace Welvidex.Opentree.Application
{
    public class RemoveFileTypeExtensionsRequest
    {
        public System.Collections.Generic.List<string> Extensions { get; set; } = new System.Collections.Generic.List<string>();
    }
}
