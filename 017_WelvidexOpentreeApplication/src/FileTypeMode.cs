/*
 * File type filter modes: is, is not, or local.
 */
namespace Welvidex.Opentree.Application
{
    public enum FileTypeMode
    {
        Is,
        IsNot,
        Local
    }
}
