namespace Welvidex.Opentree.Desktop.PdfTron.Tools
{
    /// <summary>
    /// The tools of the PDF viewer that the ribbon and the previews select.
    /// </summary>
    public static class ToolManager
    {
        public enum ToolType
        {
            None,
            Pan,
            SelectTool
        }
    }
}
