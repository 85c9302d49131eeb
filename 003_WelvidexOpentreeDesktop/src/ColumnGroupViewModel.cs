/*
 * Models one group node in the column picker tree. Each group's children are either configurable
 * column nodes or nested groups. A group gets a name view model chosen from its type when no name
 * is given. Selected counts the selected direct children and adds the Selected totals of child
 * groups. When children are added, the group hooks their PropertyChanged events and re-raises its
 * own Selected, so ticking a column deep in the tree notifies each ancestor in turn.
 */
using Autofac.Extras.Bootstrap;
using System;
using Welvidex.Opentree.Desktop.Common;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class ColumnGroupViewModelInput
    {
        public ColumnGroupViewModelInput(ColumnDefinitionGroupType groupType, string? name)
        {
            GroupType = groupType;
            // Null and whitespace-only names become an empty string, which ColumnGroupViewModel
            // takes as the cue to use a type-specific name view model.
            Name = string.IsNullOrWhiteSpace(name) ? string.Empty : name;
        }

        public ColumnDefinitionGroupType GroupType { get; }
        public string Name { get; }
    }

    /// <summary>
    /// The four group-type view models below carry no data; only their type tells them apart.
    /// </summary>
    internal class KeywordColumnGroupTypeViewModel : AbstractViewModel { }

    internal class HistoryColumnGroupTypeViewModel : AbstractViewModel { }

    internal class PropertiesColumnGroupTypeViewModel : AbstractViewModel { }

    internal class WorkflowColumnGroupTypeViewModel : AbstractViewModel { }

    /// <summary>
    /// Holds an explicit group name and raises PropertyChanged on every set, even when the value
    /// doesn't change.
    /// </summary>
    internal class ColumnGroupNameViewModel : AbstractViewModel
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
    }

    [IocType]
    internal class ColumnGroupViewModel : AbstractTreeNodeViewModel, IColumnGroupViewModel
    {
        private readonly ColumnGroupViewModelInput _input;

        /// <summary>
        /// Either a ColumnGroupNameViewModel holding the given name or one of the empty
        /// type-specific view models for an unnamed group.
        /// </summary>
        public IViewModel NameViewModel { get;  }
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        /// <summary>
        /// Example: a group with two selected columns and one child group that has three selected
        /// columns reports 2 + 3 = 5; the child group adds one more only if its own IsSelected is
        /// true.
        /// </summary>
        public int Selected
        {
            get
            {
                int selectedSelf = Children.Where(c => c.IsSelected).Count();
                int selectedChildren = Children.OfType<IColumnGroupViewModel>().Select(c => c.Selected).Sum();
                
                return selectedChildren + selectedSelf;
            }
        }

        public ColumnGroupViewModel(ColumnGroupViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            
            Name = _input.Name;

            // The handler is attached before any child exists, so every child added later gets
            // hooked.
            Children.CollectionChanged += Children_CollectionChanged;
            // For a group type outside the four cases below, NameViewModel stays null.
            if (string.IsNullOrWhiteSpace(_input.Name))
            {
                switch (_input.GroupType)
                {
                    case ColumnDefinitionGroupType.Properties:
                        NameViewModel = new PropertiesColumnGroupTypeViewModel();
                        break;
                    case ColumnDefinitionGroupType.Keywords:
                        NameViewModel = new KeywordColumnGroupTypeViewModel();
                        break;
                    case ColumnDefinitionGroupType.Workflow:
                        NameViewModel = new WorkflowColumnGroupTypeViewModel();
                        break;
                    case ColumnDefinitionGroupType.History:
                        NameViewModel = new HistoryColumnGroupTypeViewModel();
                        break;
                }
            }
            else
            {
                NameViewModel = new ColumnGroupNameViewModel() { Name = Name };
            }

            
        }

        private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove and Reset notifications carry no NewItems and end here.
            if (e.NewItems == null)
            {
                return;
            }

            foreach(object item in e.NewItems)
            {
                // Any property change on a column re-raises Selected; the property name is not
                // checked.
                if (item is IConfigurableColumnViewModel)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged += (o, e) =>
                    {
                        OnPropertyChanged(nameof(Selected));
                    };

                    continue;
                }

                // A child group is relayed only when its own Selected changes, which is what
                // passes the notification up through nested levels.
                if (item is IColumnGroupViewModel)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged += (o, e) =>
                    {
                        if(e.PropertyName == nameof(Selected))
                        {
                            OnPropertyChanged(nameof(Selected));
                        }
                    };

                    continue;
                }
            }
        }
    }
}
