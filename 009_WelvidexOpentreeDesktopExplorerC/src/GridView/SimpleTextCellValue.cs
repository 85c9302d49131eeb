using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents simple text column cell value.
    /// </summary>
    public class SimpleTextCellValueInput
    {
        /// <summary>
        /// Gets column view model.
        /// </summary>
        public IGridColumnViewModel Column { get; }
        
        /// <summary>
        /// Gets row item.
        /// </summary>
        public DataWrapper<IRowItemViewModel> RowItemWrapper { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTextCellValueInput"/> class.
        /// </summary>
        /// <param name="column">Column definition.</param>
        /// <param name="rowItemWrapper">Row item.</param>
        public SimpleTextCellValueInput(IGridColumnViewModel column, DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            // Both arguments are required. The cell value reads the column's definition type and
            // the wrapper's data from them.
            Column = column ?? throw new System.ArgumentNullException(nameof(column));
            RowItemWrapper = rowItemWrapper ?? throw new System.ArgumentNullException(nameof(rowItemWrapper));
        }
    }
    
    /// <summary>
    /// View model for simple text column value.
    /// </summary>
    [IocType]
    public class SimpleTextCellValue : AbstractCellValue, ISimpleTextCellValue
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        public IRowItemViewModel RowData
        {
            get => _rowData;
            set
            {
                _rowData = value;
                OnPropertyChanged(nameof(RowData));
            }
        }

        private readonly SimpleTextCellValueInput _input;

        private readonly System.ComponentModel.PropertyChangedEventHandler _dataLoaded;

        private IRowItemViewModel? _rowData;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTextCellValue"/> class.
        /// </summary>
        /// <param name="input">Initialization parameters.</param>
        public SimpleTextCellValue(SimpleTextCellValueInput input)
        {
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            RowData = _input.RowItemWrapper.Data;
            Column = _input.Column;
            // This handler fills Value once the row data arrives, then unsubscribes itself. The
            // value is computed at most once per cell, and the wrapper does not keep this cell
            // alive afterwards.
            _dataLoaded = (o, s) =>
            {
                // Columns are matched by the exact runtime type of their definition. Two columns
                // with the same definition type therefore show the same subitem. No match gives an
                // empty string, never null.
                Value = _input.RowItemWrapper.Data?.ColumnData
                            .Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => i.Value)
                            .FirstOrDefault() ?? string.Empty;
                _input.RowItemWrapper.PropertyChanged -= _dataLoaded;
            };
            // Data that is not yet loaded defers the lookup to the wrapper's next PropertyChanged.
            // Any property change on the wrapper triggers it, not only Data.
            if (_input.RowItemWrapper.Data == null)
            {
                _input.RowItemWrapper.PropertyChanged += _dataLoaded;
                return;
            }
            // Data is already present here, so the value is set right away and no handler is
            // attached.
            Value = _input.RowItemWrapper.Data?.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType())
                        .Select(i => i.Value)
                        .FirstOrDefault() ?? string.Empty;
        }
    }
}
