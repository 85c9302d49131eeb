/*
 * Tree node for a favourite, built from an instance id and an object id. The object id becomes the
 * node's Id, which NavigateToFavouriteUow sends as FolderId.
 */
using System;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class FavouriteNodeInput
    {
        public long InstanceId { get; }
        public long ObjectId { get; }

        public FavouriteNodeInput(long instanceId, long objectId)
        {
            this.InstanceId = instanceId;
            this.ObjectId = objectId;
        }
    }

    [IocType]
    public class FavouriteNode : AbstractTreeNodeViewModel, IFavouriteNode
    {
        public long InstanceId { get; }

        public FavouriteNode(FavouriteNodeInput input)
        {
            // The input is required. Its ids are copied without any range check.
            if (input == null) throw new ArgumentNullException(nameof(input));

            this.InstanceId = input.InstanceId;
            this.Id = input.ObjectId;
        }
    }
}
