/*
 * Picks the data template for an item in the background operation list. Items implementing
 * ITreeNodeWithChildrenViewModel get the "BackgroundOperationWithChildren" resource, and other
 * ITreeNodeViewModel items get "BackgroundOperation". Resources are looked up from the container
 * element upward.
 */
using System.Windows;
using System.Windows.Controls;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class BackgroundOperationTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement frameworkElement = container as FrameworkElement;
            DataTemplate dataTemplate = null;
            // The result is null when the container is not a FrameworkElement, when the item is
            // null, or when the item implements neither interface.
            if (frameworkElement != null && item != null)
            {
                // The with-children interface is checked first, so an item implementing both
                // interfaces gets the with-children template.
                ITreeNodeWithChildrenViewModel treeNodeWithChildrenViewModel = item as ITreeNodeWithChildrenViewModel;
                if (treeNodeWithChildrenViewModel != null)
                {
                    // FindResource throws when the key cannot be found; the "as" cast yields null
                    // when the resource is not a DataTemplate.
                    dataTemplate = (frameworkElement.FindResource("BackgroundOperationWithChildren") as DataTemplate);
                }
                else
                {
                    ITreeNodeViewModel treeNodeViewModel = item as ITreeNodeViewModel;
                    if (treeNodeViewModel != null)
                    {
                        dataTemplate = (frameworkElement.FindResource("BackgroundOperation") as DataTemplate);
                    }
                }
            }
            return dataTemplate;
        }
    }
}
