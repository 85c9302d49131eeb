/*
 * A user control whose static constructor sets its default style key to its own type, so a theme
 * style keyed by this type applies to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    public class BackgroundOperationManagerControl : UserControl
    {
        static BackgroundOperationManagerControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BackgroundOperationManagerControl), new FrameworkPropertyMetadata(typeof(BackgroundOperationManagerControl), FrameworkPropertyMetadataOptions.Inherits));
        }
    }
}
