
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The value of one cell, for its column.
    /// </summary>
    public interface ICellValue : IViewModel
    {
        IColumnViewModel Column { get; set; }

        object Value { get; }

        System.Windows.Input.ICommand UnloadCommand { get; }

        void UpdateValue(object value);
    }
}
