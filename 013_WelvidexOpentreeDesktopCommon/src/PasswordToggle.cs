/*
 * Styled show/hide switch for a password field that carries two Visibility values: ShowPassword
 * defaults to Visible and HidePassword to Collapsed. Unlike the other password controls, these
 * properties are not two-way by default and have no change callbacks, so whoever sets them decides
 * when they flip.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    public class PasswordToggle : UserControl
    {
        #region Dependency Properties

        public Visibility ShowPassword
        {
            get { return (Visibility)GetValue(ShowPasswordProperty); }
            set { SetValue(ShowPasswordProperty, value); }
        }
        public static readonly DependencyProperty ShowPasswordProperty =
            DependencyProperty.RegisterAttached("ShowPassword", typeof(Visibility), typeof(PasswordToggle),
                new FrameworkPropertyMetadata(Visibility.Visible));

        public Visibility HidePassword
        {
            get { return (Visibility)GetValue(HidePasswordProperty); }
            set { SetValue(HidePasswordProperty, value); }
        }
        public static readonly DependencyProperty HidePasswordProperty =
            DependencyProperty.RegisterAttached("HidePassword", typeof(Visibility), typeof(PasswordToggle),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        static PasswordToggle()
        {
            // Keys the default style to this type so the theme supplies its template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordToggle), new FrameworkPropertyMetadata(typeof(PasswordToggle),
                FrameworkPropertyMetadataOptions.Inherits));
        }

        public PasswordToggle()
        {
            DefaultStyleKey = typeof(PasswordToggle);
        }

        #endregion
    }
}
