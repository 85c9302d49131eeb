using System.Windows.Data;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A grid column: its width, sorting and what the user may do with it. As a converter it turns
    /// a row into the value of its cell.
    /// </summary>
    public interface IColumnViewModel : IViewModel, IValueConverter
    {
        DispatcherPriority DispatcherPriority { get; set; }

        int Width { get; set; }

        SortOrder SortOrder { get; set; }

        bool CanResize { get; set; }

        bool CanReorder { get; set; }

        bool Sortable { get; set; }
    }
}
