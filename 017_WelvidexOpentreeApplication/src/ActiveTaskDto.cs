using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A task that is currently running against a document, as returned with
    /// GetDocumentTasksResponse.
    /// </summary>
    public class ActiveTaskDto
    {
        /// <summary>
        /// Id of this task instance for the user; TaskId below identifies the task itself.
        /// </summary>
        public Guid UserTaskId { get; set; }

        public Guid TaskId { get; set; }

        /// <summary>
        /// Get or sets the id of the person that started the task.
        /// </summary>
        public long OwnerId { get; set; }

        /// <summary>
        /// Gets or sets the display name of the person that started the task.
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        /// Gets or sets the unique identity of the current Action performed by the task. In
        /// other words, provides an identity pertaining to where in the workflow the task resides
        /// currently.
        /// </summary>
        public Guid CurrentActionId { get; set; }
        /// <summary>
        /// Gets or sets an identifier allowing identification of a task or enabling retrieval of additional
        /// information concerning the task's structural identity or role in the platform.
        /// </summary>
        public ITaskIdentifier TaskIdentifier { get; set; }

        /// <summary>
        /// Gets or sets an identifier allowing identification of the action a task's owner is currently undertaking, or enabling
        /// retrieval of additional information concerning its structural identity, function or role in the platform.
        /// </summary>
        public IActionIdentifier CurrentActionIdentifier { get; set; }

    }
}
