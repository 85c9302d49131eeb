/*
 * Message announcing navigation to a tree node. It carries the navigation mode, the node and the
 * task that yields the NavigateToResponse, and both the node and the task are required.
 */
using System;
using System.Threading.Tasks;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class NodeNavigatedMessage
    {
        public FolderNavigationMode NavigationMode { get; }
        public ITreeNodeViewModel Node { get; }
        
        /// <summary>
        /// Handlers get the response by awaiting this task. It may not have completed when the
        /// message is sent.
        /// </summary>
        public Task<NavigateToResponse> NavigationTask { get; }

        public NodeNavigatedMessage(FolderNavigationMode navigationMode, ITreeNodeViewModel node, Task<NavigateToResponse> navigationTask)
        {
            this.NavigationMode = navigationMode;
            this.Node = node ?? throw new ArgumentNullException(nameof(node));

            this.NavigationTask = navigationTask ?? throw new ArgumentNullException(nameof(navigationTask));
        }
    }
}
