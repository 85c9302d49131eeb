/*
 * Models one node of a checkable workflow tree, with an id, a name, expanded and tri-state checked
 * flags, and a child collection. Each property setter raises a change notification.
 * SetRootCheckBox derives this node's checked state from its children, so a parent can show
 * whether its children all agree.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal abstract class AbstractWorkflowViewModel : AbstractViewModel, IWorkFlowItem
    {
        private string _name;
        private bool _isExpanded;
        /// <summary>
        /// Starts unchecked; null is the mixed state that SetRootCheckBox sets when children
        /// disagree.
        /// </summary>
        private bool? _isChecked = false;

        public IList<IWorkFlowItem> Items { get; } = new ObservableCollection<IWorkFlowItem>();

        public abstract ICommand IsCheckedCommand { get; }

        public Guid Id { get; protected set; }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public bool? IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public abstract IWorkFlowItem GetViableTask(string uri);

        /// <summary>
        /// Applies state only if every child already has it, and stops at the first child that
        /// differs, setting null. With children true, true and state true the result is true; with
        /// children true, false it is null. With no children the node simply takes state.
        /// </summary>
        public virtual void SetRootCheckBox(bool? state)
        {
            foreach (IWorkFlowItem viewModel in Items)
            {
                if (viewModel.IsChecked == state)
                {
                    continue;
                }
                IsChecked = null;
                return;
            }

            IsChecked = state;
        }
    }
}
