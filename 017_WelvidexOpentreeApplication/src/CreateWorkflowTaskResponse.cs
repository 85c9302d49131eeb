/*
 * Response carrying the Guid of the newly created task definition.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateWorkflowTaskResponse
    {
        public System.Guid TaskDefinitionId { get; set; }
    }
}
