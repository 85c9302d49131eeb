namespace Welvidex.Opentree.Application
{
    public class CreateWorkflowTaskRequest
    {
        /// <summary>
        /// Added to prevent renaming out of scope 
        /// Allow us to receive the discriminator too
        /// </summary>
        public ITaskIdentifier TaskIdentifier { get; set; }
        /// <summary>
        /// Details of the task definition to create alongside its identifier.
        /// </summary>
        public TaskDefinitionDetailDto TaskDefinitionDetail { get; set; }
    }
}
