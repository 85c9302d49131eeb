/*
 * An immutable message carrying one ToolManager.ToolType value, set in its constructor and exposed
 * read-only.
 */
using Welvidex.Opentree.Desktop.PdfTron.Tools;

namespace Welvidex.Opentree.Desktop
{
    internal class PdfSelectToolMessage
    {
        public ToolManager.ToolType ToolType { get; }

        public PdfSelectToolMessage(ToolManager.ToolType type)
        {
            ToolType = type;
        }
    }
}
