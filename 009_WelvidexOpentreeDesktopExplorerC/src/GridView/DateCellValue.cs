/*
 * Shows a column's value as a UTC DateTime built from a tick count stored on the row. If the row
 * wrapper has no data yet, the constructor subscribes to the wrapper's PropertyChanged, reads the
 * value on the first notification and then unsubscribes; otherwise it reads the value at once.
 * Both paths find the entry by matching column definition types and hand the text to UpdateValue.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System.ComponentModel;
using System.Linq;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    public class DateCellValueInput
    {
        //Constructors

        public DateCellValueInput(IGridColumnViewModel column, DataWrapper<IRowItemViewModel> rowItemWrapper)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
            RowItemWrapper = rowItemWrapper ?? throw new ArgumentNullException(nameof(rowItemWrapper));
        }
        
        //Properties

        public IGridColumnViewModel Column { get; }

        public DataWrapper<IRowItemViewModel> RowItemWrapper { get; }
    }

    [IocType]
    public class DateCellValue : AbstractCellValue, IDateCellValue
    {
        //Fields

        private readonly DateCellValueInput _input;
        /// <summary>
        /// Kept in a field so the handler can remove the very same delegate instance from the
        /// wrapper after its first run.
        /// </summary>
        private readonly PropertyChangedEventHandler _dataLoaded;
        private IRowItemViewModel _rowData;

        public DateCellValue(DateCellValueInput input)
        {            
            _input = input ?? throw new ArgumentNullException(nameof(input));
            RowData = _input.RowItemWrapper.Data;
            Column = _input.Column;

            _dataLoaded = (o, s) =>
            {
                // The row was not loaded when this cell was made, so it is read now.
                RowData = _input.RowItemWrapper.Data;
                // The handler does not check which property changed, so the first notification of
                // any kind triggers this read.
                string value = RowData.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => i.Value).FirstOrDefault() ?? String.Empty;
                UpdateValue(value);
                _input.RowItemWrapper.PropertyChanged -= _dataLoaded;
            };

            if (_input.RowItemWrapper.Data == null)
            {
                _input.RowItemWrapper.PropertyChanged += _dataLoaded;
                return;
            }
            string initialValue = RowData.ColumnData.Where(i => i.Column.GetType() == _input.Column.ColumnDefinition.GetType()).Select(i => i.Value).FirstOrDefault() ?? String.Empty;
            UpdateValue(initialValue);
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

        //Methods

        public override void UpdateValue(object value)
        {
            var strValue = value as string;
            // Null, blank or non-string input clears the cell to null.
            if (String.IsNullOrWhiteSpace(strValue))
            {
                Value = null;
                return;
            }

            // The number is read as ticks, e.g. "621355968000000000" gives 1970-01-01 00:00 UTC;
            // text that is not a long leaves Value unchanged.
            if (long.TryParse(strValue, out var intValue))
            {
                Value = new DateTime(intValue, DateTimeKind.Utc);
            }
        }
    }
}
