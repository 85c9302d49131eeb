/*
 * Provides a grid column whose cells are date cell values kept on each row, and the input object
 * that carries its column definition. ConvertImpl reuses the row's date cell for this column or
 * creates one through the aggregate service and adds it, so repeated conversions of one row hand
 * back the same cell. The header text is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class EditorDateColumnViewModel : AbstractColumnViewModel, IEditorDateColumnViewModel
	{
		public EditorDateColumnViewModel(IEditorDateColumnViewModelAggregateService ioc, EditorDateColumnViewModelInput input)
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
            // Only IDateCellValue entries are considered, and of those only the one whose Column
            // is this column.
            var excistingItem =  item.Data.CellValue.OfType<IDateCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // Example: an empty list yields null above, so cell A is created and added; the
                // next call finds A and returns it.
                excistingItem = _ioc.CreateCellValue(new DateCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly IEditorDateColumnViewModelAggregateService _ioc;
        private readonly EditorDateColumnViewModelInput _input;
        #endregion
    }
    internal class EditorDateColumnViewModelInput
    {
        public EditorDateColumnViewModelInput(EditorDateColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public EditorDateColumnDefinition ColumnDefinition { get; }
    }
}
