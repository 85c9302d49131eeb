/*
 * Builds the cell for one keyword column on one grid row. The constructor takes the row item from
 * the input's wrapper and sets RowData and Column. It then sets Value from the first ColumnData
 * entry whose column is a KeywordColumnDefinition with the same Id as this column's definition.
 */
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    /// <summary>
    /// Represents keyword column value view model.
    /// </summary>
    [IocType]
    public class KeywordCellValue : AbstractCellValue, IKeywordCellValue
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        public IRowItemViewModel RowData
        {
            get => _rowData;
            // Raises PropertyChanged on every assignment, including the constructor's, even when
            // the value is the same.
            set
            {
                _rowData = value;
                OnPropertyChanged(nameof(RowData));
            }
        }
        
        private readonly KeywordCellValueInput _input;
        
        private readonly System.ComponentModel.PropertyChangedEventHandler _dataLoaded;

        private IRowItemViewModel _rowData;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerControl.GridView.KeywordCellValue"/> class.
        /// </summary>
        /// <param name="input">Initialization input parameters.</param>
        public KeywordCellValue(KeywordCellValueInput input)
        {
            _input = input ?? throw new System.ArgumentNullException(nameof(input));
            // A null wrapper throws here, but a null Data is allowed; the null-conditional chain
            // below then leaves Value null.
            RowData = _input.RowItemWrapper!.Data;
            Column = _input.Column;
            // Throws InvalidCastException unless the column's definition is a
            // KeywordColumnDefinition. Because entries are matched by Id, a row holding keywords
            // with Ids 3 and 7 gives the Id 3 column only the Id 3 value.
            var specifiedKeywordDefinition = (KeywordColumnDefinition)_input.Column.ColumnDefinition;
            Value = RowData?.ColumnData?.Where<RowSubitemDto>(i => i.Column is KeywordColumnDefinition c && c.Id == specifiedKeywordDefinition.Id).Select(i => i.Value).FirstOrDefault();
        }
    }
}
