/*
 * WPF ValidationRule that accepts text shaped like an email address, matched case-insensitively
 * against one shared pattern built once, and fails with ErrorMessage otherwise.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    public class ValidateEmailRule : ValidationRule
    {
        public string ErrorMessage { get; set; } = string.Empty;

        public bool HasFocus { get; set; }

        private static readonly Regex ValidEmailRegex = CreateValidEmailRegex();

        private static Regex CreateValidEmailRegex()
        {
            var emailRegexPattern =
                "^(?!\\.)(\"([^\"\\r\\\\]|\\\\[\"\\r\\\\])*\"" +
                "|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\\.)\\.)*)(?<!\\.)@[a-z0-9][\\w\\.-]*[a-z0-9]\\.[a-z][a-z\\.]*[a-z]$";
            return new Regex(emailRegexPattern, RegexOptions.IgnoreCase);
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {           
            // While HasFocus is true every value passes; a null value is matched as empty text,
            // which fails.
            if (HasFocus || ValidEmailRegex.IsMatch(value?.ToString() ?? string.Empty))
            {
                return ValidationResult.ValidResult;
            }
            else
            {
                return new ValidationResult(false, ErrorMessage);
            }
        }

        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            if (parentObject is T parent)
            {
                return parent;
            }
            else
            {
                return FindParent<T>(parentObject);
            }
        }
    }
}
