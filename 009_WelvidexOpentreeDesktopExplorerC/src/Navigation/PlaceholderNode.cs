/*
 * Tree node with no state of its own. Its input type is empty and the constructor ignores it.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class PlaceholderNodeInput
    {
    }

    [IocType]
    internal class PlaceholderNode : AbstractTreeNodeViewModel, IPlaceholderNode
    {
        public PlaceholderNode(PlaceholderNodeInput input)
        {
        }
    }
}
