/*
 * Tree node for a set, built from an instance id and a set id. The set id becomes Id, which
 * NavigateTreeNodeUow sends as SetId together with InstanceId.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SetNodeInput
    {
        public long InstanceId { get; }
        public long SetId { get; }

        public SetNodeInput(long instanceId, long setId)
        {
            this.InstanceId = instanceId;
            this.SetId = setId;
        }
    }

    [IocType]
    internal class SetNode : AbstractTreeNodeViewModel, ISetNode
    {
        public long InstanceId { get; }

        public SetNode(SetNodeInput input)
        {
            // The input is required. Its ids are copied without any range check.
            if (input == null) throw new ArgumentNullException(nameof(input));

            this.InstanceId = input.InstanceId;
            this.Id = input.SetId;
        }
    }
}
