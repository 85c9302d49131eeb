/*
 * Declares a WPF user control whose static constructor makes the style keyed to its own type its
 * default look.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SearchFolderNavigationControl : UserControl
    {
        static SearchFolderNavigationControl() => DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchFolderNavigationControl), new FrameworkPropertyMetadata(typeof(SearchFolderNavigationControl)));
    }
}
