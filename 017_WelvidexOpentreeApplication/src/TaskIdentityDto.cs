/*
 * Holds a task definition's Guid, identifier and name. Equality and hashing use only
 * TaskDefinitionId, so two instances with different names still match in sets and dictionaries.
 * The == operator is not overridden and still compares references.
 */
using System;
namespace Welvidex.Opentree.Application;

public class TaskIdentityDto
{
    public Guid       TaskDefinitionId { get; set; }
    public ITaskIdentifier TaskIdentifier   { get; set; }
    public string     Name             { get; set; }

    public override int GetHashCode()
    {
        return this.TaskDefinitionId.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        TaskIdentityDto other = obj as TaskIdentityDto;

        return other != null && other.TaskDefinitionId == this.TaskDefinitionId;
    }
}
