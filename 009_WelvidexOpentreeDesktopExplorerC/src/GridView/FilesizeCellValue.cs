/*
 * Shows a column's numeric size as the text returned by CustomConvert.ToHumanReadableFilesize. The
 * constructor reads the row wrapper's data immediately and computes Value only there, so the row
 * must already be loaded when the cell is built.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class FilesizeCellValueInput
    {
        //Constructors

        public FilesizeCellValueInput(IGridColumnViewModel column, DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            RowItemWrapper = rowItemWrapper ?? throw new ArgumentNullException(nameof(rowItemWrapper));
        }

        //Properties

        public IGridColumnViewModel Column { get; }

        public DataWrapper<IRowItemViewModel> RowItemWrapper { get; }
    }

    [IocType]
    public class FilesizeCellValue : AbstractCellValue, IFilesizeCellValue
    {
        //Fields

        private readonly FilesizeCellValueInput _input;
        private readonly PropertyChangedEventHandler _dataLoaded;
        private IRowItemViewModel _rowData;

        //Constructors

        public FilesizeCellValue(FilesizeCellValueInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            RowData = _input.RowItemWrapper.Data;
            Column = _input.Column;
            // No matching entry gives an empty string, which GetValue returns unchanged.
            string value = RowData.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => i.Value).FirstOrDefault() ?? String.Empty;
            Value = GetValue(value);
        }

        //Properties

        public IRowItemViewModel RowData
        {
            get { return _rowData; }
            set
            {
                _rowData = value;
                OnPropertyChanged(nameof(RowData));
            }
        }

        /// <summary>
        /// Only text that parses as a long is converted, e.g. "2048" goes to the converter;
        /// anything else, such as "n/a" or an empty string, is shown as it is.
        /// </summary>
        private static string GetValue(string initialValue)
        {
            if (long.TryParse(initialValue, out var parsedValue))
            {
                return CustomConvert.ToHumanReadableFilesize(parsedValue);
            }

            return initialValue;
        }
    }
}
