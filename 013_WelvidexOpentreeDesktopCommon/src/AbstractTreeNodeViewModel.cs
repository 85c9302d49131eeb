using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    ///     Defines an abstract class that should be inherited for implementing a hierarchy aware node
    ///     in a tree structure.
    /// </summary>
    public abstract class AbstractTreeNodeViewModel : AbstractViewModel, ITreeNodeViewModel
    {
        private string _alias;
        private bool? _accessDenied;
        private bool _isExpanded;
        private bool _isSelected;

        /// <inheritdoc />
        public ITreeNodeViewModel ParentNode { get; set; }

        /// <inheritdoc />
        public Action<ITreeNodeViewModel> Expand { get; set; }

        /// <summary>   Gets the unique identifier of the current tree node. </summary>
        /// <value> The unique identifier. </value>
        public long Id { get; protected set; }

        /// <inheritdoc />
        public long ParentId => ParentNode?.Id ?? 0;

        /// <summary>   Gets or sets the name of the current tree node. </summary>
        /// <value> The name. </value>
        public string Name
        {
            get => _alias;
            set
            {
                _alias = value;
                OnPropertyChanged();
            }
        }

        /// <summary>   Gets or sets a value to determine whether this resource has been excluded from viewing and editing. </summary>
        /// <value> The exclude. </value>
        public bool AccessDenied 
        {
            // A node whose AccessDenied was never set reads as false.
            get => _accessDenied ?? false;
            set
            {
                _accessDenied = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public virtual bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Setting the current value again neither calls Expand nor raises PropertyChanged.
                if (_isExpanded == value)
                {
                    return;
                }

                _isExpanded = value;

                // Expanding a node expands its parent, whose setter then expands its own parent,
                // so the whole chain up to the root opens. Collapsing does not spread upwards.
                if (_isExpanded && ParentNode != null && !ParentNode.IsExpanded)
                {
                    ParentNode.IsExpanded = true;
                }

                // Runs on both expand and collapse, after the ancestors have opened, so handlers
                // must check IsExpanded.
                Expand?.Invoke(this);
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public virtual bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public IList<ITreeNodeViewModel> GetHierarchy()
        {
            var currentItem = this as ITreeNodeViewModel;
            var list = new List<ITreeNodeViewModel>();

            // ParentNode links must not form a cycle, or this loop never ends.
            while (currentItem != null)
            {
                list.Add(currentItem);
                currentItem = currentItem.ParentNode;
            }

            // We need to reverse the list
            list.Reverse();
            // Root first, this node last: for root, A, B, calling this on B gives [root, A, B].
            return list;
        }
    }
}
