/*
 * Request body carrying the new name for a folder type.
 */
namespace Welvidex.Opentree.Application
{
    public class RenameFolderTypeRequest
    {
        public string Name { get; set; }
    }
}
