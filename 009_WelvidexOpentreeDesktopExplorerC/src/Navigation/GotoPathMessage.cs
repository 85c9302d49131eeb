/*
 * Message carrying a tree of node DTOs along with container state, statistics and current path
 * state. All four are null-checked at construction. The tree cannot be replaced afterwards, while
 * the other three have public setters without that check.
 */
using System;
using System.Collections.Generic;

using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class GotoPathMessage
    {
        public IList<TreeNodeDto> Tree { get; }

        public ContainerStateDto ContainerState { get; set; }
        public NavigationStatisticsDto Statistics { get; set; }
        public CurrentPathStateDto CurrentPathState { get; set; }

        public GotoPathMessage(IList<TreeNodeDto> tree, ContainerStateDto containerState, NavigationStatisticsDto statistics, CurrentPathStateDto currentPathState)
        {
            // When several arguments are null, tree is the one reported, because it is checked
            // first.
            this.Tree = tree ?? throw new ArgumentNullException(nameof(tree));
            this.ContainerState = containerState ?? throw new ArgumentNullException(nameof(containerState));
            this.Statistics = statistics ?? throw new ArgumentNullException(nameof(statistics));
            this.CurrentPathState = currentPathState ?? throw new ArgumentNullException(nameof(currentPathState));
        }
    }
}
