/*
 * Template filter modes: is, is not, or local.
 */
namespace Welvidex.Opentree.Application
{
    public enum TemplateMode
    {
        Is,
        IsNot,
        Local
    }
}
