/*
 * Keeps a bindable SelectedItem in step with a TreeView in both directions. Selection changes in
 * the tree are written into SelectedItem and passed to SelectedCommand. Setting SelectedItem from
 * outside marks the matching tree container as selected. The tree's SelectedItemChanged handler is
 * attached on Loaded and removed on Unloaded.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Behaviour of a TreeView selection.
    /// </summary>
    public class TreeSelectionBehaviour : Behavior<TreeView>
    {
        #region Fields

        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private RoutedPropertyChangedEventHandler<object> _selectedItemChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Not registered to bind two-way by default, so a binding needs Mode=TwoWay to carry
        /// selections made in the tree back to its source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeSelectionBehaviour),
                new PropertyMetadata(default, OnSelectedItemChanged));

        public static readonly DependencyProperty SelectedCommandProperty = DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(TreeSelectionBehaviour),
                new PropertyMetadata(default(ICommand)));

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        #endregion

        /// <summary>
        /// Force the selection of the selecteditem in tree and sets the IsSelected to true
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Changed event argument</param>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A TreeViewItem value is marked as selected in the tree; for any other value the
            // container generated for it in the tree is marked as selected.
            if (e.NewValue is TreeViewItem item)
            {
                item.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
            else if (sender is TreeSelectionBehaviour behavior)
            {
                var container = FindContainer(behavior.AssociatedObject, e.NewValue);
                if (container != null)
                {
                    // SetCurrentValue changes IsSelected without replacing a binding on it, while
                    // the TreeViewItem branch above uses SetValue, which sets a local value.
                    container.SetCurrentValue(TreeViewItem.IsSelectedProperty, true);
                }
            }
        }

        /// <summary>
        /// Depth-first search through generated containers only. Items in subtrees that were never
        /// expanded or realised have no container, so they are not found and nothing gets selected.
        /// </summary>
        private static TreeViewItem FindContainer(ItemsControl parent, object item)
        {
            if (parent == null)
            {
                return null;
            }

            if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem found)
            {
                return found;
            }

            // Each child's own container is searched recursively, so a match two levels down is
            // found through its parent's container first.
            foreach (var child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is TreeViewItem childItem)
                {
                    var nested = FindContainer(childItem, item);
                    if (nested != null)
                    {
                        return nested;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Overrides of the OnAttached
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            var treeView = AssociatedObject;
            if (treeView != null)
            {
                // Loaded and Unloaded are used so that the selection handler is present only while
                // the tree is in the visual tree.
                treeView.AddHandler(FrameworkElement.LoadedEvent, _loaded = OnLoaded, handledEventsToo: true);
                treeView.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = OnUnloaded, handledEventsToo: true);
            }
        }

        /// <summary>
        /// Overrides of the OnDetaching
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            var treeView = AssociatedObject;
            if (treeView != null)
            {
                treeView.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                treeView.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
            }
        }

        /// <summary>
        /// When the view is loaded will re-activate the selection items of selecteditem chaged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var treeView = sender as TreeView;
            if (treeView != null)
            {
                // A fresh delegate is stored on each Loaded, so OnUnloaded removes the instance
                // that was most recently added.
                treeView.AddHandler(TreeView.SelectedItemChangedEvent, _selectedItemChanged = OnTreeViewSelectedItemChanged, handledEventsToo: true);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var treeView = sender as TreeView;
            if (treeView != null)
            {
                treeView.RemoveHandler(TreeView.SelectedItemChangedEvent, _selectedItemChanged);
            }
        }
        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Writing SelectedItem runs OnSelectedItemChanged, which marks the container of the
            // already-selected item again. SelectedCommand is then run without a CanExecute check.
            SelectedItem = e.NewValue;
            SelectedCommand?.Execute(SelectedItem);
        }
    }
}
