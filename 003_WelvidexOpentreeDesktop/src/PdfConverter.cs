/*
 * Turns a PDF stream into something a WPF document viewer can bind to, by converting it to XPS and
 * returning that XPS as a fixed document sequence. Any value that is not a Stream yields null, and
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace Welvidex.Opentree.Desktop
{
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

        private static FixedDocumentSequence CreatePDFDocument(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            using var document = new pdftron.PDF.PDFDoc(stream);
            // GetTempFileName creates an empty file, which is removed first so the conversion
            // writes a fresh file at that path.
            var xpsName = Path.GetTempFileName();

            if (File.Exists(xpsName))
                File.Delete(xpsName);

            pdftron.PDF.Convert.ToXps(document, xpsName);

            // The XPS is held in memory so its pages can still be loaded after the temp file is gone.
            var xpsStream = new MemoryStream(File.ReadAllBytes(xpsName));
            File.Delete(xpsName);
            // The package must be registered in PackageStore under a unique pack URI so that
            // XpsDocument can resolve its parts; a new Guid keeps separate conversions from
            // colliding.
            var package = Package.Open(xpsStream, FileMode.Open, FileAccess.Read);
            var packageUri = new Uri("pack://" + Guid.NewGuid().ToString("N") + ".xps");
            PackageStore.AddPackage(packageUri, package);
            var xpsDocument = new XpsDocument(package, CompressionOption.Maximum, packageUri.AbsoluteUri);
            return xpsDocument.GetFixedDocumentSequence();
        }
    }
}
