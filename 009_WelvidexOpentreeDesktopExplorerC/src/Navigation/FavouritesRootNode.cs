/*
 * Root node for favourites, with an observable child list created empty and Id fixed at -2, the
 * same value RootNode uses.
 */
using System.Collections.ObjectModel;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocType]
    public class FavouritesRootNode : AbstractTreeNodeViewModel, IFavouritesRootNode
    {
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public FavouritesRootNode()
        {
            this.Id = -2;
        }
    }
}
