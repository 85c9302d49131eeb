/*
 * Carries a list of extension strings, empty by default, to add.
 */
namespace Welvidex.Opentree.Application
{
    public class AddFileTypeExtensionsRequest
    {
        public System.Collections.Generic.List<string> Extensions { get; set; } = new System.Collections.Generic.List<string>();
    }
}
