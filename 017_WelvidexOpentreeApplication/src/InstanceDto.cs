/*
 * Describes an instance: numeric and Guid ids, context, alias, description, active flag, last
 * modified time, master sync state and a CommandTimeout value.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class InstanceDto
    {
        public long InstanceId { get; set; }

        public long ContextId { get; set; }

        public Guid UniqueId { get; set; }

        public string Alias { get; set; }

        public string Description { get; set; }

        public bool Active { get; set; }        

        public DateTime LastModifiedDate { get; set; }

        public bool InSyncWithMaster { get; set; }

        public int CommandTimeout { get; set; }
    }
}
