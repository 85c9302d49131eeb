/*
 * A WPF user control whose look comes from a theme style keyed to its own type. The static
 * constructor overrides the default style key so that WPF looks up that style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    public class AuthenticatedUserHeaderItemView : UserControl
    {
        static AuthenticatedUserHeaderItemView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AuthenticatedUserHeaderItemView), new FrameworkPropertyMetadata(typeof(AuthenticatedUserHeaderItemView), FrameworkPropertyMetadataOptions.Inherits));
        }

        public AuthenticatedUserHeaderItemView()
        {
        }
    }
}
