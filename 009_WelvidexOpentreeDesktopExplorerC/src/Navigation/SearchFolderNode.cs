/*
 * Defines a folder node of the search tree. The input carries a numeric id and a name, which the
 * constructor copies onto the base tree-node properties after rejecting a null input. Children
 * starts empty and is filled by the navigation view model with subfolders and searches.
 */
using System;
using System.Collections.ObjectModel;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;

    public class SearchFolderNodeInput
    {
        public long Id { get; }
        public string Name { get; }

        public SearchFolderNodeInput(long id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    [IocType]
    internal class SearchFolderNode : AbstractTreeNodeViewModel, ISearchFolderNode
    {
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public SearchFolderNode(SearchFolderNodeInput input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            Id = input.Id;
            Name = input.Name;
        }
    }
}
