namespace Welvidex.Opentree.Desktop.PdfTron
{
    /// <summary>
    /// Starts the PDF library once for the process, before any document is opened.
    /// </summary>
    public static class PdfTronInstance
    {
        public static void Initialize()
        {
            if (!pdftron.PDFNet.Initialized)
            {
                pdftron.PDFNet.Initialize();
            }
        }
    }
}
