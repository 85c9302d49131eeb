/*
 * Immutable value describing a tree object by instance, child, name and object type, whose
 * identity is the (InstanceId, ChildId) pair.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    public class TaskItem
    {
        public long InstanceId { get; }

        public long ChildId { get; }

        public string ChildName { get; }

        public Application.ObjectType ObjectType { get; }

        public TaskItem(long instanceId, long childId, string childName, Application.ObjectType objectType)
        {
            InstanceId = instanceId;
            ChildId = childId;
            ChildName = childName;
            ObjectType = objectType;
        }

        public override string ToString()
        {
            // Formats as, e.g., "Instance: 3 ChildId:8 Name:Report Type:Document" for item (3, 8,
            // "Report", Document).
            return $"Instance: {InstanceId} ChildId:{ChildId} Name:{ChildName} Type:{ObjectType}";
        }

        /// <summary>
        /// Equality compares InstanceId and ChildId only; name and
        /// type are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TaskItem taskItem)
            {
                return taskItem.InstanceId == this.InstanceId && taskItem.ChildId == this.ChildId;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashing the same two fields that Equals compares keeps equal items hashing alike,
            // e.g. (3, 8, "A", Folder) and (3, 8, "B", Set) produce the same hash.
            var tuple = Tuple.Create(InstanceId, ChildId);
            return tuple.GetHashCode();
        }
    }
}
