using System;
using pdftron.PDF;

namespace Welvidex.Opentree.Desktop.PdfTron
{
    /// <summary>
    /// Holds the PDF document that a preview shows; disposing the container closes the document.
    /// </summary>
    public class PdfDocumentContainer : IDisposable
    {
        public PdfDocumentContainer(PDFDoc document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
        }

        public PDFDoc Document { get; }

        public void Dispose()
        {
            Document.Dispose();
        }
    }
}
