// Stand-in for pdftron.SDF.SDFDoc's save options, of the PDFNet SDK (a PDF renderer that no
// registry serves here).
namespace pdftron.SDF
{
    public class SDFDoc
    {
        public enum SaveOptions
        {
            e_incremental = 1
        }
    }
}
