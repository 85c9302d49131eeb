// Stand-in for pdftron.FDF.FDFDoc, the PDFNet SDK's form and annotation data (the SDK, a PDF
// renderer, is not served by any registry here): a plain stand-in that keeps the XFDF text.
using System;

namespace pdftron.FDF
{
    public class FDFDoc : IDisposable
    {
        private readonly string _xfdf;

        private FDFDoc(string xfdf)
        {
            _xfdf = xfdf ?? string.Empty;
        }

        public FDFDoc(FDFDoc source)
            : this(source?.SaveAsXFDF() ?? throw new ArgumentNullException(nameof(source)))
        {
        }

        public static FDFDoc CreateFromXFDF(string xfdf) => new FDFDoc(xfdf);

        public string SaveAsXFDF() => _xfdf;

        public void Close()
        {
        }

        public void Dispose() => Close();
    }
}
