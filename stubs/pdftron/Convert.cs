// Stand-in for pdftron.PDF.Convert, the PDFNet SDK's format conversion (the SDK, a PDF renderer,
// is not served by any registry here): a plain stand-in that cannot render a page, so it writes an
// XPS document of one blank page.
using System.IO;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

namespace pdftron.PDF
{
    public static class Convert
    {
        public static void ToXps(PDFDoc document, string outFilename)
        {
            var page = new PageContent();
            ((IAddChild)page).AddChild(new FixedPage());
            var fixedDocument = new FixedDocument();
            fixedDocument.Pages.Add(page);

            using var package = new XpsDocument(outFilename, FileAccess.ReadWrite);
            XpsDocument.CreateXpsDocumentWriter(package).Write(fixedDocument);
        }
    }
}
