using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Binding converter turning a PDF stream into a document WPF can display; any value that is
    /// not a stream gives null.
    /// </summary>
    public class PdfConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Stream stream)
                return CreatePDFDocument(stream);

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The PDF is converted to XPS through a temp file because the viewer reads XPS packages.
        /// </summary>
        private static FixedDocumentSequence CreatePDFDocument(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            using var document = new pdftron.PDF.PDFDoc(stream);
            var xpsName = Path.GetTempFileName();

            // GetTempFileName creates an empty file, which is removed before conversion writes to
            // that path.
            if (File.Exists(xpsName))
                File.Delete(xpsName);

            pdftron.PDF.Convert.ToXps(document, xpsName);

            // The sequence is read before the package is disposed at the end of the using.
            using (var xpsDocument = new XpsDocument(xpsName, FileAccess.Read))
                return xpsDocument.GetFixedDocumentSequence();
        }
    }
}
