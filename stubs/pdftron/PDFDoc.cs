// Stand-in for pdftron.PDF.PDFDoc, a document of the PDFNet SDK (a PDF renderer that no registry
// serves here): a plain stand-in that holds the file's bytes and its annotations as XFDF text,
// and renders nothing.
using System;
using System.IO;
using pdftron.FDF;
using pdftron.SDF;

namespace pdftron.PDF
{
    public class PDFDoc : IDisposable
    {
        public enum ExtractFlag
        {
            e_annots_only
        }

        private readonly string _fileName;
        private byte[] _content;
        private string _annotations = string.Empty;

        public PDFDoc(string filename)
        {
            _fileName = filename ?? throw new ArgumentNullException(nameof(filename));
            _content = File.ReadAllBytes(filename);
        }

        public PDFDoc(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            _fileName = string.Empty;
            _content = copy.ToArray();
        }

        /// <summary>
        /// The file the document was opened from; empty for one read from a stream.
        /// </summary>
        public string GetFileName() => _fileName;

        /// <summary>
        /// Writes the document's bytes to path. The stand-in has no PDF writer, so annotations
        /// are not written into the file.
        /// </summary>
        public void Save(string path, SDFDoc.SaveOptions flags)
        {
            CheckOpen();
            File.WriteAllBytes(path, _content);
        }

        /// <summary>
        /// Takes the annotations of the FDF document in place of the document's own.
        /// </summary>
        public void FDFUpdate(FDFDoc fdf)
        {
            CheckOpen();
            _annotations = fdf?.SaveAsXFDF() ?? throw new ArgumentNullException(nameof(fdf));
        }

        /// <summary>
        /// The document's annotations as an FDF document.
        /// </summary>
        public FDFDoc FDFExtract(ExtractFlag flag)
        {
            CheckOpen();
            return FDFDoc.CreateFromXFDF(_annotations);
        }

        public void Close()
        {
            _content = null;
        }

        public void Dispose() => Close();

        private void CheckOpen()
        {
            if (_content == null)
                throw new ObjectDisposedException(nameof(PDFDoc));
        }
    }
}
