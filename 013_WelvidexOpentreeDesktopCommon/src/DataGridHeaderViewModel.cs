/*
 * Header content for a grid column: holds the column definition and notifies when it is set.
 * DataGrid puts one in each column's Title.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class DataGridHeaderViewModel : AbstractViewModel
    {
        private IColumnViewModel _columnDefinition;

        public IColumnViewModel ColumnDefinition
        {
            get
            {
                return _columnDefinition;
            }
            set
            {
                _columnDefinition = value;
                OnPropertyChanged("ColumnDefinition");
            }
        }
    }
}
