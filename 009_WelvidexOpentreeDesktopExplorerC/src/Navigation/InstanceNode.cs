/*
 * Tree node for an instance, built from an input holding only the instance id, which becomes its
 * Id. Its children start as an empty observable list.
 */
using System;
using System.Collections.ObjectModel;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class InstanceNodeInput
    {
        public long InstanceId { get; }

        public InstanceNodeInput(long instanceId)
        {
            this.InstanceId = instanceId;
        }
    }

    [IocType]
    public class InstanceNode : AbstractTreeNodeViewModel, IInstanceNode
    {
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public InstanceNode(InstanceNodeInput input)
        {
            if (input == null) throw new ArgumentNullException(nameof(input));

            // Requests built from this node send Id as InstanceId and carry no folder or set id.
            this.Id = input.InstanceId;
        }
    }
}
