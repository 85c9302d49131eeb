using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A node of a tree, linked to its parent.
    /// </summary>
    public interface ITreeNodeViewModel : IViewModel
    {
        ITreeNodeViewModel ParentNode { get; set; }

        Action<ITreeNodeViewModel> Expand { get; set; }

        long Id { get; }

        long ParentId { get; }

        string Name { get; set; }

        bool AccessDenied { get; set; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }

        /// <summary>
        /// The nodes from the root down to this one.
        /// </summary>
        IList<ITreeNodeViewModel> GetHierarchy();
    }
}
