/*
 * Input for creating a file type: its name and owning context id.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateFileTypeRequest
    {
        public int ContextId { get; set; }

        public string Name { get; set; }
    }
}
