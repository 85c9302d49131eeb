/*
 * Defines a leaf node for one search in the folder tree: after a null input is rejected, the
 * input's Guid is stored as SearchId and its name as Name.
 */
using System;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Welvidex.Opentree.Desktop.Common;

    public class SearchItemNodeInput
    {
        public Guid Id { get; }
        public string Name { get; }

        public SearchItemNodeInput(Guid id, string name)
        {
            Id = id;
            Name = name;
        }
    }

    [IocType]
    internal class SearchItemNode : AbstractTreeNodeViewModel, ISearchItemNode
    {
        public Guid SearchId { get; }

        public SearchItemNode(SearchItemNodeInput input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // The Guid goes to SearchId, and the constructor leaves the base Id unset.
            SearchId = input.Id;
            Name = input.Name;
        }
    }
}
