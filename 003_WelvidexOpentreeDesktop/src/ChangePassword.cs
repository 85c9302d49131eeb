/*
 * A WPF control that exposes the values a change-password form binds to: username, old and new
 * password, error text, a save-credentials flag and the save command. The string properties and
 * the flag bind two-way by default, so edits in the template flow back to bound sources without
 * setting Mode. The static constructor replaces the default style key so that WPF looks up this
 * control's own theme style rather than UserControl's.
 */
namespace Welvidex.Opentree.Desktop
{
    using System.Windows;
    using System.Windows.Controls;
    using Brushes = System.Windows.Media.Brushes;

    public class ChangePassword : UserControl
    {
        /// <summary>
        /// Registered with RegisterAttached but read and written through the instance wrappers
        /// below, so it behaves like an ordinary property on this control. It defaults to an empty
        /// string, not null.
        /// </summary>
        public static readonly DependencyProperty UsernameProperty = DependencyProperty.RegisterAttached(
            "Username", typeof(string), typeof(ChangePassword),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty NewPasswordProperty = DependencyProperty.RegisterAttached(
            "NewPassword", typeof(string), typeof(ChangePassword),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty OldPasswordProperty = DependencyProperty.RegisterAttached(
            "OldPassword", typeof(string), typeof(ChangePassword),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Two-way like the password fields, so a template element can also clear or replace the
        /// message shown.
        /// </summary>
        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.RegisterAttached(
            "ErrorMessage", typeof(string), typeof(ChangePassword),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Defaults to false and writes back to its source through the two-way default.
        /// </summary>
        public static readonly DependencyProperty SaveCredentialsProperty = DependencyProperty.RegisterAttached(
            "SaveCredentials", typeof(bool), typeof(ChangePassword),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Typed as object and given no binding options, so it binds one-way and accepts any value,
        /// including an ICommand from a view model.
        /// </summary>
        public static readonly DependencyProperty SavePasswordCommandProperty = DependencyProperty.RegisterAttached(
            "SavePasswordCommand", typeof(object), typeof(ChangePassword), new FrameworkPropertyMetadata(null));

        public string Username
        {
            get { return (string)GetValue(UsernameProperty); }
            set { SetValue(UsernameProperty, value); }
        }

        public string NewPassword
        {
            get { return (string)GetValue(NewPasswordProperty); }
            set { SetValue(NewPasswordProperty, value); }
        }

        public string OldPassword
        {
            get { return (string)GetValue(OldPasswordProperty); }
            set { SetValue(OldPasswordProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        public bool SaveCredentials
        {
            get { return (bool)GetValue(SaveCredentialsProperty); }
            set { SetValue(SaveCredentialsProperty, value); }
        }

        public object SavePasswordCommand
        {
            get { return this.GetValue(SavePasswordCommandProperty); }
            set { this.SetValue(SavePasswordCommandProperty, value); }
        }

        #region SDK Generated

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF resolve the template from a style keyed by the
        /// ChangePassword type. The Inherits flag passes the metadata value down the element tree.
        /// </summary>
        static ChangePassword()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ChangePassword), new FrameworkPropertyMetadata(typeof(ChangePassword), FrameworkPropertyMetadataOptions.Inherits));
        }

        #endregion // SDK Generated
    }
}
