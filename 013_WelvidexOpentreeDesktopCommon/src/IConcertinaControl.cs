namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// An item of a concertina: only the selected item is expanded.
    /// </summary>
    public interface IConcertinaControl
    {
        bool IsExpanded { get; set; }
    }
}
