/*
 * Provides a grid column that keeps a simple text cell value for itself on each row, and the input
 * object that carries its column definition. ConvertImpl looks the cell up in the row's CellValue
 * list. When none belongs to this column, it builds one through the aggregate service and appends
 * it, so the next conversion of that row returns the same cell. The header text is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    [Autofac.Extras.Bootstrap.IocType]
	internal class EditorColumnViewModel : AbstractColumnViewModel, IEditorColumnViewModel
	{
		public EditorColumnViewModel(IEditorColumnViewModelAggregateService ioc, EditorColumnViewModelInput input)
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
            // Column is compared with this column, so cells of other columns in the same list are
            // skipped.
            var excistingItem =  item.Data.CellValue.OfType<ISimpleTextCellValue>().Where(i => i.Column == this).FirstOrDefault();
            if (excistingItem == null)
            {
                // The new cell gets this column and the wrapped row through its input.
                excistingItem = _ioc.CreateCellValue(new SimpleTextCellValueInput(this, item));
                item.Data.CellValue.Add(excistingItem);
            }
            return excistingItem;
        }
        public Application.ColumnDefinition ColumnDefinition => _input.ColumnDefinition;
		public string DisplayName => String.Empty;
        #endregion
        #region Private members
        private readonly IEditorColumnViewModelAggregateService _ioc;
        private readonly EditorColumnViewModelInput _input;
        #endregion
    }
    internal class EditorColumnViewModelInput
    {
        public EditorColumnViewModelInput(EditorColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition ?? throw new ArgumentNullException(nameof(columnDefinition));
        }

        public EditorColumnDefinition ColumnDefinition { get; }
    }
}
