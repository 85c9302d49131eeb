/*
 * Walks a WPF element tree depth-first and calls a caller-supplied delegate on each
 * DependencyObject it reaches, before visiting that object's children. Parse chooses which
 * children to follow from the object's type. ParseItemsControlAuxiliaries adds data grid columns
 * and ribbon parts that are not in Items. ParseToolTip then visits a FrameworkElement's tooltip
 * after its other children. No state is kept between calls, and only children that are themselves
 * DependencyObjects are followed; plain data items such as strings are passed over.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace AlveRo.Gui
{
    /// <summary>
    /// Runs once for each object reached. It is called before that object's children are read, so
    /// content it replaces is the content that gets walked.
    /// </summary>
    public delegate void DependencyObjectProcesser(DependencyObject dependencyObject);

    public class DependencyObjectParser
    {
        /// <summary>
        /// Pre-order: the object is processed first, then one branch of the else-if chain picks its
        /// children, so only the first matching type decides. A null object or delegate stops the
        /// descent at that point.
        /// </summary>
        public static void Parse(DependencyObject depObj, DependencyObjectProcesser process)
        {
            if(depObj == null || process == null) return;


            process(depObj);

            // Only Items is walked here. The Header of a HeaderedItemsControl, such as a ribbon
            // tab, is not followed.
            if(depObj is ItemsControl)
            {
                var itemsControl = (depObj as ItemsControl);
                foreach(var item in itemsControl.Items)
                    if(item is DependencyObject)
                        Parse(item as DependencyObject, process);

                // Runs after the items, so a data grid's columns or a ribbon's toolbar and menu
                // are visited after the ribbon's tabs.
                ParseItemsControlAuxiliaries(itemsControl, process);
            }
            else if(depObj is Panel)
            {
                foreach(var item in (depObj as Panel).Children)
                    if(item is DependencyObject)
                        Parse(item as DependencyObject, process);
            }
            else if(depObj is ContentControl)
            {
                var content = (depObj as ContentControl).Content;
                if(content != null && content is DependencyObject)
                    Parse(content as DependencyObject, process);

                // The header is visited after the content.
                if(depObj is HeaderedContentControl)
                {
                    var header = (depObj as HeaderedContentControl).Header;
                    if(header != null && header is DependencyObject)
                        Parse(header as DependencyObject, process);
                }
            }
            else if(depObj is ContentPresenter)
            {
                // Handled separately because ContentPresenter is not a ContentControl.
                var content = (depObj as ContentPresenter).Content;
                if(content != null && content is DependencyObject)
                    Parse(content as DependencyObject, process);
            }
            else if(depObj is System.Windows.Controls.Primitives.Popup)
            {
                var child = (depObj as System.Windows.Controls.Primitives.Popup).Child;
                if(child != null && child is DependencyObject)
                    Parse(child as DependencyObject, process);
            }
            else if(depObj is TextBlock)
            {
                var textBlock = depObj as TextBlock;
                for(int i = 0; i < textBlock.Inlines.Count; i++)
                {
                    var inline = textBlock.Inlines.ElementAt(i);
                    if(inline is DependencyObject)
                        Parse(inline as DependencyObject, process);
                }
            }
            else if(depObj is Decorator)
            {
                var decorator = (depObj as Decorator).Child;
                if(decorator != null && decorator is DependencyObject)
                    Parse(decorator as DependencyObject, process);
            }
            else if(depObj is DataGridColumn)
            {
                // Columns are reached only through ParseItemsControlAuxiliaries, since they are
                // not part of Items. Only the column header is followed.
                var columnHeader = (depObj as DataGridColumn).Header;
                if(columnHeader != null && columnHeader is DependencyObject)
                    Parse(columnHeader as DependencyObject, process);
            }
            else if(depObj is Hyperlink)
            {
                var hyperlink = depObj as Hyperlink;
                for(int i = 0; i < hyperlink.Inlines.Count; i++)
                {
                    var inline = hyperlink.Inlines.ElementAt(i);
                    if(inline is DependencyObject)
                        Parse(inline as DependencyObject, process);
                }
            }

            // Tooltips are checked after whichever branch ran, for every type.
            ParseToolTip(depObj, process);
        }

        /// <summary>
        /// Reaches parts that the Items walk misses. DataGrid columns, and a ribbon's help pane
        /// content, quick access toolbar and application menu, are each passed back into Parse.
        /// </summary>
        private static void ParseItemsControlAuxiliaries(ItemsControl itemsControl, DependencyObjectProcesser process)
        {
            if(itemsControl == null || process == null) return;

            if(itemsControl is DataGrid)
            {
                foreach(var column in (itemsControl as DataGrid).Columns)
                    Parse(column, process);
            }
            else if(itemsControl is System.Windows.Controls.Ribbon.Ribbon)
            {
                var ribbon = itemsControl as System.Windows.Controls.Ribbon.Ribbon;
                if(ribbon.HelpPaneContent != null && ribbon.HelpPaneContent is DependencyObject)
                    Parse(ribbon.HelpPaneContent as DependencyObject, process);

                // A ribbon with no toolbar or menu passes null, which Parse ignores.
                Parse(ribbon.QuickAccessToolBar, process);

                Parse(ribbon.ApplicationMenu, process);
            }
        }

        /// <summary>
        /// Only a tooltip that is itself a DependencyObject, such as a ToolTip element, is walked.
        /// String tooltips are skipped.
        /// </summary>
        private static void ParseToolTip(DependencyObject depObj, DependencyObjectProcesser process)
        {
            if(depObj != null && process != null && depObj is FrameworkElement)
            {
                var frameworkElement = depObj as FrameworkElement;
                if(frameworkElement.ToolTip != null && frameworkElement.ToolTip is DependencyObject)
                    Parse(frameworkElement.ToolTip as DependencyObject, process);
            }
        }
    }
}
