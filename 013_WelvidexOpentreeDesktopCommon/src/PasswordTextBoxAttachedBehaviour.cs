/*
 * Lets a PasswordBox's password take part in data binding through an attached Text property that
 * binds two-way by default. Values flow into the box through the Text change callback. Values flow
 * out of it through a PasswordChanged handler that SetBindPassword adds when given true. Each
 * direction writes only when the two strings differ, so a write that triggers the other direction
 * stops after one round.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    public static class PasswordTextBoxAttachedBehaviour
    {
        public static readonly DependencyProperty BindPasswordProperty = DependencyProperty.RegisterAttached("Bind",
            typeof(bool), typeof(PasswordTextBoxAttachedBehaviour), new UIPropertyMetadata(false));

        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text",
            typeof(string), typeof(PasswordTextBoxAttachedBehaviour),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                PasswordChanged));



        public static string GetText(PasswordBox obj)
        {
            return (string)obj.GetValue(TextProperty);
        }

        public static void SetText(PasswordBox obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Example: a bound value "abc" arrives while the box holds "", so Password becomes "abc".
        /// The PasswordChanged event this raises then sees Text already at "abc" and writes
        /// nothing.
        /// </summary>
        public static void PasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if(d is PasswordBox passwordBox)
            {
                var newPassword = (string)e.NewValue;
                if(passwordBox.Password != newPassword)
                {
                    passwordBox.Password = newPassword;
                }
            }
        }

        public static bool GetBindPassword(PasswordBox obj)
        {
            return (bool)obj.GetValue(BindPasswordProperty);
        }

        public static void SetBindPassword(PasswordBox obj, bool value)
        {
            obj.SetValue(BindPasswordProperty, value);
            // Passing false only stores the flag; it adds or removes no handler.
            if (value)
            {
                obj.AddHandler(PasswordBox.PasswordChangedEvent, new RoutedEventHandler((o, s) =>
                {
                    var txt = (string)obj.GetValue(TextProperty);
                    if (txt != obj.Password)
                    {
                        obj.SetValue(TextProperty, obj.Password);
                    }
                }), true);
            }
        }
    }
}
