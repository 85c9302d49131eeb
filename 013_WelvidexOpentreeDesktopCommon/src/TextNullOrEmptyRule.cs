/*
 * WPF ValidationRule that fails with ErrorMessage, empty by default, when the value's text is
 * empty or whitespace only, so "  " fails and "a" passes.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    public class TextNullOrEmptyRule : ValidationRule
    {
        public string ErrorMessage { get; set; } = string.Empty;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null value is treated as empty text.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return new ValidationResult(false, ErrorMessage);
            }
            return ValidationResult.ValidResult;
        }
    }
}
