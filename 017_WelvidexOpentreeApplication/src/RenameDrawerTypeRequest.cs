/*
 * Input carrying the new name for a drawer type.
 */
namespace Welvidex.Opentree.Application
{
    public class RenameDrawerTypeRequest
    {
        public string Name { get; set; }
    }
}
