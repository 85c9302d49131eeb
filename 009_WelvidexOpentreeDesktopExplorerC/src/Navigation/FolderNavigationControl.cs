/*
 * The static constructor overrides the default style key, so WPF applies a theme style keyed by
 * this control's type.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Windows;
    using System.Windows.Controls;

    public class FolderNavigationControl : UserControl
    {
        static FolderNavigationControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FolderNavigationControl), new FrameworkPropertyMetadata(typeof(FolderNavigationControl)));
        }
    }
}
