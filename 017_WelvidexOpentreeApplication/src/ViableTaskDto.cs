using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A task that could be started on a document. Two instances are equal when their
    /// TaskDefinitionId matches, whatever else differs.
    /// </summary>
    public class ViableTaskDto
    {
        /// <summary>
        /// Gets or sets an identifier allowing a client to Create a task.
        /// </summary>
        public TaskIdentityDto TaskIdentity { get; set; }

        /// <summary>
        /// TaskIdentity must be set before hashing or comparing; a null TaskIdentity throws
        /// NullReferenceException here.
        /// </summary>
        public override int GetHashCode() => this.TaskIdentity.TaskDefinitionId.GetHashCode();

        public override bool Equals(object obj)
        {
            //false if the comparison is invalid
            if (!(obj is ViableTaskDto other)) { return false; }

            // Only the task definition id is compared, so a set of these keeps one entry per task
            // definition.
            return this.TaskIdentity.TaskDefinitionId.Equals(other.TaskIdentity.TaskDefinitionId);
        }
    }
}
