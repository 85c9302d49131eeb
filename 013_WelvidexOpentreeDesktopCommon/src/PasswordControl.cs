/*
 * Declares a templated password input whose look comes entirely from a default style keyed to its
 * own type, while the class only exposes bindable state. Password, ShowPlaceholder and
 * WatermarkContent are dependency properties that bind two-way by default. A template part such as
 * the PasswordHidden box can therefore push edits back to a view model without each binding
 * stating its mode.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    [TemplatePart(Name = PasswordHiddenName, Type = typeof(PasswordBox))]
    public class PasswordControl : UserControl
    {
        /// <summary>
        /// Template part name given to the PasswordBox in the TemplatePart attribute above, which
        /// the control's style is expected to define.
        /// </summary>
        private const string PasswordHiddenName = "PasswordHidden";

        #region Dependency Properties

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordControl),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool ShowPlaceholder
        {
            get { return (bool)GetValue(ShowPlaceholderProperty); }
            set { SetValue(ShowPlaceholderProperty, value); }
        }

        public static readonly DependencyProperty ShowPlaceholderProperty =
            DependencyProperty.RegisterAttached("ShowPlaceholder", typeof(bool), typeof(PasswordControl),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object WatermarkContent
        {
            get { return GetValue(WatermarkContentProperty); }
            set { SetValue(WatermarkContentProperty, value); }
        }
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.RegisterAttached("WatermarkContent", typeof(object), typeof(PasswordControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static PasswordControl()
        {
            // Overriding the default style key lets the theme's style for PasswordControl supply
            // the template, instead of the style of the UserControl base type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordControl),
                new FrameworkPropertyMetadata(typeof(PasswordControl), FrameworkPropertyMetadataOptions.Inherits));
        }

        public PasswordControl()
        {
            DefaultStyleKey = typeof(PasswordControl);
        }

        #endregion
    }
}
