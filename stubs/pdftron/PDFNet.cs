// Stand-in for pdftron.PDFNet, the PDFNet SDK's process-wide start-up, which no registry serves
// here: a plain stand-in with nothing to start.
namespace pdftron
{
    public static class PDFNet
    {
        public static bool Initialized { get; private set; }

        public static void Initialize()
        {
            Initialized = true;
        }
    }
}
