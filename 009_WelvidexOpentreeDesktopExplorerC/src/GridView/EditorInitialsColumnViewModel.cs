/*
 * Provides a grid column that keeps one simple text cell value on each row for itself, and the
 * input object that carries its column definition. ConvertImpl finds that cell in the row's
 * CellValue list. On a miss it has the aggregate service build the cell and appends it, so later
 * conversions of the row get the same cell. The header is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class EditorInitialsColumnViewModel : AbstractColumnViewModel, IEditorInitialsColumnViewModel
	{
		public EditorInitialsColumnViewModel(IEditorInitialsColumnViewModelAggregateService ioc, EditorInitialsColumnViewModelInput input)
		{
			_ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			_input = input ?? throw new ArgumentNullException(nameof(input));
			Width = _input.ColumnDefinition.Width;
            DispatcherPriority = System.Windows.Threading.DispatcherPriority.Render;
		}
		#region IColumnViewModel members
		public override object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
		{
            var item = (DataWrapper<IRowItemViewModel>)value;
            // The type filter and the Column check together pick this column's text cell out of
            // the row's mixed list.
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // Adding the new cell is what makes the next lookup for this row succeed.
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly IEditorInitialsColumnViewModelAggregateService _ioc;
        private readonly EditorInitialsColumnViewModelInput _input;
        #endregion
    }
    internal class EditorInitialsColumnViewModelInput
    {
        public EditorInitialsColumnViewModelInput(EditorInitialsColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public EditorInitialsColumnDefinition ColumnDefinition { get; }
    }
}
