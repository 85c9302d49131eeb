/*
 * Top tree node with an empty observable child list and Id fixed at -2. Navigate and expand
 * requests built for it carry no ids.
 */
using System.Collections.ObjectModel;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class RootNodeInput
    {
    }

    [IocType]
    public class RootNode : AbstractTreeNodeViewModel, IRootNode
    {
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public RootNode(RootNodeInput input)
        {
            this.Id = -2;
        }
    }
}
