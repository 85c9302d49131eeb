/*
 * User filter modes: by, not by, or local.
 */
namespace Welvidex.Opentree.Application
{
    public enum UserMode
    {
        By,
        NotBy,
        Local
    }
}
