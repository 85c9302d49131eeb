/*
 * A tree node that also carries the instance id it points to.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IFavouriteNode : ITreeNodeViewModel
    {
        long InstanceId { get; }
    }
}
