/*
 * Chooses the data template for a navigation history item: folder history gets
 * FolderHistoryTemplate and search history gets SearchHistoryTemplate. Null items, containers that
 * are not a ContentPresenter and other item types get null, so no template is chosen here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class NavigationHistoryTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FolderHistoryTemplate { get; set; }
        public DataTemplate SearchHistoryTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
                return null;

            var fe = container as ContentPresenter;
            if (fe != null)
            {
                // Folder is tested first, so an item implementing both interfaces gets the folder
                // template.
                if (item is IFolderNavigationHistoryViewModel)
                    return this.FolderHistoryTemplate;

                if (item is ISearchNavigationHistoryViewModel)
                    return this.SearchHistoryTemplate;
            }

            return null;
        }
    }
}
