using System;
using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Show specified tree
    /// </summary>
    public class ShowSearchResultsMessage
    {
        /// <summary>
        /// Search results
        /// </summary>
        public IList<TreeNodeDto> Tree { get; }

        /// <summary>
        /// Child state
        /// </summary>
        public ContainerStateDto ContainerState { get; set; }

        /// <summary>
        /// Statistics
        /// </summary>
        public NavigationStatisticsDto Statistics { get; set; }

        /// <summary>
        /// Current path state
        /// </summary>
        public CurrentPathStateDto CurrentPathState { get; set; }

        /// <summary>
        /// Create a new message
        /// </summary>
        /// <param name="tree">results</param>
        /// <param name="containerState">child state</param>
        /// <param name="statistics">navigation statistics</param>
        /// <param name="currentPathState">current path state</param>
        public ShowSearchResultsMessage(IList<TreeNodeDto> tree, ContainerStateDto containerState, NavigationStatisticsDto statistics, CurrentPathStateDto currentPathState)
        {
            // Tree is the only argument not null-checked, so receivers must allow a null result
            // list. The other three parts are required.
            this.Tree = tree;
            this.ContainerState = containerState ?? throw new ArgumentNullException(nameof(containerState));
            this.Statistics = statistics ?? throw new ArgumentNullException(nameof(statistics));
            // A missing current path state is rejected here instead of failing later in the panel
            // that shows the results.
            this.CurrentPathState = currentPathState ?? throw new ArgumentNullException(nameof(currentPathState));
        }
    }
}
