using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Value converter that converts from path to another.
    /// </summary>
    public class PathConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Convert the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Target value type.</param>
        /// <param name="parameter">Binding parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // parameter is required and must be a PathConverterConversionType. Otherwise the cast
            // throws.
            var type = (PathConverterConversionType)parameter;
            var path = value as string;

            // Non-string values also end up as null here and give an empty string.
            if (path == null)
            {
                return string.Empty;
            }

            // Blank text is handled before the Path calls, so they never see an empty or
            // whitespace-only path.
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            switch (type)
            {
                case PathConverterConversionType.Filename:
                    // Example for C:\data\report.txt: Filename gives report.txt,
                    // FilenameWithoutExtension gives report, DirectoryName gives C:\data and
                    // Extension gives .txt.
                    return Path.GetFileName(path);
                case PathConverterConversionType.FilenameWithoutExtension:
                    return Path.GetFileNameWithoutExtension(path);
                case PathConverterConversionType.DirectoryName:
                    return Path.GetDirectoryName(path);
                case PathConverterConversionType.Extension:
                    return Path.GetExtension(path);
                default:
                    // Any other value resolves the path against the current working directory.
                    return Path.GetFullPath(path);
            }
        }

        /// <summary>The convert back.</summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <exception cref="NotSupportedException">Converting back is not supported.</exception>
        /// <returns>The object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>Provide a value.</summary>
        /// <param name="serviceProvider">Service provider.</param>
        /// <returns>Value provided.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this lets XAML use the converter inline as a markup extension. Each use
            // creates its own instance.
            return this;
        }
    }
}
