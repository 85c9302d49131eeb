/*
 * Extends a task item with the identifier of a child task; Equals and GetHashCode stay inherited,
 * so ChildTaskId never affects whether two items compare equal.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class ActionTaskItem : TaskItem
    {
        public Guid ChildTaskId { get; }

        public ActionTaskItem(long instanceId, long childId, string childName, Guid childTaskId, Application.ObjectType objectType)
            : base(instanceId, childId, childName, objectType)
        {
            ChildTaskId = childTaskId;
        }

        public override string ToString()
        {
            return $"{base.ToString()} ChildTaskId: {ChildTaskId}";
        }
    }
}
